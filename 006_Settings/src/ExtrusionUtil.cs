using System;

namespace Settings
{
    /// <summary>
    /// Computes extrusion widths from micrometre sizes and the filament fed per millimetre of
    /// travel. That amount is the extruded cross-section (width times layer height, minus a round
    /// fiber's area in the composite case), scaled by the multiplier and divided by the filament's
    /// circular cross-section. Both sections are in µm², so the ratio is unitless.
    /// </summary>
    public static class ExtrusionUtil
    {
        public static int GetEWPlasticUM(double coeff, int nozzleDiameterUM)
        {
            // The cast truncates toward zero: coeff 1.25 with a 401 µm nozzle gives 501.25, which
            // becomes 501.
            return (int)(coeff * nozzleDiameterUM);
        }

        public static int GetEWFLP(double coeffToNormal, int _ewUM)
        {
            return (int)(coeffToNormal * _ewUM);
        }

        public static double GetExtrusionPlasticPerMMPlasticExtruder(int layerThicknessUM,
            double filamentDiameterUM, double extrusionMultiplier, int ewUM)
        {
            // This is the circle area πd²/4, in µm² despite the MM suffix.
            double filamentSectionMM = Math.PI * filamentDiameterUM * filamentDiameterUM / 4;
            // Example: width 450, layer 200, multiplier 1 and filament 1750 give 90000 / 2405282 ≈
            // 0.0374.
            double extrusionPlasticPerMMPlasticExtruder = ewUM * layerThicknessUM * extrusionMultiplier /
                                                          filamentSectionMM;
            return extrusionPlasticPerMMPlasticExtruder;
        }

        public static double GetExtrusionPlasticPerMMCompositeExtruder(int layerThicknessUM, int ewUM,
            int fiberDiameterUM, double filamentDiameterUM, double extrusionMultiplier)
        {
            double filamentSectionMM = Math.PI * filamentDiameterUM * filamentDiameterUM / 4;
            // A fiber area at or above width times height makes this section zero or negative.
            double extrusionSectionMM = (layerThicknessUM * ewUM -
                                         Math.PI * fiberDiameterUM * fiberDiameterUM / 4) /
                                        filamentSectionMM;
            double extrusionPlasticPerMMCompositeExtruder = extrusionMultiplier * extrusionSectionMM;
            return extrusionPlasticPerMMCompositeExtruder;
        }
    }
}

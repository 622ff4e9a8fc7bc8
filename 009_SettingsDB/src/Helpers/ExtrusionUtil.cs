/*
 * Computes extrusion widths and the ratio of filament fed to path length, with all lengths in
 * micrometres.
 */
using System;

namespace SettingsDB.Helpers
{
    public static class ExtrusionUtil
    {
        public static int GetEWPlasticUM(double coeff, int nozzleDiameterUM)
        {
            return (int)(coeff * nozzleDiameterUM);
        }

        public static double GetExtrusionPlasticPerMMPlasticExtruder(int layerThicknessUM, int filamentDiameterUM, double extrusionMultiplier, int ewUM)
        {
            // Filament cross-section is πd²/4, about 2,405,282 µm² for 1750 µm, so 400 µm width ×
            // 200 µm layer × 1.0 gives 0.0333.
            var plasticArea = (Math.PI * filamentDiameterUM * filamentDiameterUM / 4);
            var extrusionPlasticPerMM = (ewUM * layerThicknessUM * extrusionMultiplier)
                           / plasticArea;
            return extrusionPlasticPerMM;
        }

        public static double GetExtrusionPlasticPerMMCompositeExtruder(int layerThicknessUM, int fiberDiameterUM, int filamentDiameterUM, double extrusionMultiplier, int ewUM)
        {
            var plasticArea = (Math.PI * filamentDiameterUM * filamentDiameterUM / 4);
            // The fiber's cross-section is taken out of the bead before dividing, so the result
            // turns negative once the fiber exceeds width × layer.
            var extrusionPlasticPerMM = ((layerThicknessUM * ewUM) - (Math.PI * fiberDiameterUM * fiberDiameterUM / 4)) / plasticArea;
            return extrusionMultiplier * extrusionPlasticPerMM;
        }
    }
}

/*
 * Implements IExtrusionCalculator by forwarding three of its four calls to the static
 * ExtrusionUtil, reordering arguments to fit that class's parameter lists. The width-scaling
 * method is computed inline.
 */
namespace Settings
{
    public class ExtrusionCalculator : IExtrusionCalculator
    {
        public int GetEWPlasticUM(double coeff, int nozzleDiameterUM)
        {
            return ExtrusionUtil.GetEWPlasticUM(coeff, nozzleDiameterUM);
        }

        public int GetEWUMFL(double coeffToNormal, int ewUM)
        {
            // The int cast truncates toward zero, as in ExtrusionUtil.GetEWFLP: 1.5 × 401 = 601.5
            // gives 601.
            return (int)(coeffToNormal * ewUM);
        }

        public double GetExtrusionPlasticPerMMPlasticExtruder(int ewUM, double extrusionMultiplier,
            int filamentDiameterUM, int layerThicknessUM)
        {
            // The argument order differs from this method's own signature, and the int filament
            // diameter widens to the util's double parameter.
            return (ExtrusionUtil.GetExtrusionPlasticPerMMPlasticExtruder(layerThicknessUM, filamentDiameterUM,
                extrusionMultiplier, ewUM));
        }

        public double GetExtrusionPlasticPerMMCompositeExtruder(int layerThicknessUM, int ewUM,
            int fiberDiameterUM, int filamentDiameterUM, double extrusionMultiplier)
        {
            return (ExtrusionUtil.GetExtrusionPlasticPerMMCompositeExtruder(layerThicknessUM, ewUM,
                fiberDiameterUM, filamentDiameterUM, extrusionMultiplier));
        }
    }
}

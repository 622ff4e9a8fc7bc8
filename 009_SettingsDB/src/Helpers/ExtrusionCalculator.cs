/*
 * Puts the ExtrusionUtil formulas behind IExtrusionCalculator, so callers can be given this
 * instance, and adds one scaling of its own.
 */
using System.Diagnostics.CodeAnalysis;
using SettingsDB.Helpers;

namespace SettingsDB.Helpers
{
    [ExcludeFromCodeCoverage]
    public class ExtrusionCalculator : IExtrusionCalculator
    {
        public int GetEWPlasticUM(double coeff, int nozzleDiameterUM)
        {
            return ExtrusionUtil.GetEWPlasticUM(coeff, nozzleDiameterUM);
        }

        public int GetEWUMFL(double coeffToNormal, int ewUM)
        {
            // Truncates toward zero, so 0.9 × 450 gives 405 and 0.95 × 450 = 427.5 gives 427.
            return (int)(coeffToNormal * ewUM);
        }

        public double GetExtrusionPlasticPerMMPlasticExtruder(int ewUM,
            double extrusionMultiplier,
            int filamentDiameterUM,
            int layerThicknessUM)
        {
            // Reorders the arguments to ExtrusionUtil's order, with layer thickness first and
            // extrusion width last.
            return ExtrusionUtil.GetExtrusionPlasticPerMMPlasticExtruder(layerThicknessUM, filamentDiameterUM, extrusionMultiplier, ewUM);
        }

        public double GetExtrusionPlasticPerMMCompositeExtruder(int layerThicknessUM,
            int ewUM,
            int fiberDiameterUM,
            int filamentDiameterUM,
            double extrusionMultiplier)
        {
            // Same reordering, with fiber diameter placed before filament diameter.
            return ExtrusionUtil.GetExtrusionPlasticPerMMCompositeExtruder(layerThicknessUM, fiberDiameterUM, filamentDiameterUM, extrusionMultiplier, ewUM);
        }
    }
}

/*
 * Computes extrusion widths in UM and per-mm extrusion amounts, with separate methods for plastic
 * and composite extruders; the composite method also takes the fiber diameter.
 */
namespace Settings {
	public interface IExtrusionCalculator {
		int GetEWPlasticUM(double coeff, int nozzleDiameterUM);
		int GetEWUMFL(double coeffToNormal, int ewUM);
		double GetExtrusionPlasticPerMMPlasticExtruder(int ewUM, double extrusionMultiplier, int filamentDiameterUM, int layerThicknessUM);
		double GetExtrusionPlasticPerMMCompositeExtruder(int layerThicknessUM, int ewUM, int fiberDiameterUM, int filamentDiameterUM, double extrusionMultiplier);
	}
}

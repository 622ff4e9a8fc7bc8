/*
 * Stateless helpers that turn micrometre geometry into extrusion widths and into filament feed per
 * millimetre of path, for plain plastic and for plastic laid around a fiber.
 */
using Aura.Util.Extensions;
using System;

namespace Aura.Models.Entities.Total {
	public static class ExtrusionCalculator {
		/// <summary>
		/// The cast truncates toward zero: a coeff of 1.234 with a 400 µm nozzle gives 493.6,
		/// stored as 493.
		/// </summary>
		public static int GetEWPlasticUM(double coeff, int nozzleDiameterUM) => (int)(coeff * nozzleDiameterUM);

		public static double GetExtrusionPlasticPerMMPlasticExtruder(
				int layerThicknessUM,
				int filamentDiameterUM,
				double extrusionMultiplier,
				int ewUM) {
			double square = Math.PI * filamentDiameterUM.Pow2() / 4;
			return ewUM * layerThicknessUM * extrusionMultiplier / square;
		}
		public static double GetExtrusionPlasticPerMMCompositeExtruder(
				int layerThicknessUM,
				int fiberDiameterUM,
				int filamentDiameterUM,
				double extrusionMultiplier,
				int ewUM) {
			double squarePlastic = Math.PI * filamentDiameterUM.Pow2() / 4;
			// The fiber's cross-section is subtracted from the bead area so that only the plastic
			// share is fed. The result is a ratio of µm² to µm², so it is unitless.
			double segment = layerThicknessUM * ewUM - Math.PI * fiberDiameterUM.Pow2() / 4;
			double extrusionFilament = segment / squarePlastic;
			return extrusionMultiplier * extrusionFilament;
		}
		public static int GetEWUMFL(double coeffToNormal, int ewUM) => (int)(coeffToNormal * ewUM);
	}
}

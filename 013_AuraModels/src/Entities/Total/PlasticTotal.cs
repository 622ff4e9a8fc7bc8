/*
 * Turns a Plastic record into a read-only snapshot of the values slicing should use. The
 * constructor reads each base and override pair once and stores the result. The properties are
 * get-only, so later edits to the Plastic do not reach an existing instance, and a new
 * PlasticTotal must be built to see them.
 */
namespace Aura.Models.Entities.Total {
	/// <summary>
	/// Effective plastic settings: each value is the user's override when it is set, otherwise the
	/// plastic's default, fixed once at construction, in the same way as CompositeTotal.
	/// </summary>
	public class PlasticTotal {
		#region Getters

		public string Name { get; }

		public double FilamentDiameter { get; }
		public double ExtrusionMultiplier { get; }

		public int TemperaturePrint { get; }
		public bool EnablePreheat { get; }
		public int TemperaturePreheat { get; }

		/// <summary>
		/// Virtual, like the first-layer and travel-retraction getters, so a derived type can
		/// supply its own value instead of the resolved one.
		/// </summary>
		public virtual int ChamberTemperature { get; }

		public int TemperatureWait { get; }

		public virtual double FirstLayersHeight { get; }
		public virtual int TemperatureOnFLs { get; }

		public bool EnablePrintCooling { get; }

		public virtual double RetractionLengthOnTravel { get; }
		public double ExtraLengthPOnToolChange { get; }

		public double Density { get; }
		public double CostPerSpool { get; }
		public double SpoolWeight { get; }
		#endregion
		/// <summary>
		/// Leaves every property at its type default, for derived types that supply values through
		/// the virtual getters.
		/// </summary>
		protected PlasticTotal() { }
		public PlasticTotal(Plastic plastic) {
			// A null NameOver falls back to the plastic's own Name.
			Name = plastic.NameOver ?? plastic.Name;

			FilamentDiameter = plastic.FilamentDiameterOver ?? plastic.FilamentDiameter;
			// The multiplier is resolved from the P-suffixed pair on Plastic.
			ExtrusionMultiplier = plastic.ExtrusionMultiplierPOver ?? plastic.ExtrusionMultiplierP;

			// If TemperaturePrintOver is null and TemperaturePrint is 210, the result is 210; if
			// the override is 220, the result is 220 whatever the base holds.
			TemperaturePrint = plastic.TemperaturePrintOver ?? plastic.TemperaturePrint;
			EnablePreheat = plastic.EnablePreheatOver ?? plastic.EnablePreheat;
			TemperaturePreheat = plastic.TemperaturePreheatOver ?? plastic.TemperaturePreheat;
			ChamberTemperature = plastic.ChamberTemperatureOver ?? plastic.ChamberTemperature;
			TemperatureWait = plastic.TemperatureWaitOver ?? plastic.TemperatureWait;

			FirstLayersHeight = plastic.FirstLayersHeightOver ?? plastic.FirstLayersHeight;
			TemperatureOnFLs = plastic.TemperatureOnFLsOver ?? plastic.TemperatureOnFLs;

			EnablePrintCooling = plastic.EnablePrintCoolingOver ?? plastic.EnablePrintCooling;

			RetractionLengthOnTravel = plastic.RetractionLengthOnTravelOver ?? plastic.RetractionLengthOnTravel;
			ExtraLengthPOnToolChange = plastic.ExtraLengthPOnToolChangeOver ?? plastic.ExtraLengthPOnToolChange;

			Density = plastic.DensityOver ?? plastic.Density;
			CostPerSpool = plastic.CostPerSpoolOver ?? plastic.CostPerSpool;
			SpoolWeight = plastic.SpoolWeightOver ?? plastic.SpoolWeight;
		}
	}
}


/*
 * Flattens a Composite into a read-only snapshot of its effective settings. The constructor
 * resolves each setting the same way: it takes the Composite's matching ...Over value when that is
 * non-null and the base value otherwise, then stores the result in a get-only property. Nothing
 * links back to the source afterwards, so later edits to the Composite are not seen here. Some
 * properties are virtual, so a subclass built through the protected constructor can supply its own
 * values instead.
 */
namespace Aura.Models.Entities.Total {
	public class CompositeTotal {
		#region Getters

		public string Name { get; }
		public string FiberName { get; }
		public string FiberType { get; }
		public string FiberManufacturer { get; }
		public string PlasticName { get; }
		public string PlasticType { get; }
		public string PlasticManufacturer { get; }
		public string Color { get; }

		public double FiberDiameter { get; }
		public double PlasticDiameter { get; }
		public double ExtrusionMultiplierP { get; }

		public int TemperaturePrint { get; }
		public bool EnablePreheat { get; }
		public int TemperaturePreheat { get; }
		public int BedTemperature { get; }

		/// <summary>
		/// Like FirstLayersHeight, TemperatureOnFLs, BedTemperatureOnFLs, RegularFanSpeed,
		/// RetractionLengthOnTravel, RetractionSpeed and PrimingLineHeight, this is virtual. A
		/// subclass that overrides the getter hides the value the constructor stored. A non-virtual
		/// property returns whatever this class's constructor set, or the type default when the
		/// protected constructor was used.
		/// </summary>
		public virtual int ChamberTemperature { get; }

		public int TemperatureWait { get; }

		public virtual double FirstLayersHeight { get; }
		public virtual int TemperatureOnFLs { get; }
		public virtual int BedTemperatureOnFLs { get; }

		public bool EnablePrintCooling { get; }
		public virtual int RegularFanSpeed { get; }
		public double FirstLayersFanHeight { get; }
		public int FirstLayersFanSpeed { get; }

		public virtual double RetractionLengthOnTravel { get; }
		public double RetractionLengthOnToolChange { get; }
		public int ExtrusionSpeedP { get; }
		public double ExtraLengthP { get; }
		public double ExtraLengthPOnToolChange { get; }
		public virtual int RetractionSpeed { get; }

		public int ExtrusionSpeedF { get; }
		public double ZHopF { get; }
		public double ZHopFPauseAdhesion { get; }
		public double FinishIroningDistance { get; }

		public double LinearDensity { get; }
		public double CostPerSpool { get; }
		public double FiberSpoolLength { get; }

		public virtual double PrimingLineHeight { get; }

		public double PlasticDensity { get; }
		public double PlasticCostPerSpool { get; }
		public double PlasticSpoolWeight { get; }
		#endregion
		/// <summary>
		/// Leaves every property at its type default (null, 0, false). Only subclasses that
		/// override the virtual getters get meaningful values this way, since the non-virtual
		/// properties cannot be assigned anywhere else.
		/// </summary>
		protected CompositeTotal() { }
		/// <summary>
		/// Passing null throws a NullReferenceException on the first assignment. Example: with
		/// TemperaturePrintOver null and TemperaturePrint 240 the result is 240, while
		/// TemperaturePrintOver 250 gives 250 whatever the base holds.
		/// </summary>
		public CompositeTotal(Composite composite) {
			// For the text fields the base value may itself be null, and when both it and the
			// override are null the property ends up null.
			Name = composite.NameOver ?? composite.Name;
			FiberName = composite.FiberNameOver ?? composite.FiberName;
			FiberType = composite.FiberTypeOver ?? composite.FiberType;
			FiberManufacturer = composite.FiberManufacturerOver ?? composite.FiberManufacturer;
			PlasticName = composite.PlasticNameOver ?? composite.PlasticName;
			PlasticType = composite.PlasticTypeOver ?? composite.PlasticType;
			PlasticManufacturer = composite.PlasticManufacturerOver ?? composite.PlasticManufacturer;
			Color = composite.ColorOver ?? composite.Color;

			FiberDiameter = composite.FiberDiameterOver ?? composite.FiberDiameter;
			PlasticDiameter = composite.PlasticDiameterOver ?? composite.PlasticDiameter;
			ExtrusionMultiplierP = composite.ExtrusionMultiplierPOver ?? composite.ExtrusionMultiplierP;

			TemperaturePrint = composite.TemperaturePrintOver ?? composite.TemperaturePrint;
			// An override of false still beats a base of true, because only null falls back to the
			// base value.
			EnablePreheat = composite.EnablePreheatOver ?? composite.EnablePreheat;
			TemperaturePreheat = composite.TemperaturePreheatOver ?? composite.TemperaturePreheat;
			BedTemperature = composite.BedTemperatureOver ?? composite.BedTemperature;
			ChamberTemperature = composite.ChamberTemperatureOver ?? composite.ChamberTemperature;
			TemperatureWait = composite.TemperatureWaitOver ?? composite.TemperatureWait;

			FirstLayersHeight = composite.FirstLayersHeightOver ?? composite.FirstLayersHeight;
			TemperatureOnFLs = composite.TemperatureOnFLsOver ?? composite.TemperatureOnFLs;
			BedTemperatureOnFLs = composite.BedTemperatureOnFLsOver ?? composite.BedTemperatureOnFLs;

			EnablePrintCooling = composite.EnablePrintCoolingOver ?? composite.EnablePrintCooling;
			RegularFanSpeed = composite.RegularFanSpeedOver ?? composite.RegularFanSpeed;
			FirstLayersFanHeight = composite.FirstLayersFanHeightOver ?? composite.FirstLayersFanHeight;
			FirstLayersFanSpeed = composite.FirstLayersFanSpeedOver ?? composite.FirstLayersFanSpeed;

			RetractionLengthOnTravel = composite.RetractionLengthOnTravelOver ?? composite.RetractionLengthOnTravel;
			RetractionLengthOnToolChange = composite.RetractionLengthOnToolChangeOver ?? composite.RetractionLengthOnToolChange;
			ExtrusionSpeedP = composite.ExtrusionSpeedPOver ?? composite.ExtrusionSpeedP;
			ExtraLengthP = composite.ExtraLengthPOver ?? composite.ExtraLengthP;
			ExtraLengthPOnToolChange = composite.ExtraLengthPOnToolChangeOver ?? composite.ExtraLengthPOnToolChange;
			RetractionSpeed = composite.RetractionSpeedOver ?? composite.RetractionSpeed;

			ExtrusionSpeedF = composite.ExtrusionSpeedFOver ?? composite.ExtrusionSpeedF;
			ZHopF = composite.ZHopFOver ?? composite.ZHopF;
			ZHopFPauseAdhesion = composite.ZHopFPauseAdhesionOver ?? composite.ZHopFPauseAdhesion;
			FinishIroningDistance = composite.FinishIroningDistanceOver ?? composite.FinishIroningDistance;

			// Cost, density and spool figures are copied as they are, with no unit conversion or
			// range check, so zero or negative numbers pass straight through.
			LinearDensity = composite.LinearDensityOver ?? composite.LinearDensity;
			CostPerSpool = composite.CostPerSpoolOver ?? composite.CostPerSpool;
			FiberSpoolLength = composite.FiberSpoolLengthOver ?? composite.FiberSpoolLength;

			PrimingLineHeight = composite.PrimingLineHeightOver ?? composite.PrimingLineHeight;

			PlasticDensity = composite.PlasticDensityOver ?? composite.PlasticDensity;
			PlasticCostPerSpool = composite.PlasticCostPerSpoolOver ?? composite.PlasticCostPerSpool;
			PlasticSpoolWeight = composite.PlasticSpoolWeightOver ?? composite.PlasticSpoolWeight;
		}
	}
}

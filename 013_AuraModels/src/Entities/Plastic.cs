using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using Newtonsoft.Json;

using Aura.Models.Enums;
using Edition = LM.Enums.Edition;
using Aura.Models.Limits;

using Aura.Models.Entities.Project;

namespace Aura.Models.Entities {
	/// <summary>
	/// One class holds both the base values and their overrides. Each settable value X has a
	/// partner XOver that is null when there is no override. The Version, Edition and approval
	/// values have no override partner.
	/// </summary>
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public class Plastic : ISetting, IMaterial {
		// CONSTANTS + STATIC METHODS + OPERATORS

		public static readonly List<string> OverPropertyNames = new List<string> {
			"Name", "PlasticType", "Manufacturer", "Color", "FilamentDiameter", "ExtrusionMultiplierP",
			"TemperaturePrint", "TemperatureOnFLs", "TemperatureWait", "EnablePreheat",
			"TemperaturePreheat", "BedTemperature", "ChamberTemperature", "BedTemperatureOnFLs",
			"FirstLayersHeight", "RetractionSpeed", "RetractionLengthOnTravel", "RetractionLengthOnToolChange",
			"RetractMinimumTravelNoCrossing", "RetractMinimumTravelOnCrossing",
			"CoastAtEndLength", "WipeNozzleLength", "ExtrusionSpeedP", "ExtraLengthP",
			"ExtraLengthPOnToolChange", "ZhopP", "EnablePrintCooling", "FirstLayersFanHeight",
			"FirstLayersFanSpeed", "RegularFanSpeed", "MaximumFanSpeed",
			"LayerTimeForMaxCooling", "Density", "CostPerSpool", "SpoolWeight", "Description"
		};

		/// <summary>
		/// Builds a new set with a fresh Guid and fills each base value from the DefaultValue of
		/// the matching PlasticLimits entry. Every override is left null, so the new set has
		/// nothing pending. IsBelmetoApproved is always false here, and so are sets made by the
		/// protected constructor.
		/// </summary>
		public static Plastic Create() {
			var limits = new PlasticLimits();
			// The private Guid constructor is needed because Id has no setter and only reads the
			// readonly _id field. The initializer can still set Edition and IsBelmetoApproved
			// because their setters are private init.
			return new Plastic(Guid.NewGuid()) {
				Edition = limits.Edition.DefaultValue,
				IsBelmetoApproved = false,
				Version = limits.Version.DefaultValue,
				Name = limits.Name.DefaultValue,
				PlasticType = limits.PlasticType.DefaultValue,
				Manufacturer = limits.Manufacturer.DefaultValue,
				Color = limits.Color.DefaultValue,
				FilamentDiameter = limits.FilamentDiameter.DefaultValue,
				ExtrusionMultiplierP = limits.ExtrusionMultiplierP.DefaultValue,
				TemperaturePrint = limits.TemperaturePrint.DefaultValue,
				TemperatureOnFLs = limits.TemperatureOnFLs.DefaultValue,
				TemperatureWait = limits.TemperatureWait.DefaultValue,
				EnablePreheat = limits.EnablePreheat.DefaultValue,
				TemperaturePreheat = limits.TemperaturePreheat.DefaultValue,
				BedTemperature = limits.BedTemperature.DefaultValue,
				ChamberTemperature = limits.ChamberTemperature.DefaultValue,
				BedTemperatureOnFLs = limits.BedTemperatureOnFLs.DefaultValue,
				FirstLayersHeight = limits.FirstLayersHeight.DefaultValue,
				RetractionSpeed = limits.RetractionSpeed.DefaultValue,
				RetractionLengthOnTravel = limits.RetractionLengthOnTravel.DefaultValue,
				RetractionLengthOnToolChange = limits.RetractionLengthOnToolChange.DefaultValue,
				RetractMinimumTravelNoCrossing = limits.RetractMinimumTravelNoCrossing.DefaultValue,
				RetractMinimumTravelOnCrossing = limits.RetractMinimumTravelOnCrossing.DefaultValue,
				CoastAtEndLength = limits.CoastAtEndLength.DefaultValue,
				WipeNozzleLength = limits.WipeNozzleLength.DefaultValue,
				ExtrusionSpeedP = limits.ExtrusionSpeedP.DefaultValue,
				ExtraLengthP = limits.ExtraLengthP.DefaultValue,
				ExtraLengthPOnToolChange = limits.ExtraLengthPOnToolChange.DefaultValue,
				ZhopP = limits.ZHopP.DefaultValue,
				EnablePrintCooling = limits.EnablePrintCooling.DefaultValue,
				FirstLayersFanHeight = limits.FirstLayersFanHeight.DefaultValue,
				FirstLayersFanSpeed = limits.FirstLayersFanSpeed.DefaultValue,
				RegularFanSpeed = limits.RegularFanSpeed.DefaultValue,
				MaximumFanSpeed = limits.MaximumFanSpeed.DefaultValue,
				LayerTimeForMaxCooling = limits.LayerTimeForMaxCooling.DefaultValue,
				Density = limits.Density.DefaultValue,
				CostPerSpool = limits.CostPerSpool.DefaultValue,
				SpoolWeight = limits.SpoolWeight.DefaultValue,
				Description = limits.Description.DefaultValue
			};
		}

		// FIELDS + PROPERTIES

		private readonly Guid _id;
		
		/// <summary>
		/// Get the settings set unique ID.
		/// </summary>
		public virtual Guid Id => _id;

		/// <summary>
		/// The Belmeto editions compatibility <see cref="Edition"/>.
		/// </summary>
		public Edition Edition { get; private init; }

		/// <summary>
		/// Is the settings set approved by Belmeto?
		/// </summary>
		public virtual bool IsBelmetoApproved { get; private init; }

		/// <summary>
		/// Settings set version ID which identifies how the default settings are adjusted.
		/// </summary>
		public virtual int Version { get; set; }

		/// <summary>
		/// The name of the settings set.
		/// </summary>
		public virtual string Name { get; set; }

		/// <summary>
		/// The name of the settings set to override.
		/// </summary>
		public virtual string NameOver { get; set; }

		/// <summary>
		/// The plastic material used in the settings set.
		/// </summary>
		public virtual string PlasticType { get; set; }

		/// <summary>
		/// The plastic material used in the settings set to override.
		/// </summary>
		public virtual string PlasticTypeOver { get; set; }

		/// <summary>
		/// The manufacturer of the plastic material used in the settings set.
		/// </summary>
		public virtual string Manufacturer { get; set; }

		/// <summary>
		/// The manufacturer of the plastic material used in the settings set to override.
		/// </summary>
		public virtual string ManufacturerOver { get; set; }

		/// <summary>
		/// The color of the plastic material used in the settings set.
		/// </summary>
		public virtual string Color { get; set; } 

		/// <summary>
		/// The color of the plastic material used in the settings set to override.
		/// </summary>
		public virtual string ColorOver { get; set; }

		/// <summary>
		/// The filament diameter in mm.
		/// </summary>
		[Required]
		public virtual double FilamentDiameter { get; set; }

		/// <summary>
		/// The filament diameter in mm to override.
		/// </summary>
		public virtual double? FilamentDiameterOver { get; set; }
		
		/// <summary>
		/// The the extrusion multiplier used for print.
		/// </summary>
		public virtual double ExtrusionMultiplierP { get; set; }

		/// <summary>
		/// The extrusion multiplier used for print to override.
		/// </summary>
		public virtual double? ExtrusionMultiplierPOver { get; set; }

		/// <summary>
		/// Print temperature in °C.
		/// </summary>
		public virtual int TemperaturePrint { get; set; }

		/// <summary>
		/// Print temperature in °C to override.
		/// </summary>
		public virtual int? TemperaturePrintOver { get; set; }

		/// <summary>
		/// The temperature on the first layers in °C.
		/// </summary>
		public virtual int TemperatureOnFLs { get; set; }

		/// <summary>
		/// The temperature on the first layers in °C to override.
		/// </summary>
		public virtual int? TemperatureOnFLsOver { get; set; }

		/// <summary>
		/// The temperature wait 
		/// </summary>
		public virtual int TemperatureWait { get; set; }

		/// <summary>
		/// The temperature wait tooverride.
		/// </summary>
		public virtual int? TemperatureWaitOver { get; set; }
		
		/// <summary>
		/// Enable preheath.
		/// </summary>
		public virtual bool EnablePreheat { get; set; }

		/// <summary>
		/// Enable preheath to override.
		/// </summary>
		public virtual bool? EnablePreheatOver { get; set; }

		/// <summary>
		/// The preheat temperature.
		/// </summary>
		public virtual int TemperaturePreheat { get; set; }

		/// <summary>
		/// The preheat temperature to override.
		/// </summary>
		public virtual int? TemperaturePreheatOver { get; set; }
		
		/// <summary>
		/// The bed temperature in °C.
		/// </summary> 
		public virtual int BedTemperature { get; set; } 

		/// <summary>
		/// The bed temperature in °C to override.
		/// </summary>
		public virtual int? BedTemperatureOver { get; set; }
 
		/// <summary>
		/// CHamber temperature in °C.
		/// </summary> 
		public virtual int ChamberTemperature { get; set; } 

		/// <summary>
		/// Chamber temperature in °C to override.
		/// </summary>
		public virtual int? ChamberTemperatureOver { get; set; }

		/// <summary>
		/// Bed temperature on the first layers in °C.
		/// </summary>
		public virtual int BedTemperatureOnFLs { get; set; }

		/// <summary>
		/// Bed temperature on the first layers in °C to override.
		/// </summary>
		public virtual int? BedTemperatureOnFLsOver { get; set; }

		/// <summary>
		/// The height of the first layer in mm.
		/// </summary>
		public virtual double FirstLayersHeight { get; set; }
		
		/// <summary>
		/// The height of the first layer in mm to override.
		/// </summary>
		public virtual double? FirstLayersHeightOver { get; set; }
		
		/// <summary>
		/// The speed in mm/min.
		/// </summary>
		public virtual int RetractionSpeed { get; set; }

		/// <summary>
		/// The speed in mm/min to override.
		/// </summary>
		public virtual int? RetractionSpeedOver { get; set; }

		/// <summary>
		/// The length during travel only, in mm.
		/// </summary>
		public virtual double RetractionLengthOnTravel { get; set; }

		/// <summary>
		/// The length during travel only, in mm to override.
		/// </summary>
		public virtual double? RetractionLengthOnTravelOver { get; set; }

		/// <summary>
		/// The length during a tool change, in mm.
		/// </summary>
		public virtual double RetractionLengthOnToolChange { get; set; }

		/// <summary>
		/// The length during a tool change, in mm to override.
		/// </summary>
		public virtual double? RetractionLengthOnToolChangeOver { get; set; }

		/// <summary>
		/// Minimum length to travel without crossing a perimeter.
		/// </summary>
		 public virtual double RetractMinimumTravelNoCrossing { get; set; }

		/// <summary>
		/// Minimum length to travel without crossing a perimeter to override.
		/// </summary>
		public virtual double? RetractMinimumTravelNoCrossingOver { get; set; }

		/// <summary>
		/// Minimum length to travel while crossing a perimeter.
		/// </summary>
		public virtual double RetractMinimumTravelOnCrossing { get; set; }

		/// <summary>
		/// Minimum length to travel while crossing a perimeter to override.
		/// </summary>
		public virtual double? RetractMinimumTravelOnCrossingOver { get; set; }

		/// <summary>
		/// Intensity of coasting at end of extrusion.
		/// </summary>
		public virtual double CoastAtEndLength { get; set; }

		/// <summary>
		/// Intensity of coasting at end of extrusion to override.
		/// </summary>
		public virtual double? CoastAtEndLengthOver { get; set; }

		/// <summary>
		/// Oozing prevention.
		/// </summary>
		public virtual double WipeNozzleLength { get; set; }

		/// <summary>
		/// Oozing prevention to override.
		/// </summary>
		public virtual double? WipeNozzleLengthOver { get; set; }

		/// <summary>
		/// Speed of extrusion
		/// </summary>
		public virtual int ExtrusionSpeedP { get; set; }

		/// <summary>
		/// Speed of extrusion to override.
		/// </summary>
		public virtual int? ExtrusionSpeedPOver { get; set; }

		/// <summary>
		/// Extra length to extrude in mm.
		/// </summary>
		public virtual double ExtraLengthP { get; set; }

		/// <summary>
		/// Extra length to extrude in mm to override.
		/// </summary>
		public virtual double? ExtraLengthPOver { get; set; }
	
		/// <summary>
		/// Extra length to extrude at a tool change in mm
		/// </summary>
		public virtual double ExtraLengthPOnToolChange { get; set; }

		/// <summary>
		/// Extra length to extrude at a tool change in mm to override.
		/// </summary>
		public virtual double? ExtraLengthPOnToolChangeOver { get; set; }

		/// <summary>
		/// An additional Z lift to prevent skidding.
		/// </summary>
		public virtual double ZhopP { get; set; }

		/// <summary>
		/// An additional Z lift to prevent skidding to override.
		/// </summary>
		public virtual double? ZhopPOver { get; set; }
		
		/// <summary>
		/// Enable cooling.
		/// </summary>
		public virtual bool EnablePrintCooling { get; set; }

		/// <summary>
		/// Enable cooling to override.
		/// </summary>
		public virtual bool? EnablePrintCoolingOver { get; set; }

		/// <summary>
		/// Distance above which cooling is used on first layers in mm.
		/// </summary>
		public virtual double FirstLayersFanHeight { get; set; }

		/// <summary>
		/// Distance above which cooling is used on first layers in mm to override.
		/// </summary>
		public virtual double? FirstLayersFanHeightOver { get; set; }

		/// <summary>
		/// Fan speed of first layers in %, -1 to turn off.
		/// </summary>
		public virtual int FirstLayersFanSpeed { get; set; }

		/// <summary>
		/// Fan speed of first layers in %, -1 to turn off to override.
		/// </summary>
		public virtual int? FirstLayersFanSpeedOver { get; set; }

		/// <summary>
		/// Fan speed in %
		/// </summary>
		public virtual int RegularFanSpeed { get; set; }

		/// <summary>
		/// Fan speed in % to override.
		/// </summary>
		public virtual int? RegularFanSpeedOver { get; set; }

		/// <summary>
		/// Maximum fan speed in % desired speed for fan during morefan printing.
		/// </summary>
		public virtual int MaximumFanSpeed { get; set; }

		/// <summary>
		/// Maximum fan speed in % desired speed for fan during morefan printing to override.
		/// </summary>
		public virtual int? MaximumFanSpeedOver { get; set; }
		
		/// <summary>
		/// The time(s) desired for each layer when fan is at morefan speed.
		/// </summary>
		public virtual int LayerTimeForMaxCooling { get; set; }

		/// <summary>
		/// The time(s) desired for each layer when fan is at morefan speed to override.
		/// </summary>
		public virtual int? LayerTimeForMaxCoolingOver { get; set; }

		/// <summary>
		/// Density in g/cm³.
		/// </summary>
		public virtual double Density { get; set; }

		/// <summary>
		/// Density in g/cm³ to override.
		/// </summary>
		public virtual double? DensityOver { get; set; }

		/// <summary>
		/// Cost in rub for 1 coil.
		/// </summary>
		public virtual double CostPerSpool { get; set; }

		/// <summary>
		/// Cost in rub for 1 coil to override.
		/// </summary>
		public virtual double? CostPerSpoolOver { get; set; }

		/// <summary>
		/// Weight in g.
		/// </summary>
		public virtual double SpoolWeight { get; set; }

		/// <summary>
		/// Weight in g to override.
		/// </summary>
		public virtual double? SpoolWeightOver { get; set; }
		
		/// <summary>
		/// The description of the settings set.
		/// </summary>
		public virtual string Description { get; set; }

		/// <summary>
		/// The description of the settings set to override.
		/// </summary>
		public virtual string DescriptionOver { get; set; }
		
		// init functions
		
		protected Plastic() { }

		/// <summary>
		/// Only Create calls this constructor. It gives the set its id and leaves every other value
		/// for the initializer to fill.
		/// </summary>
		private Plastic(Guid id) { _id = id; }

		/// <summary>
		/// Json.NET uses this constructor when reading a stored set. It matches each parameter to a
		/// JSON property by name, ignoring case. Renaming a parameter without its property means
		/// that value gets its type default when loaded.
		/// </summary>
		[JsonConstructor]
		public Plastic(Guid id, Edition edition, bool isBelmetoApproved, int version, string name, string nameOver,
			string plasticType, string plasticTypeOver, string manufacturer, string manufacturerOver,
			string color, string colorOver,
			double filamentDiameter, double? filamentDiameterOver, double extrusionMultiplierP, double? extrusionMultiplierPOver,
			int temperaturePrint, int? temperaturePrintOver, int temperatureOnFLs, int? temperatureOnFLsOver,
			int temperatureWait, int? temperatureWaitOver, bool enablePreheat, bool? enablePreheatOver,
			int temperaturePreheat, int? temperaturePreheatOver, int bedTemperature, int? bedTemperatureOver,
			int chamberTemperature, int? chamberTemperatureOver,
			int bedTemperatureOnFLs, int? bedTemperatureOnFLsOver, double firstLayersHeight,
			double? firstLayersHeightOver, int retractionSpeed, int? retractionSpeedOver,
			double retractionLengthOnTravel, double? retractionLengthOnTravelOver,
			double retractionLengthOnToolChange, double? retractionLengthOnToolChangeOver,
			double retractMinimumTravelNoCrossing, double? retractMinimumTravelNoCrossingOver,
			double retractMinimumTravelOnCrossing, double? retractMinimumTravelOnCrossingOver,
			double coastAtEndLength, double? coastAtEndLengthOver, double wipeNozzleLength, double? wipeNozzleLengthOver,
			int extrusionSpeedP, int? extrusionSpeedPOver,
			double extraLengthP, double? extraLengthPOver,
			double extraLengthPOnToolChange, double? extraLengthPOnToolChangeOver,
			double zhopP, double? zhopPOver,
			bool enablePrintCooling, bool? enablePrintCoolingOver,
			double firstLayersFanHeight, double? firstLayersFanHeightOver, int firstLayersFanSpeed, int? firstLayersFanSpeedOver,
			int regularFanSpeed, int? regularFanSpeedOver, int maximumFanSpeed, int? maximumFanSpeedOver,
			int layerTimeForMaxCooling, int? layerTimeForMaxCoolingOver,
			double density, double? densityOver, double costPerSpool, double? costPerSpoolOver,
			double spoolWeight, double? spoolWeightOver, string description, string descriptionOver) { // NOSONAR - ignores function with many arguments
			
			// The id, Edition and IsBelmetoApproved can only be given here, through the
			// initializer in Create, or by the protected constructor leaving them empty. Later
			// code cannot change them.
			_id = id;
			Edition = edition;
			IsBelmetoApproved = isBelmetoApproved;
			
			// Every base value and its override are copied as given. A stored set therefore comes
			// back with its pending overrides still in place until FixChanges or ResetChanges
			// runs.
			Version = version;
			Name = name;
			NameOver = nameOver;
			PlasticType = plasticType;
			PlasticTypeOver = plasticTypeOver;
			Manufacturer = manufacturer;
			ManufacturerOver = manufacturerOver;
			Color = color;
			ColorOver = colorOver;
			FilamentDiameter = filamentDiameter;
			FilamentDiameterOver = filamentDiameterOver;
			ExtrusionMultiplierP = extrusionMultiplierP;
			ExtrusionMultiplierPOver = extrusionMultiplierPOver;
			TemperaturePrint = temperaturePrint;
			TemperaturePrintOver = temperaturePrintOver;
			TemperatureOnFLs = temperatureOnFLs;
			TemperatureOnFLsOver = temperatureOnFLsOver;
			TemperatureWait = temperatureWait;
			TemperatureWaitOver = temperatureWaitOver;
			EnablePreheat = enablePreheat;
			EnablePreheatOver = enablePreheatOver;
			TemperaturePreheat = temperaturePreheat;
			TemperaturePreheatOver = temperaturePreheatOver;
			BedTemperature = bedTemperature;
			BedTemperatureOver = bedTemperatureOver;
			ChamberTemperature = chamberTemperature;
			ChamberTemperatureOver = chamberTemperatureOver;
			BedTemperatureOnFLs = bedTemperatureOnFLs;
			BedTemperatureOnFLsOver = bedTemperatureOnFLsOver;
			FirstLayersHeight = firstLayersHeight;
			FirstLayersHeightOver = firstLayersHeightOver;
			RetractionSpeed = retractionSpeed;
			RetractionSpeedOver = retractionSpeedOver;
			RetractionLengthOnTravel = retractionLengthOnTravel;
			RetractionLengthOnTravelOver = retractionLengthOnTravelOver;
			RetractionLengthOnToolChange = retractionLengthOnToolChange;
			RetractionLengthOnToolChangeOver = retractionLengthOnToolChangeOver;
			RetractMinimumTravelNoCrossing = retractMinimumTravelNoCrossing;
			RetractMinimumTravelNoCrossingOver = retractMinimumTravelNoCrossingOver;
			RetractMinimumTravelOnCrossing = retractMinimumTravelOnCrossing;
			RetractMinimumTravelOnCrossingOver = retractMinimumTravelOnCrossingOver;
			CoastAtEndLength = coastAtEndLength;
			CoastAtEndLengthOver = coastAtEndLengthOver;
			WipeNozzleLength = wipeNozzleLength;
			WipeNozzleLengthOver = wipeNozzleLengthOver;
			ExtrusionSpeedP = extrusionSpeedP;
			ExtrusionSpeedPOver = extrusionSpeedPOver;
			ExtraLengthP = extraLengthP;
			ExtraLengthPOver = extraLengthPOver;
			ExtraLengthPOnToolChange = extraLengthPOnToolChange;
			ExtraLengthPOnToolChangeOver = extraLengthPOnToolChangeOver;
			ZhopP = zhopP;
			ZhopPOver = zhopPOver;
			EnablePrintCooling = enablePrintCooling;
			EnablePrintCoolingOver = enablePrintCoolingOver;
			FirstLayersFanHeight = firstLayersFanHeight;
			FirstLayersFanHeightOver = firstLayersFanHeightOver;
			FirstLayersFanSpeed = firstLayersFanSpeed;
			FirstLayersFanSpeedOver = firstLayersFanSpeedOver;
			RegularFanSpeed = regularFanSpeed;
			RegularFanSpeedOver = regularFanSpeedOver;
			MaximumFanSpeed = maximumFanSpeed;
			MaximumFanSpeedOver = maximumFanSpeedOver;
			LayerTimeForMaxCooling = layerTimeForMaxCooling;
			LayerTimeForMaxCoolingOver = layerTimeForMaxCoolingOver;
			Density = density;
			DensityOver = densityOver;
			CostPerSpool = costPerSpool;
			CostPerSpoolOver = costPerSpoolOver;
			SpoolWeight = spoolWeight;
			SpoolWeightOver = spoolWeightOver;
			Description = description;
			DescriptionOver = descriptionOver;
		}

		// Methods
		
		/// <summary>
		/// Apply the overriden values and sets the default values to null.
		/// </summary>
		public virtual void FixChanges() {
			
			// Each override wins only when it is set: a null string or an empty nullable leaves
			// the base value as it is. An empty string is not null, so it does replace the base
			// text.
			if(NameOver != null) Name = NameOver;
			if(PlasticTypeOver != null) PlasticType = PlasticTypeOver;
			if(ManufacturerOver != null) Manufacturer = ManufacturerOver;
			if(ColorOver != null) Color = ColorOver;
			// For value types, HasValue marks a pending override. A nullable holding 0 or false
			// still counts as set and replaces the base value.
			if(FilamentDiameterOver.HasValue) FilamentDiameter = FilamentDiameterOver.Value;
			if(ExtrusionMultiplierPOver.HasValue) ExtrusionMultiplierP = ExtrusionMultiplierPOver.Value;
			if(TemperaturePrintOver.HasValue) TemperaturePrint = TemperaturePrintOver.Value;
			if(TemperatureOnFLsOver.HasValue) TemperatureOnFLs = TemperatureOnFLsOver.Value;
			if(TemperatureWaitOver.HasValue) TemperatureWait = TemperatureWaitOver.Value;
			// A stored override of false turns preheat off when applied. Only a null override
			// leaves the base flag unchanged.
			if(EnablePreheatOver.HasValue) EnablePreheat = EnablePreheatOver.Value;
			if(TemperaturePreheatOver.HasValue) TemperaturePreheat = TemperaturePreheatOver.Value;
			if(BedTemperatureOver.HasValue) BedTemperature = BedTemperatureOver.Value;
			if(ChamberTemperatureOver.HasValue) ChamberTemperature = ChamberTemperatureOver.Value;
			if(BedTemperatureOnFLsOver.HasValue) BedTemperatureOnFLs = BedTemperatureOnFLsOver.Value;
			if(FirstLayersHeightOver.HasValue) FirstLayersHeight = FirstLayersHeightOver.Value;
			if(RetractionSpeedOver.HasValue) RetractionSpeed = RetractionSpeedOver.Value;
			if(RetractionLengthOnTravelOver.HasValue) RetractionLengthOnTravel = RetractionLengthOnTravelOver.Value;
			if(RetractionLengthOnToolChangeOver.HasValue) RetractionLengthOnToolChange = RetractionLengthOnToolChangeOver.Value;
			if(RetractMinimumTravelNoCrossingOver.HasValue) RetractMinimumTravelNoCrossing = RetractMinimumTravelNoCrossingOver.Value;
			if(RetractMinimumTravelOnCrossingOver.HasValue) RetractMinimumTravelOnCrossing = RetractMinimumTravelOnCrossingOver.Value;
			if(CoastAtEndLengthOver.HasValue) CoastAtEndLength = CoastAtEndLengthOver.Value;
			if(WipeNozzleLengthOver.HasValue) WipeNozzleLength = WipeNozzleLengthOver.Value;
			if(ExtrusionSpeedPOver.HasValue) ExtrusionSpeedP = ExtrusionSpeedPOver.Value;
			if(ExtraLengthPOver.HasValue) ExtraLengthP = ExtraLengthPOver.Value;
			if(ExtraLengthPOnToolChangeOver.HasValue) ExtraLengthPOnToolChange = ExtraLengthPOnToolChangeOver.Value;
			if(ZhopPOver.HasValue) ZhopP = ZhopPOver.Value;
			// Cooling follows the same rule as preheat: a false override still replaces a true
			// base value.
			if(EnablePrintCoolingOver.HasValue) EnablePrintCooling = EnablePrintCoolingOver.Value;
			if(FirstLayersFanHeightOver.HasValue) FirstLayersFanHeight = FirstLayersFanHeightOver.Value;
			// An override of -1 is copied over like any other number, so it can set the
			// first-layer fan speed to -1.
			if(FirstLayersFanSpeedOver.HasValue) FirstLayersFanSpeed = FirstLayersFanSpeedOver.Value;
			if(RegularFanSpeedOver.HasValue) RegularFanSpeed = RegularFanSpeedOver.Value;
			if(MaximumFanSpeedOver.HasValue) MaximumFanSpeed = MaximumFanSpeedOver.Value;
			if(LayerTimeForMaxCoolingOver.HasValue) LayerTimeForMaxCooling = LayerTimeForMaxCoolingOver.Value;
			if(DensityOver.HasValue) Density = DensityOver.Value;
			if(CostPerSpoolOver.HasValue) CostPerSpool = CostPerSpoolOver.Value;
			if(SpoolWeightOver.HasValue) SpoolWeight = SpoolWeightOver.Value;
			// Description follows the same null check as the other text values. Unlike the number
			// checks, an empty string still replaces the base text.
			if(DescriptionOver != null) Description = DescriptionOver;
			// Clearing runs only after every override has been copied over. Calling ResetChanges
			// before the copies would null the overrides first, and the base values would never
			// change.
			ResetChanges();
		}

		/// <summary>
		/// Sets the default values to null.
		/// </summary>
		public virtual void ResetChanges() {
			// Every override goes back to null, and the base values stay as they are. This drops
			// pending overrides without applying them. FixChanges relies on this to leave no
			// override behind after applying them.
			NameOver = null;
			PlasticTypeOver = null;
			ManufacturerOver = null;
			ColorOver = null;
			FilamentDiameterOver = null;
			ExtrusionMultiplierPOver = null;
			TemperaturePrintOver = null;
			TemperatureOnFLsOver = null;
			TemperatureWaitOver = null;
			EnablePreheatOver = null;
			TemperaturePreheatOver = null;
			BedTemperatureOver = null;
			ChamberTemperatureOver = null;
			BedTemperatureOnFLsOver = null;
			FirstLayersHeightOver = null;
			RetractionSpeedOver = null;
			RetractionLengthOnTravelOver = null;
			RetractionLengthOnToolChangeOver = null;
			RetractMinimumTravelNoCrossingOver = null;
			RetractMinimumTravelOnCrossingOver = null;
			CoastAtEndLengthOver = null;
			WipeNozzleLengthOver = null;
			ExtrusionSpeedPOver = null;
			ExtraLengthPOver = null;
			ExtraLengthPOnToolChangeOver = null;
			ZhopPOver = null;
			EnablePrintCoolingOver = null;
			FirstLayersFanHeightOver = null;
			FirstLayersFanSpeedOver = null;
			RegularFanSpeedOver = null;
			MaximumFanSpeedOver = null;
			LayerTimeForMaxCoolingOver = null;
			DensityOver = null;
			CostPerSpoolOver = null;
			SpoolWeightOver = null;
			DescriptionOver = null;
		}
	}
}

/*
 * Holds one composite material's print settings, most of them as pairs: a base value and a
 * nullable "Over" value that holds a pending edit. FixChanges commits the edits by copying each
 * non-null Over value onto its base and then calling ResetChanges, which clears every Over value;
 * calling ResetChanges alone discards the edits and leaves the base values as they were. Create
 * builds a fresh instance with a new Guid and base values taken from the DefaultValue of each
 * CompositeLimits entry, leaving all Over values null. The long constructor sets every base and
 * Over value exactly as passed. OverPropertyNames lists the base name of each pair.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using Aura.Models.Limits;

#nullable enable
namespace Aura.Models.Entities {

	/// <summary>
	/// Every setting except Id, Edition, IsBelmetoApproved and Version comes as a pair: a base
	/// value plus a nullable twin with the suffix "Over". A pair takes part in FixChanges,
	/// ResetChanges and OverPropertyNames, so adding a setting means touching all four places and
	/// the long constructor.
	/// </summary>
	public class Composite : ISetting, IMaterial {
		/// <summary>
		/// Getter-only, so it can be set only by a constructor. Through the protected constructor
		/// it stays Guid.Empty.
		/// </summary>
		public virtual Guid Id { get; } = Guid.Empty;
		/// <summary>
		/// The private init accessor allows assignment only in constructors and in object
		/// initializers inside this class, as in Create. The protected constructor leaves it at the
		/// enum's default value.
		/// </summary>
		public LM.Enums.Edition Edition { get; private init; }
		/// <summary>
		/// Like Edition, it can be given a value only by a constructor or by Create. It defaults to
		/// false otherwise.
		/// </summary>
		public virtual bool IsBelmetoApproved { get; private init; } = false;
		/// <summary>
		/// Version has no Over partner. FixChanges and ResetChanges never touch it, and it is
		/// absent from OverPropertyNames.
		/// </summary>
		public virtual int Version { get; set; } = 0;
		/// <summary>
		/// String pairs use null in the Over value to mean "no pending change". Because the test is
		/// only against null, an empty string in NameOver still counts as an edit and replaces
		/// Name.
		/// </summary>
		public virtual string? Name { get; set; }
		public virtual string? NameOver { get; set; }
		public virtual string? FiberName { get; set; }
		public virtual string? FiberNameOver { get; set; }
		public virtual string? FiberType { get; set; }
		public virtual string? FiberTypeOver { get; set; }
		public virtual string? FiberManufacturer { get; set; }
		public virtual string? FiberManufacturerOver { get; set; }
		public virtual string? PlasticName { get; set; }
		public virtual string? PlasticNameOver { get; set; }
		public virtual string? PlasticType { get; set; }
		public virtual string? PlasticTypeOver { get; set; }
		public virtual string? PlasticManufacturer { get; set; }
		public virtual string? PlasticManufacturerOver { get; set; }
		public virtual string? Color { get; set; }
		public virtual string? ColorOver { get; set; }
		/// <summary>
		/// Numeric pairs use HasValue. A FiberDiameterOver of 0 is therefore a real edit that sets
		/// FiberDiameter to 0, while null leaves FiberDiameter alone.
		/// </summary>
		public virtual double FiberDiameter { get; set; } = 0;
		public virtual double? FiberDiameterOver { get; set; }
		public virtual double PlasticDiameter { get; set; } = 0;
		public virtual double? PlasticDiameterOver { get; set; }
		public virtual double ExtrusionMultiplierP { get; set; } = 0;
		public virtual double? ExtrusionMultiplierPOver { get; set; }
		public virtual int TemperaturePrint { get; set; } = 0;
		public virtual int? TemperaturePrintOver { get; set; }
		/// <summary>
		/// A bool? Over value has three states. Null means no change, while false is an edit that
		/// turns EnablePreheat off when committed.
		/// </summary>
		public virtual bool EnablePreheat { get; set; } = false;
		public virtual bool? EnablePreheatOver { get; set; }
		public virtual int TemperaturePreheat { get; set; } = 0;
		public virtual int? TemperaturePreheatOver { get; set; }
		public virtual int BedTemperature { get; set; } = 0;
		public virtual int? BedTemperatureOver { get; set; }
		public virtual int ChamberTemperature { get; set; } = 0;
		public virtual int? ChamberTemperatureOver { get; set; }
		public virtual int TemperatureWait { get; set; } = 0;
		public virtual int? TemperatureWaitOver { get; set; }
		public virtual double FirstLayersHeight { get; set; } = 0;
		public virtual double? FirstLayersHeightOver { get; set; }
		public virtual int TemperatureOnFLs { get; set; } = 0;
		public virtual int? TemperatureOnFLsOver { get; set; }
		public virtual int BedTemperatureOnFLs { get; set; } = 0;
		public virtual int? BedTemperatureOnFLsOver { get; set; }
		public virtual bool EnablePrintCooling { get; set; } = false;
		public virtual bool? EnablePrintCoolingOver { get; set; }
		public virtual int RegularFanSpeed { get; set; } = 0;
		public virtual int? RegularFanSpeedOver { get; set; }
		public virtual double FirstLayersFanHeight { get; set; } = 0;
		public virtual double? FirstLayersFanHeightOver { get; set; }
		public virtual int FirstLayersFanSpeed { get; set; } = 0;
		public virtual int? FirstLayersFanSpeedOver { get; set; }
		public virtual double RetractionLengthOnTravel { get; set; } = 0;
		public virtual double? RetractionLengthOnTravelOver { get; set; }
		public virtual double RetractionLengthOnToolChange { get; set; } = 0;
		public virtual double? RetractionLengthOnToolChangeOver { get; set; }
		public virtual int ExtrusionSpeedP { get; set; } = 0;
		public virtual int? ExtrusionSpeedPOver { get; set; }
		public virtual double ExtraLengthP { get; set; } = 0;
		public virtual double? ExtraLengthPOver { get; set; }
		public virtual double ExtraLengthPOnToolChange { get; set; } = 0;
		public virtual double? ExtraLengthPOnToolChangeOver { get; set; }
		public virtual int RetractionSpeed { get; set; } = 0;
		public virtual int? RetractionSpeedOver { get; set; }
		public virtual int ExtrusionSpeedF { get; set; } = 0;
		public virtual int? ExtrusionSpeedFOver { get; set; }
		public virtual double ZHopF { get; set; } = 0;
		public virtual double? ZHopFOver { get; set; }
		public virtual double ZHopFPauseAdhesion { get; set; } = 0;
		public virtual double? ZHopFPauseAdhesionOver { get; set; }
		public virtual double FinishIroningDistance { get; set; } = 0;
		public virtual double? FinishIroningDistanceOver { get; set; }
		public virtual double LinearDensity { get; set; } = 0;
		public virtual double? LinearDensityOver { get; set; }
		public virtual double CostPerSpool { get; set; } = 0;
		public virtual double? CostPerSpoolOver { get; set; }
		public virtual double FiberSpoolLength { get; set; } = 0;
		public virtual double? FiberSpoolLengthOver { get; set; }
		public virtual double PrimingLineHeight { get; set; } = 0;
		public virtual double? PrimingLineHeightOver { get; set; }
		public virtual double PlasticDensity { get; set; } = 0;
		public virtual double? PlasticDensityOver { get; set; }
		public virtual double PlasticCostPerSpool { get; set; } = 0;
		public virtual double? PlasticCostPerSpoolOver { get; set; }
		public virtual double PlasticSpoolWeight { get; set; } = 0;
		public virtual double? PlasticSpoolWeightOver { get; set; }
		/// <summary>
		/// Only a non-null DescriptionOver counts as an edit. FixChanges therefore cannot turn a
		/// set Description back into null.
		/// </summary>
		public virtual string? Description { get; set; }
		public virtual string? DescriptionOver { get; set; }

		/// <summary>
		/// Every value keeps its initializer: Id is Guid.Empty, numbers are 0, bools are false,
		/// strings are null and all Over values are null.
		/// </summary>
		protected Composite() { }// Constructor for JsonSerializer
		/// <summary>
		/// Used only by Create, which fills everything else through an object initializer after Id
		/// has been set here.
		/// </summary>
		private Composite(Guid id) {
			Id = id;
		}
		/// <summary>
		/// Copies every argument onto its property with no checks and without consulting
		/// CompositeLimits. Any non-null Over value passed in remains a pending edit until
		/// FixChanges commits it or ResetChanges drops it.
		/// </summary>
		public Composite(Guid id, LM.Enums.Edition edition, bool isBelmetoApproved, int version, string name, string nameOver, string fiberName, string fiberNameOver, string fiberType, string fiberTypeOver, string fiberManufacturer, string fiberManufacturerOver, string plasticName, string plasticNameOver, string plasticType, string plasticTypeOver, string plasticManufacturer, string plasticManufacturerOver, string color, string colorOver, double fiberDiameter, double? fiberDiameterOver, double plasticDiameter, double? plasticDiameterOver, double extrusionMultiplierP, double? extrusionMultiplierPOver, int temperaturePrint, int? temperaturePrintOver, bool enablePreheat, bool? enablePreheatOver, int temperaturePreheat, int? temperaturePreheatOver, int bedTemperature, int? bedTemperatureOver, int chamberTemperature, int? chamberTemperatureOver, int temperatureWait, int? temperatureWaitOver, double firstLayersHeight, double? firstLayersHeightOver, int temperatureOnFLs, int? temperatureOnFLsOver, int bedTemperatureOnFLs, int? bedTemperatureOnFLsOver, bool enablePrintCooling, bool? enablePrintCoolingOver, int regularFanSpeed, int? regularFanSpeedOver, double firstLayersFanHeight, double? firstLayersFanHeightOver, int firstLayersFanSpeed, int? firstLayersFanSpeedOver, double retractionLengthOnTravel, double? retractionLengthOnTravelOver, double retractionLengthOnToolChange, double? retractionLengthOnToolChangeOver, int extrusionSpeedP, int? extrusionSpeedPOver, double extraLengthP, double? extraLengthPOver, double extraLengthPOnToolChange, double? extraLengthPOnToolChangeOver, int retractionSpeed, int? retractionSpeedOver, int extrusionSpeedF, int? extrusionSpeedFOver, double zHopF, double? zHopFOver, double zHopFPauseAdhesion, double? zHopFPauseAdhesionOver, double finishIroningDistance, double? finishIroningDistanceOver, double linearDensity, double? linearDensityOver, double costPerSpool, double? costPerSpoolOver, double fiberSpoolLength, double? fiberSpoolLengthOver, double primingLineHeight, double? primingLineHeightOver, double plasticDensity, double? plasticDensityOver, double plasticCostPerSpool, double? plasticCostPerSpoolOver, double plasticSpoolWeight, double? plasticSpoolWeightOver, string? description, string? descriptionOver) {
			// Id, Edition and IsBelmetoApproved accept assignment here only because constructors
			// may write getter-only and init-only properties.
			Id = id;
			Edition = edition;
			IsBelmetoApproved = isBelmetoApproved;
			// Version is taken as given, unlike Create, which takes it from the limits.
			Version = version;
			Name = name;
			NameOver = nameOver;
			FiberName = fiberName;
			FiberNameOver = fiberNameOver;
			FiberType = fiberType;
			FiberTypeOver = fiberTypeOver;
			FiberManufacturer = fiberManufacturer;
			FiberManufacturerOver = fiberManufacturerOver;
			PlasticName = plasticName;
			PlasticNameOver = plasticNameOver;
			PlasticType = plasticType;
			PlasticTypeOver = plasticTypeOver;
			PlasticManufacturer = plasticManufacturer;
			PlasticManufacturerOver = plasticManufacturerOver;
			Color = color;
			ColorOver = colorOver;
			FiberDiameter = fiberDiameter;
			FiberDiameterOver = fiberDiameterOver;
			PlasticDiameter = plasticDiameter;
			PlasticDiameterOver = plasticDiameterOver;
			ExtrusionMultiplierP = extrusionMultiplierP;
			ExtrusionMultiplierPOver = extrusionMultiplierPOver;
			TemperaturePrint = temperaturePrint;
			TemperaturePrintOver = temperaturePrintOver;
			EnablePreheat = enablePreheat;
			EnablePreheatOver = enablePreheatOver;
			TemperaturePreheat = temperaturePreheat;
			TemperaturePreheatOver = temperaturePreheatOver;
			BedTemperature = bedTemperature;
			BedTemperatureOver = bedTemperatureOver;
			ChamberTemperature = chamberTemperature;
			ChamberTemperatureOver = chamberTemperatureOver;
			TemperatureWait = temperatureWait;
			TemperatureWaitOver = temperatureWaitOver;
			FirstLayersHeight = firstLayersHeight;
			FirstLayersHeightOver = firstLayersHeightOver;
			TemperatureOnFLs = temperatureOnFLs;
			TemperatureOnFLsOver = temperatureOnFLsOver;
			BedTemperatureOnFLs = bedTemperatureOnFLs;
			BedTemperatureOnFLsOver = bedTemperatureOnFLsOver;
			EnablePrintCooling = enablePrintCooling;
			EnablePrintCoolingOver = enablePrintCoolingOver;
			RegularFanSpeed = regularFanSpeed;
			RegularFanSpeedOver = regularFanSpeedOver;
			FirstLayersFanHeight = firstLayersFanHeight;
			FirstLayersFanHeightOver = firstLayersFanHeightOver;
			FirstLayersFanSpeed = firstLayersFanSpeed;
			FirstLayersFanSpeedOver = firstLayersFanSpeedOver;
			RetractionLengthOnTravel = retractionLengthOnTravel;
			RetractionLengthOnTravelOver = retractionLengthOnTravelOver;
			RetractionLengthOnToolChange = retractionLengthOnToolChange;
			RetractionLengthOnToolChangeOver = retractionLengthOnToolChangeOver;
			ExtrusionSpeedP = extrusionSpeedP;
			ExtrusionSpeedPOver = extrusionSpeedPOver;
			ExtraLengthP = extraLengthP;
			ExtraLengthPOver = extraLengthPOver;
			ExtraLengthPOnToolChange = extraLengthPOnToolChange;
			ExtraLengthPOnToolChangeOver = extraLengthPOnToolChangeOver;
			RetractionSpeed = retractionSpeed;
			RetractionSpeedOver = retractionSpeedOver;
			ExtrusionSpeedF = extrusionSpeedF;
			ExtrusionSpeedFOver = extrusionSpeedFOver;
			ZHopF = zHopF;
			ZHopFOver = zHopFOver;
			ZHopFPauseAdhesion = zHopFPauseAdhesion;
			ZHopFPauseAdhesionOver = zHopFPauseAdhesionOver;
			FinishIroningDistance = finishIroningDistance;
			FinishIroningDistanceOver = finishIroningDistanceOver;
			LinearDensity = linearDensity;
			LinearDensityOver = linearDensityOver;
			CostPerSpool = costPerSpool;
			CostPerSpoolOver = costPerSpoolOver;
			FiberSpoolLength = fiberSpoolLength;
			FiberSpoolLengthOver = fiberSpoolLengthOver;
			PrimingLineHeight = primingLineHeight;
			PrimingLineHeightOver = primingLineHeightOver;
			PlasticDensity = plasticDensity;
			PlasticDensityOver = plasticDensityOver;
			PlasticCostPerSpool = plasticCostPerSpool;
			PlasticCostPerSpoolOver = plasticCostPerSpoolOver;
			PlasticSpoolWeight = plasticSpoolWeight;
			PlasticSpoolWeightOver = plasticSpoolWeightOver;
			Description = description;
			DescriptionOver = descriptionOver;
		}
		/// <summary>
		/// Commits pending edits. Suppose TemperaturePrint is 200, TemperaturePrintOver is 215 and
		/// BedTemperatureOver is null. Afterwards TemperaturePrint is 215, BedTemperature keeps its
		/// old value and both Over values are null. Each pair is handled independently, so the
		/// order of the checks does not affect the result.
		/// </summary>
		public virtual void FixChanges() {
			// Reference-type pairs are tested against null, because a string has no HasValue.
			if (NameOver != null) {
				Name = NameOver;
			}
			if (FiberNameOver != null) {
				FiberName = FiberNameOver;
			}
			if (FiberTypeOver != null) {
				FiberType = FiberTypeOver;
			}
			if (FiberManufacturerOver != null) {
				FiberManufacturer = FiberManufacturerOver;
			}
			if (PlasticNameOver != null) {
				PlasticName = PlasticNameOver;
			}
			if (PlasticTypeOver != null) {
				PlasticType = PlasticTypeOver;
			}
			if (PlasticManufacturerOver != null) {
				PlasticManufacturer = PlasticManufacturerOver;
			}
			if (ColorOver != null) {
				Color = ColorOver;
			}
			// From here on the pairs are value types, so the tests use HasValue and copy .Value.
			if (FiberDiameterOver.HasValue) {
				FiberDiameter = FiberDiameterOver.Value;
			}
			if (PlasticDiameterOver.HasValue) {
				PlasticDiameter = PlasticDiameterOver.Value;
			}
			if (ExtrusionMultiplierPOver.HasValue) {
				ExtrusionMultiplierP = ExtrusionMultiplierPOver.Value;
			}
			if (TemperaturePrintOver.HasValue) {
				TemperaturePrint = TemperaturePrintOver.Value;
			}
			// A stored false passes HasValue and is copied, so a pending "off" is committed just
			// like a pending "on".
			if (EnablePreheatOver.HasValue) {
				EnablePreheat = EnablePreheatOver.Value;
			}
			if (TemperaturePreheatOver.HasValue) {
				TemperaturePreheat = TemperaturePreheatOver.Value;
			}
			if (BedTemperatureOver.HasValue) {
				BedTemperature = BedTemperatureOver.Value;
			}
			if (ChamberTemperatureOver.HasValue) {
				ChamberTemperature = ChamberTemperatureOver.Value;
			}
			if (TemperatureWaitOver.HasValue) {
				TemperatureWait = TemperatureWaitOver.Value;
			}
			if (FirstLayersHeightOver.HasValue) {
				FirstLayersHeight = FirstLayersHeightOver.Value;
			}
			if (TemperatureOnFLsOver.HasValue) {
				TemperatureOnFLs = TemperatureOnFLsOver.Value;
			}
			if (BedTemperatureOnFLsOver.HasValue) {
				BedTemperatureOnFLs = BedTemperatureOnFLsOver.Value;
			}
			if (EnablePrintCoolingOver.HasValue) {
				EnablePrintCooling = EnablePrintCoolingOver.Value;
			}
			if (RegularFanSpeedOver.HasValue) {
				RegularFanSpeed = RegularFanSpeedOver.Value;
			}
			if (FirstLayersFanHeightOver.HasValue) {
				FirstLayersFanHeight = FirstLayersFanHeightOver.Value;
			}
			if (FirstLayersFanSpeedOver.HasValue) {
				FirstLayersFanSpeed = FirstLayersFanSpeedOver.Value;
			}
			if (RetractionLengthOnTravelOver.HasValue) {
				RetractionLengthOnTravel = RetractionLengthOnTravelOver.Value;
			}
			if (RetractionLengthOnToolChangeOver.HasValue) {
				RetractionLengthOnToolChange = RetractionLengthOnToolChangeOver.Value;
			}
			if (ExtrusionSpeedPOver.HasValue) {
				ExtrusionSpeedP = ExtrusionSpeedPOver.Value;
			}
			if (ExtraLengthPOver.HasValue) {
				ExtraLengthP = ExtraLengthPOver.Value;
			}
			if (ExtraLengthPOnToolChangeOver.HasValue) {
				ExtraLengthPOnToolChange = ExtraLengthPOnToolChangeOver.Value;
			}
			if (RetractionSpeedOver.HasValue) {
				RetractionSpeed = RetractionSpeedOver.Value;
			}
			if (ExtrusionSpeedFOver.HasValue) {
				ExtrusionSpeedF = ExtrusionSpeedFOver.Value;
			}
			if (ZHopFOver.HasValue) {
				ZHopF = ZHopFOver.Value;
			}
			if (ZHopFPauseAdhesionOver.HasValue) {
				ZHopFPauseAdhesion = ZHopFPauseAdhesionOver.Value;
			}
			if (FinishIroningDistanceOver.HasValue) {
				FinishIroningDistance = FinishIroningDistanceOver.Value;
			}
			if (LinearDensityOver.HasValue) {
				LinearDensity = LinearDensityOver.Value;
			}
			if (CostPerSpoolOver.HasValue) {
				CostPerSpool = CostPerSpoolOver.Value;
			}
			if (FiberSpoolLengthOver.HasValue) {
				FiberSpoolLength = FiberSpoolLengthOver.Value;
			}
			if (PrimingLineHeightOver.HasValue) {
				PrimingLineHeight = PrimingLineHeightOver.Value;
			}
			if (PlasticDensityOver.HasValue) {
				PlasticDensity = PlasticDensityOver.Value;
			}
			if (PlasticCostPerSpoolOver.HasValue) {
				PlasticCostPerSpool = PlasticCostPerSpoolOver.Value;
			}
			if (PlasticSpoolWeightOver.HasValue) {
				PlasticSpoolWeight = PlasticSpoolWeightOver.Value;
			}
			// Description is a string again, so the test returns to a null check.
			if (DescriptionOver != null) {
				Description = DescriptionOver;
			}
			// Clearing has to come after all the copies. Calling ResetChanges first would null
			// every Over value and nothing would be committed. Since ResetChanges is virtual, an
			// override of it also runs at this point.
			ResetChanges();
		}
		/// <summary>
		/// Drops every pending edit and leaves each base value as it was. Calling it twice has the
		/// same effect as calling it once, and it does not touch Id, Edition, IsBelmetoApproved or
		/// Version.
		/// </summary>
		public virtual void ResetChanges() {
			NameOver = null;
			FiberNameOver = null;
			FiberTypeOver = null;
			FiberManufacturerOver = null;
			PlasticNameOver = null;
			PlasticTypeOver = null;
			PlasticManufacturerOver = null;
			ColorOver = null;
			FiberDiameterOver = null;
			PlasticDiameterOver = null;
			ExtrusionMultiplierPOver = null;
			TemperaturePrintOver = null;
			EnablePreheatOver = null;
			TemperaturePreheatOver = null;
			BedTemperatureOver = null;
			ChamberTemperatureOver = null;
			TemperatureWaitOver = null;
			FirstLayersHeightOver = null;
			TemperatureOnFLsOver = null;
			BedTemperatureOnFLsOver = null;
			EnablePrintCoolingOver = null;
			RegularFanSpeedOver = null;
			FirstLayersFanHeightOver = null;
			FirstLayersFanSpeedOver = null;
			RetractionLengthOnTravelOver = null;
			RetractionLengthOnToolChangeOver = null;
			ExtrusionSpeedPOver = null;
			ExtraLengthPOver = null;
			ExtraLengthPOnToolChangeOver = null;
			RetractionSpeedOver = null;
			ExtrusionSpeedFOver = null;
			ZHopFOver = null;
			ZHopFPauseAdhesionOver = null;
			FinishIroningDistanceOver = null;
			LinearDensityOver = null;
			CostPerSpoolOver = null;
			FiberSpoolLengthOver = null;
			PrimingLineHeightOver = null;
			PlasticDensityOver = null;
			PlasticCostPerSpoolOver = null;
			PlasticSpoolWeightOver = null;
			DescriptionOver = null;
		}
		/// <summary>
		/// The attribute excludes this factory from code-coverage measurement. The result has a new
		/// random Id and a committed base value for each pair, and every Over value stays null, so
		/// FixChanges or ResetChanges on a fresh instance changes nothing.
		/// </summary>
		[ExcludeFromCodeCoverage]public static Composite Create() {
			// A new CompositeLimits is built on each call, and only the DefaultValue of each of
			// its entries is read here.
			CompositeLimits limits = new CompositeLimits();
			// The private id constructor is needed because Id has only a getter and cannot be set
			// in the initializer. Edition and IsBelmetoApproved can be set here only because
			// their private init accessors allow it inside the class.
			return new Composite(Guid.NewGuid()) {
				IsBelmetoApproved = false,
				Version     = limits.Version.DefaultValue,
				Edition     = limits.Edition.DefaultValue,
				Name        = limits.Name.DefaultValue,
				FiberName   = limits.FiberName.DefaultValue,
				FiberType   = limits.FiberType.DefaultValue,
				FiberManufacturer = limits.FiberManufacturer.DefaultValue,
				PlasticName = limits.PlasticName.DefaultValue,
				PlasticType = limits.PlasticType.DefaultValue,
				PlasticManufacturer = limits.PlasticManufacturer.DefaultValue,
				Color = limits.Color.DefaultValue,
				FiberDiameter = limits.FiberDiameter.DefaultValue,
				PlasticDiameter = limits.PlasticDiameter.DefaultValue,
				ExtrusionMultiplierP = limits.ExtrusionMultiplierP.DefaultValue,
				TemperaturePrint = limits.TemperaturePrint.DefaultValue,
				EnablePreheat = limits.EnablePreheat.DefaultValue,
				TemperaturePreheat = limits.TemperaturePreheat.DefaultValue,
				BedTemperature = limits.BedTemperature.DefaultValue,
				ChamberTemperature = limits.ChamberTemperature.DefaultValue,
				TemperatureWait = limits.TemperatureWait.DefaultValue,
				FirstLayersHeight = limits.FirstLayersHeight.DefaultValue,
				TemperatureOnFLs = limits.TemperatureOnFLs.DefaultValue,
				BedTemperatureOnFLs = limits.BedTemperatureOnFLs.DefaultValue,
				EnablePrintCooling = limits.EnablePrintCooling.DefaultValue,
				RegularFanSpeed = limits.RegularFanSpeed.DefaultValue,
				FirstLayersFanHeight = limits.FirstLayersFanHeight.DefaultValue,
				FirstLayersFanSpeed = limits.FirstLayersFanSpeed.DefaultValue,
				RetractionLengthOnTravel = limits.RetractionLengthOnTravel.DefaultValue,
				RetractionLengthOnToolChange = limits.RetractionLengthOnToolChange.DefaultValue,
				ExtrusionSpeedP = limits.ExtrusionSpeedP.DefaultValue,
				ExtraLengthP = limits.ExtraLengthP.DefaultValue,
				ExtraLengthPOnToolChange = limits.ExtraLengthPOnToolChange.DefaultValue,
				RetractionSpeed = limits.RetractionSpeed.DefaultValue,
				ExtrusionSpeedF = limits.ExtrusionSpeedF.DefaultValue,
				ZHopF = limits.ZHopF.DefaultValue,
				ZHopFPauseAdhesion = limits.ZHopFPauseAdhesion.DefaultValue,
				FinishIroningDistance = limits.FinishIroningDistance.DefaultValue,
				LinearDensity = limits.LinearDensity.DefaultValue,
				CostPerSpool = limits.CostPerSpool.DefaultValue,
				FiberSpoolLength = limits.FiberSpoolLength.DefaultValue,
				PrimingLineHeight = limits.PrimingLineHeight.DefaultValue,
				PlasticDensity = limits.PlasticDensity.DefaultValue,
				PlasticCostPerSpool = limits.PlasticCostPerSpool.DefaultValue,
				PlasticSpoolWeight = limits.PlasticSpoolWeight.DefaultValue,
				Description = limits.Description.DefaultValue
			};
		}
		/// <summary>
		/// Each entry is a base property name; appending "Over" gives its partner, for example
		/// "ZHopF" becomes "ZHopFOver". The entries follow the declaration order of the pairs.
		/// Version and the other unpaired properties are absent. The readonly modifier fixes only
		/// the field, so the List's contents can still be changed through it.
		/// </summary>
		public static readonly List<string> OverPropertyNames = new List<string>() {
			"Name",
			"FiberName",
			"FiberType",
			"FiberManufacturer",
			"PlasticName",
			"PlasticType",
			"PlasticManufacturer",
			"Color",
			"FiberDiameter",
			 "PlasticDiameter",
			 "ExtrusionMultiplierP",
			 "TemperaturePrint",
			 "EnablePreheat",
			 "TemperaturePreheat",
			 "BedTemperature",
			 "ChamberTemperature",
			 "TemperatureWait",
			 "FirstLayersHeight",
			 "TemperatureOnFLs",
			 "BedTemperatureOnFLs",
			 "EnablePrintCooling",
			 "RegularFanSpeed",
			 "FirstLayersFanHeight",
			 "FirstLayersFanSpeed",
			 "RetractionLengthOnTravel",
			 "RetractionLengthOnToolChange",
			 "ExtrusionSpeedP",
			 "ExtraLengthP",
			 "ExtraLengthPOnToolChange",
			 "RetractionSpeed",
			 "ExtrusionSpeedF",
			 "ZHopF",
			 "ZHopFPauseAdhesion",
			 "FinishIroningDistance",
			 "LinearDensity",
			 "CostPerSpool",
			 "FiberSpoolLength",
			 "PrimingLineHeight",
			 "PlasticDensity",
			 "PlasticCostPerSpool",
			 "PlasticSpoolWeight",
			 "Description",
		};
	}
}

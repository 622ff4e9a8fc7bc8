/*
 * Holds the default settings of one filament profile as a flat set of properties, each wrapping a
 * value together with the mask of editions that may see it. Text and switch settings use
 * ValueInfo, which takes a mask and a default. Numeric settings use ValueInfoLimit, which takes
 * the mask, the default and two more numbers, and in every property here the default lies between
 * or on those two numbers. Each property states its mask twice, in the Value attribute and as the
 * first constructor argument, and the two are identical throughout, so changing which editions see
 * a setting means editing both places.
 */
using System;
using System.ComponentModel;
using Aura.Models.Attributes;
using Aura.Models.Enums;
using Edition = LM.Enums.Edition;

namespace Aura.Models.Limits
{
	/// <summary>
	/// Initializers spell out LM.Enums.Edition in full because, inside this class, the bare name
	/// Edition in an expression resolves to the Edition property, which has no OPEN member. The
	/// alias at the top only serves type positions such as ValueInfo&lt;Edition&gt;.
	/// </summary>
	public class PlasticLimits
	{
		// name & type

		[Value(LM.Enums.Edition.OPEN)]
		public ValueInfo<Edition> Edition { get; set; } = new ValueInfo<Edition>(LM.Enums.Edition.OPEN, LM.Enums.Edition.OPEN);

		/// <summary>
		/// Name and PlasticType both start as "PLA", and together with Description and Version they
		/// are the only settings visible to all three editions.
		/// </summary>
		[Value(LM.Enums.Edition.NEAT|LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		[Description("@Plastic.Name@")]
		public ValueInfo<string> Name { get; set; } = new ValueInfo<string>(LM.Enums.Edition.NEAT|LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, "PLA");

		[Description("@Plastic.PlasticType@")]
		[Value(LM.Enums.Edition.NEAT|LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		public ValueInfo<string> PlasticType { get; set; } = new ValueInfo<string>(LM.Enums.Edition.NEAT|LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, "PLA");

		/// <summary>
		/// Manufacturer starts as an empty string, and Color is kept as the string "#000000" rather
		/// than as a numeric type.
		/// </summary>
		[Value(LM.Enums.Edition.OPEN)]
		public ValueInfo<string> Manufacturer { get; set; } = new ValueInfo<string>(LM.Enums.Edition.OPEN, "");

		[Value(LM.Enums.Edition.OPEN)]
		public ValueInfo<string> Color { get; set; } = new ValueInfo<string>(LM.Enums.Edition.OPEN, "#000000");

		// basic

		[Value(LM.Enums.Edition.OPEN)]
		[Description("@Plastic.FilamentDiameter@")]
		public ValueInfoLimit<double> FilamentDiameter { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1.75, 0.1, 10);

		/// <summary>
		/// From here through ZHopP every setting is visible to EXT and OPEN but hidden from NEAT,
		/// whereas FilamentDiameter just above is OPEN only.
		/// </summary>
		[Value(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		[Description("@Plastic.ExtrusionMultiplier@")]
		public ValueInfoLimit<double> ExtrusionMultiplierP { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, 1.0, 0.1, 10);

		/// <summary>
		/// Temperatures are ints capped at 500. TemperaturePrint and TemperatureOnFLs have a floor
		/// of 50, wait, preheat and bed temperatures have a floor of 20, and ChamberTemperature
		/// goes down to 0.
		/// </summary>
		[Value(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		[Description("@Plastic.TemperaturePrint@")]
		public ValueInfoLimit<int> TemperaturePrint { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, 200, 50, 500);

		/// <summary>
		/// TemperatureOnFLs defaults 10 above TemperaturePrint (210 against 200), while
		/// BedTemperatureOnFLs further down defaults to the same 40 as BedTemperature.
		/// </summary>
		[Value(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		[Description("@Plastic.TemperatureOnFLs@")]
		public ValueInfoLimit<int> TemperatureOnFLs { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, 210, 50, 500);

		[Value(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		[Description("@Plastic.TemperatureWait@")]
		public ValueInfoLimit<int> TemperatureWait { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, 150, 20, 500);

		/// <summary>
		/// EnablePreheat defaults to false, yet TemperaturePreheat still carries its own default of
		/// 180; nothing in this class ties the switch to that temperature.
		/// </summary>
		[Value(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		public ValueInfo<bool> EnablePreheat { get; set; } = new ValueInfo<bool>(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, false);

		[Value(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		public ValueInfoLimit<int> TemperaturePreheat { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, 180, 20, 500);

		[Value(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		public ValueInfoLimit<int> BedTemperature { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, 40, 20, 500);

		[Value(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		public ValueInfoLimit<int> ChamberTemperature { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, 25, 0, 500);

		[Value(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		[Description("@Plastic.BedTemperatureOnFLs@")]
		public ValueInfoLimit<int> BedTemperatureOnFLs { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, 40, 20, 500);

		/// <summary>
		/// FirstLayersHeight is a double from 0 to 10000 and defaults to 0.5, the same default that
		/// FirstLayersFanHeight has in the cooling group.
		/// </summary>
		[Value(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		[Description("@Plastic.FirstLayersHeight@")]
		public ValueInfoLimit<double> FirstLayersHeight { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, 0.5, 0, 10000);

		[Value(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		[Description("@Plastic.RetractionSpeed@")]
		public ValueInfoLimit<int> RetractionSpeed { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, 10, 1, 1000);

		/// <summary>
		/// Retraction, travel and coasting lengths are doubles bounded 0 to 1000. The tool-change
		/// retraction default of 15 is more than three times the travel default of 4.5.
		/// </summary>
		[Value(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		[Description("@Plastic.RetractionLengthOnTravel@")]
		public ValueInfoLimit<double> RetractionLengthOnTravel { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, 4.5, 0, 1000);

		[Value(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		[Description("@Plastic.RetractionLengthOnToolChange@")]
		public ValueInfoLimit<double> RetractionLengthOnToolChange { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, 15, 0, 1000);

		[Value(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		[Description("@Plastic.RetractMinimumTravelNoCrossing@")]
		public ValueInfoLimit<double> RetractMinimumTravelNoCrossing { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, 20, 0, 1000);

		[Value(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		[Description("@Plastic.RetractMinimumTravelOnCrossing@")]
		public ValueInfoLimit<double> RetractMinimumTravelOnCrossing { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, 3, 0, 1000);

		[Value(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		[Description("@Plastic.CoastAtEndLength@")]
		public ValueInfoLimit<double> CoastAtEndLength { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, 0.2, 0, 1000);

		/// <summary>
		/// WipeNozzleLength is the one length in this group capped at 20 instead of 1000.
		/// </summary>
		[Value(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		[Description("@Plastic.WipeNozzleLength@")]
		public ValueInfoLimit<double> WipeNozzleLength { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, 4, 0, 20);

		[Value(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		[Description("@Plastic.ExtrusionSpeed@")]
		public ValueInfoLimit<int> ExtrusionSpeedP { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, 6, 1, 1000);

		/// <summary>
		/// ExtraLengthP and ExtraLengthPOnToolChange are the only settings whose range reaches
		/// below zero, running from -1000 to 1000 around a default of 0.0.
		/// </summary>
		[Value(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		[Description("@Plastic.ExtraLength@")]
		public ValueInfoLimit<double> ExtraLengthP { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, 0.0, -1000, 1000);

		[Value(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		[Description("@Plastic.ExtraLengthOnToolChange@")]
		public ValueInfoLimit<double> ExtraLengthPOnToolChange { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, 0.0, -1000, 1000);

		[Value(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		[Description("@Plastic.ZHopP@")]
		public ValueInfoLimit<double> ZHopP { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, 0.5, 0, 100);


		// cooling

		[Value(LM.Enums.Edition.OPEN)]
		[Description("@Plastic.EnablePrintCooling@")]
		public ValueInfo<bool> EnablePrintCooling { get; set; } = new ValueInfo<bool>(LM.Enums.Edition.OPEN, true);

		/// <summary>
		/// The cooling group is OPEN only. The upper bound 1000.0*1000 here is the double
		/// 1,000,000.
		/// </summary>
		[Value(LM.Enums.Edition.OPEN)]
		[Description("@Plastic.FirstLayersFanHeight@")]
		public ValueInfoLimit<double> FirstLayersFanHeight { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0.5, 0, 1000.0*1000);

		/// <summary>
		/// Fan speeds are ints bounded 0 to 100, with defaults rising 25, 50, 100 from first layers
		/// to regular to maximum. MaximumFanSpeed's default therefore sits exactly on its upper
		/// bound.
		/// </summary>
		[Value(LM.Enums.Edition.OPEN)]
		[Description("@Plastic.FirstLayersFanSpeed@")]
		public ValueInfoLimit<int> FirstLayersFanSpeed { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 25, 0, 100);

		[Value(LM.Enums.Edition.OPEN)]
		[Description("@Plastic.RegularFanSpeed@")]
		public ValueInfoLimit<int> RegularFanSpeed { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 50, 0, 100);

		[Value(LM.Enums.Edition.OPEN)]
		[Description("@Plastic.MaximumFanSpeed@")]
		public ValueInfoLimit<int> MaximumFanSpeed { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 100, 0, 100);

		/// <summary>
		/// 1000*1000 is evaluated in int arithmetic and gives 1,000,000, which fits in an int
		/// without overflow.
		/// </summary>
		[Value(LM.Enums.Edition.OPEN)]
		[Description("@Plastic.LayerTimeForMaxCooling@")]
		public ValueInfoLimit<int> LayerTimeForMaxCooling { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 50, 0, 1000*1000);


		// additional info

		[Value(LM.Enums.Edition.OPEN)]
		public ValueInfoLimit<double> Density { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1.23, 0.1, 10);

		/// <summary>
		/// CostPerSpool runs from 0 up to 1000.0*10000, which is 10,000,000. SpoolWeight defaults
		/// to 1000.0 with a range of 1 to 20,000, so it cannot be zero.
		/// </summary>
		[Value(LM.Enums.Edition.OPEN)]
		public ValueInfoLimit<double> CostPerSpool { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 20.0, 0, 1000.0*10000);

		[Value(LM.Enums.Edition.OPEN)]
		public ValueInfoLimit<double> SpoolWeight { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1000.0, 1, 1000.0*20);

		/// <summary>
		/// Description starts as an empty string and, like Version below, is visible to all three
		/// editions.
		/// </summary>
		[Value(LM.Enums.Edition.NEAT|LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		public ValueInfo<string> Description { get; set; } = new ValueInfo<string>(LM.Enums.Edition.NEAT|LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, "");

		[Value(LM.Enums.Edition.NEAT|LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN)]
		public ValueInfoLimit<int> Version { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.NEAT|LM.Enums.Edition.EXT|LM.Enums.Edition.OPEN, 1, 0, 214748364);
	}
}

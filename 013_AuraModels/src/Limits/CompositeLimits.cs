/*
 * Holds the edition tag and default value for each material setting, with one wrapper per property
 * created fresh for every new instance. Text, flag and edition entries use ValueInfo, which takes
 * an edition set and a default. Numeric entries use ValueInfoLimit, which adds two bounds after
 * the default, the lower one first, and every default shown lies between its bounds. Each property
 * has a public setter, so a caller can replace a whole wrapper rather than only its value.
 */
using Aura.Models.Enums;
using Edition = LM.Enums.Edition;

namespace Aura.Models.Limits
{
    public class CompositeLimits
    {

        /// <summary>
        /// Both the edition set and the default are OPEN, so the entry that records an edition is
        /// tagged like most of the others.
        /// </summary>
        public ValueInfo<Edition> Edition { get; set; } = new ValueInfo<Edition>(LM.Enums.Edition.OPEN, LM.Enums.Edition.OPEN);
        /// <summary>
        /// Name, Description and Version are the only entries tagged with NEAT, EXT and OPEN
        /// combined; every other entry carries OPEN alone.
        /// </summary>
        public ValueInfo<string> Name { get; set; } = new ValueInfo<string>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, "Default");
        public ValueInfo<string> FiberName { get; set; } = new ValueInfo<string>(LM.Enums.Edition.OPEN, "Unknown");
        public ValueInfo<string> FiberType { get; set; } = new ValueInfo<string>(LM.Enums.Edition.OPEN, "N/A");
        public ValueInfo<string> FiberManufacturer { get; set; } = new ValueInfo<string>(LM.Enums.Edition.OPEN, "Unknown");
        public ValueInfo<string> PlasticName { get; set; } = new ValueInfo<string>(LM.Enums.Edition.OPEN, "Unknown");
        public ValueInfo<string> PlasticType { get; set; } = new ValueInfo<string>(LM.Enums.Edition.OPEN, "PLA");
        public ValueInfo<string> PlasticManufacturer { get; set; } = new ValueInfo<string>(LM.Enums.Edition.OPEN, "");
        /// <summary>
        /// The default is a '#' followed by eight hex digits.
        /// </summary>
        public ValueInfo<string> Color { get; set; } = new ValueInfo<string>(LM.Enums.Edition.OPEN, "#FFFFFFFF");

        public ValueInfo<string> Description { get; set; } = new ValueInfo<string>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, "");


        /// <summary>
        /// Defaults to 0.35 with bounds 0.1 and 2, a much narrower range than PlasticDiameter's 0.1
        /// to 10 below.
        /// </summary>
        public ValueInfoLimit<double> FiberDiameter { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0.35, 0.1, 2);

        public ValueInfoLimit<double> PlasticDiameter { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1.75, 0.1, 10);

        public ValueInfoLimit<double> ExtrusionMultiplierP { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1, 0.1, 10);

        public ValueInfoLimit<int> TemperaturePrint { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 200, 50, 500);

        public ValueInfo<bool> EnablePreheat { get; set; } = new ValueInfo<bool>(LM.Enums.Edition.OPEN, false);

        /// <summary>
        /// Keeps its default of 180 even though EnablePreheat defaults to false; nothing in this
        /// class links the two entries.
        /// </summary>
        public ValueInfoLimit<int> TemperaturePreheat { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 180 , 20, 500);

        public ValueInfoLimit<int> BedTemperature { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 40, 20, 500);

        public ValueInfoLimit<int> ChamberTemperature { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 25, 0, 500);

        public ValueInfoLimit<int> TemperatureWait { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 150 , 20, 500);

        public ValueInfoLimit<double> FirstLayersHeight { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0.5 , 0, 10000);

        /// <summary>
        /// Defaults to 210, ten above TemperaturePrint's 200, and uses the same bounds of 50 to
        /// 500.
        /// </summary>
        public ValueInfoLimit<int> TemperatureOnFLs { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 210, 50, 500);

        public ValueInfoLimit<int> BedTemperatureOnFLs { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 40, 20, 500);

        public ValueInfo<bool> EnablePrintCooling { get; set; } = new ValueInfo<bool>(LM.Enums.Edition.OPEN, false);

        /// <summary>
        /// Both fan speeds use int bounds of 0 and 100, so this default of 50 sits at the midpoint
        /// and FirstLayersFanSpeed's 25 sits at a quarter.
        /// </summary>
        public ValueInfoLimit<int> RegularFanSpeed { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 50, 0, 100);

        /// <summary>
        /// Shares the 0.5 default of FirstLayersHeight, but its upper bound is 1000000 rather than
        /// 10000.
        /// </summary>
        public ValueInfoLimit<double> FirstLayersFanHeight { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0.5 , 0, 1000000);

        public ValueInfoLimit<int> FirstLayersFanSpeed { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 25, 0, 100);

        public ValueInfoLimit<double> RetractionLengthOnTravel { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 4.5 , 0, 1000);

        public ValueInfoLimit<double> RetractionLengthOnToolChange { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 15 , 0, 1000);

        public ValueInfoLimit<int> ExtrusionSpeedP { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 6, 1, 1000);

        /// <summary>
        /// The two extra-length entries are the only ones with a negative lower bound, -1000, so
        /// their default of 0 is the centre of the range.
        /// </summary>
        public ValueInfoLimit<double> ExtraLengthP { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0 , -1000, 1000);

        public ValueInfoLimit<double> ExtraLengthPOnToolChange { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0 , -1000, 1000);

        public ValueInfoLimit<int> RetractionSpeed { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 10, 1, 1000);

        public ValueInfoLimit<int> ExtrusionSpeedF { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 10, 1, 1000);

        public ValueInfoLimit<double> ZHopF { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0.5, 0, 100);

        public ValueInfoLimit<double> ZHopFPauseAdhesion { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1, 0, 1000);

        public ValueInfoLimit<double> FinishIroningDistance { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 2 , 0, 1000);

        public ValueInfoLimit<double> LinearDensity { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 150, 1, 1000);

        public ValueInfoLimit<double> CostPerSpool { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 140 , 0, 10000000);

        /// <summary>
        /// The lower bound is 0.1 rather than the 0 used by CostPerSpool above, so a length of zero
        /// falls outside the range.
        /// </summary>
        public ValueInfoLimit<double> FiberSpoolLength { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1000, 0.1, 10000000);


        public ValueInfoLimit<double> PrimingLineHeight { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0.175 , 0.05, 100);

        public ValueInfoLimit<double> PlasticDensity { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1.230 , 0.1, 10);

        public ValueInfoLimit<double> PlasticCostPerSpool { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 20 , 0, 10000000);

        public ValueInfoLimit<double> PlasticSpoolWeight { get; set; } = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1000 , 1, 20000);

        /// <summary>
        /// Version is an int with default 1 and lower bound 0.
        /// </summary>
        public ValueInfoLimit<int> Version { get; set; } = new ValueInfoLimit<int>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 1, 0, 214748364);


    }
}

/*
 * Holds one material profile as a read-only value object, filled once from an IMaterialPMemento.
 * The constructor copies each setting, mostly from the memento's True-prefixed members, and no
 * setter is called anywhere else, so an instance never changes after it is built. A few millimetre
 * lengths are also given as whole micrometres, either computed on each read or stored at
 * construction. Equals and GetHashCode compare and hash instances by their settings rather than by
 * reference, so two profiles built from the same values count as the same.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Settings.Memento;

namespace Settings.Material
{
    /// <summary>
    /// Every private setter below is assigned only in the constructor, so the class behaves as
    /// immutable even though it does not use readonly for those properties.
    /// </summary>
    public sealed class MaterialP : IMaterialP
    {
        /// <summary>
        /// The preheat flag and temperature are kept in readonly fields and exposed through
        /// expression-bodied properties, which are read-only in the same way as the private-setter
        /// properties.
        /// </summary>
        private readonly bool _enablePreheat;
        private readonly int _temperaturePreheat;

        public string Name { get; private set; }

        [ExcludeFromCodeCoverage]
        public string PlasticType { get; private set; }

        public string Color { get; private set; }

        public double FilamentDiameter { get; private set; }

        /// <summary>
        /// Computed on every read by scaling millimetres by 1000 and casting to int, which
        /// truncates toward zero: 1.75 gives 1750, and 0.4005 gives 400, not 401.
        /// </summary>
        public int FilamentDiameterUM => (int)(this.FilamentDiameter * 1000);

        public double ExtrusionMultiplierP { get; private set; }

        public int TemperaturePrint { get; private set; }

        public int TemperatureOnFLs { get; private set; }

        public double FirstLayersHeightMM { get; private set; }

        /// <summary>
        /// Unlike the computed micrometre properties, this one is stored once in the constructor
        /// from FirstLayersHeightMM, so it can be compared directly in Equals.
        /// </summary>
        public int FirstLayersHeightUM { get; private set; }

        public bool EnablePreheat => _enablePreheat;

        public int TemperaturePreheat => _temperaturePreheat;

        public int TemperatureWait { get; private set; }

        public int BedHeatupTemperature { get; private set; }

        public int BedHeatupOnFLs { get; private set; }

        public int RetractionSpeed { get; private set; }

        public double RetractionLengthOnTravel { get; private set; }

        public double RetractionLengthOnChangingExtruder { get; private set; }

        public double RetractMinimumTravelOnCrossing { get; private set; }

        public double RetractMinimumTravelNoCrossing { get; private set; }

        public double CoastBeforeRetractLength { get; private set; }

        /// <summary>
        /// Uses the same millimetre-to-micrometre truncation as FilamentDiameterUM, e.g. 0.5 gives
        /// 500.
        /// </summary>
        public int CoastBeforeRetractLengthUM => (int)(this.CoastBeforeRetractLength * 1000);

        public double WipeNozzleLength { get; private set; }

        public int WipeNozzleLengthUM => (int)(this.WipeNozzleLength * 1000);

        public int ExtraSpeedP { get; private set; }

        public double ExtraLengthP { get; private set; }

        public double ExtraLengthPOnToolChange { get; private set; }

        public double ZHopP { get; private set; }

        public int ZHopPUM => (int)(this.ZHopP * 1000);

        public bool EnablePrintCooling { get; private set; }

        public double FirstLayersFanHeightMM { get; private set; }

        public int FirstLayersFanHeightUM { get; private set; }

        public int FirstLayersFanSpeed { get; private set; }

        public int MinimumFanSpeed { get; private set; }
        
        public int MaximumFanSpeed { get; private set; }

        public double MinLayerTimeForCooling { get; private set; }

        public double Density { get; private set; }

        public double CostPerSpool { get; private set; }

        public double SpoolWeight { get; private set; }

        public string Description { get; private set; }

        public int Version { get; private set; }

        /// <summary>
        /// Copies the memento's values one by one, and several memento names differ from the
        /// property they fill, e.g. CoastBeforeRetractLength from TrueCoastAtEndLength and
        /// MinimumFanSpeed from TrueRegularFanSpeed. Name, PlasticType and Description are read
        /// without the True prefix. A new setting has to be added here, in the typed Equals and in
        /// GetHashCode to take part in value equality.
        /// </summary>
        public MaterialP(IMaterialPMemento material)
        {
            Name = material.Name;
            PlasticType = material.PlasticType;

            Color = material.Color;
            FilamentDiameter = material.TrueFilamentDiameter;
            ExtrusionMultiplierP = material.TrueExtrusionMultiplierP;

            TemperaturePrint = material.TrueTemperaturePrint;
            TemperatureOnFLs = material.TrueTemperatureOnFLs;

            FirstLayersHeightMM = material.TrueFirstLayersHeightMM;
            // Must run after FirstLayersHeightMM is assigned, because it reads the property rather
            // than the memento; 0.25 mm becomes 250.
            FirstLayersHeightUM = (int)(this.FirstLayersHeightMM * 1000);

            _enablePreheat = material.TrueEnablePreheat;
            _temperaturePreheat = material.TrueTemperaturePreheat;
            TemperatureWait = material.TrueTemperatureWait;
            BedHeatupTemperature = material.TrueBedHeatupTemperature;
            BedHeatupOnFLs = material.TrueBedHeatupOnFLs;
            RetractionSpeed = material.TrueRetractionSpeed;
            RetractionLengthOnTravel = material.TrueRetractionLengthOnTravel;
            RetractionLengthOnChangingExtruder = material.TrueRetractionLengthOnChangingExtruder;
            RetractMinimumTravelOnCrossing = material.TrueRetractMinimumTravelOnCrossing;
            RetractMinimumTravelNoCrossing = material.TrueRetractMinimumTravelNoCrossing;
            CoastBeforeRetractLength = material.TrueCoastAtEndLength;
            WipeNozzleLength = material.TrueWipeNozzleLength;

            ExtraSpeedP = material.TrueExtraSpeedP;
            ExtraLengthP = material.TrueExtraLengthP;
            ExtraLengthPOnToolChange = material.TrueExtraLengthPOnToolChange;
            ZHopP = material.TrueZhopP;

            EnablePrintCooling = material.TrueEnablePrintCooling;
            FirstLayersFanHeightMM = material.TrueFirstLayersFanHeight;
            // Same ordering rule as the first-layer height: derived from the property just set,
            // e.g. 0.5 mm becomes 500.
            FirstLayersFanHeightUM = (int)(this.FirstLayersFanHeightMM * 1000);
            FirstLayersFanSpeed = material.TrueFirstLayersFanSpeed;
            // The memento's regular fan speed is what becomes MinimumFanSpeed.
            MinimumFanSpeed = material.TrueRegularFanSpeed;
            MaximumFanSpeed = material.TrueMaximumFanSpeed;
            MinLayerTimeForCooling = material.TrueMinLayerTimeForCooling;

            this.Density = material.TrueDensity;
            CostPerSpool = material.TrueCostPerSpool;
            SpoolWeight = material.TrueSpoolWeight;

            Description = material.Description;
            Version = material.TrueVersion;
        }

        /// <summary>
        /// Strings use the static string.Equals, so two null names or descriptions compare equal.
        /// Doubles use Double.Equals, which is exact with no tolerance, so values that differ only
        /// in the last bit count as different. Only FirstLayersHeightUM among the micrometre values
        /// is compared, since the others are derived from doubles already checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private bool Equals(MaterialP x) =>
               string.Equals(Name, x.Name)
            && string.Equals(PlasticType, x.PlasticType)
            && Color.Equals(x.Color)

            && FilamentDiameter.Equals(x.FilamentDiameter)
            && ExtrusionMultiplierP.Equals(x.ExtrusionMultiplierP)
            && TemperaturePrint == x.TemperaturePrint
            && TemperatureOnFLs == x.TemperatureOnFLs

            && FirstLayersHeightMM.Equals(x.FirstLayersHeightMM)
            && FirstLayersHeightUM == x.FirstLayersHeightUM

            && EnablePreheat == x.EnablePreheat
            && TemperaturePreheat == x.TemperaturePreheat
            && TemperatureWait == x.TemperatureWait
            && BedHeatupTemperature == x.BedHeatupTemperature
            && BedHeatupOnFLs == x.BedHeatupOnFLs
            && RetractionSpeed == x.RetractionSpeed
            && RetractionLengthOnTravel.Equals(x.RetractionLengthOnTravel)
            && RetractionLengthOnChangingExtruder.Equals(x.RetractionLengthOnChangingExtruder)
            && RetractMinimumTravelOnCrossing.Equals(x.RetractMinimumTravelOnCrossing)
            && RetractMinimumTravelNoCrossing.Equals(x.RetractMinimumTravelNoCrossing)
            && CoastBeforeRetractLength.Equals(x.CoastBeforeRetractLength)
            && WipeNozzleLength.Equals(x.WipeNozzleLength)

            && ExtraSpeedP == x.ExtraSpeedP
            && ExtraLengthP.Equals(x.ExtraLengthP)
            && ExtraLengthPOnToolChange.Equals(x.ExtraLengthPOnToolChange)
            && ZHopP.Equals(x.ZHopP)

            && Density.Equals(x.Density)
            && CostPerSpool.Equals(x.CostPerSpool)
            && SpoolWeight.Equals(x.SpoolWeight)

            && string.Equals(Description, x.Description)
            && Version == x.Version;

        /// <summary>
        /// Returns false for null, true at once for the same reference, and otherwise runs the
        /// field comparison only when obj is a MaterialP; because the class is sealed, that type
        /// test matches exactly this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj) 
            => obj != null && (ReferenceEquals(this, obj) || obj is MaterialP && Equals((MaterialP)obj));

        /// <summary>
        /// Kept in step with the typed Equals so that instances it treats as equal give the same
        /// hash, which dictionaries and hash sets rely on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override int GetHashCode()
        {
            // Folds the fields together by repeatedly multiplying the running value by 397 and
            // XOR-ing in the next field's hash; it hashes the same set of fields Equals compares,
            // in a slightly different order. Null strings contribute 0, int fields are mixed in as
            // their own value, and in C#'s default unchecked context the multiplications wrap on
            // overflow instead of throwing.
            return ((((((((((((((((((((((((((((
                    (Name != null ? Name.GetHashCode() : 0) * 397 ^
                    (PlasticType != null ? PlasticType.GetHashCode() : 0)) * 397 ^
                    Color.GetHashCode()) * 397 ^
                    FilamentDiameter.GetHashCode()) * 397 ^
                    ExtrusionMultiplierP.GetHashCode()) * 397 ^
                    TemperaturePrint) * 397 ^
                    TemperatureOnFLs) * 397 ^
                    EnablePreheat.GetHashCode()) * 397 ^
                    TemperaturePreheat) * 397 ^
                    FirstLayersHeightMM.GetHashCode()) * 397 ^
                    FirstLayersHeightUM) * 397 ^
                    TemperatureWait) * 397 ^
                    BedHeatupTemperature) * 397 ^
                    BedHeatupOnFLs) * 397 ^
                    RetractionSpeed) * 397 ^
                    RetractionLengthOnTravel.GetHashCode()) * 397 ^
                    RetractionLengthOnChangingExtruder.GetHashCode()) * 397 ^
                    RetractMinimumTravelOnCrossing.GetHashCode()) * 397 ^
                    RetractMinimumTravelNoCrossing.GetHashCode()) * 397 ^
                    CoastBeforeRetractLength.GetHashCode()) * 397 ^
                    WipeNozzleLength.GetHashCode()) * 397 ^
                    ExtraSpeedP) * 397 ^
                    ExtraLengthP.GetHashCode()) * 397 ^
                    ExtraLengthPOnToolChange.GetHashCode()) * 397 ^
                    ZHopP.GetHashCode()) * 397 ^
                    Density.GetHashCode()) * 397 ^
                    CostPerSpool.GetHashCode()) * 397 ^
                    SpoolWeight.GetHashCode()) * 397 ^
                    (Description != null ? Description.GetHashCode() : 0)) * 397 ^
                    Version;
        }
    }
}

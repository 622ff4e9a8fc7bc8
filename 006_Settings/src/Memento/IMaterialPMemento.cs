/*
 * Declares the plastic material settings held by a memento, shared with the other mementos through
 * ISettingsMemento. Apart from the GUID and the three text fields, every setting comes as a pair:
 * a nullable property that accepts null on set, and a get-only True property of the plain type for
 * code that needs a number or flag. SetDefault restores the defaults. Which values those are, and
 * how out-of-range input is handled, is left to the implementing class.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace Settings.Memento
{
    /// <summary>
    /// Plastic material memento. Nullable setters pair with True getters that always return a value.
    /// </summary>
    public interface IMaterialPMemento : ISettingsMemento
    {
        /// <summary>
        /// Identity of the material; it is nullable and has no True counterpart, so it can stay
        /// unset.
        /// </summary>
        Guid? GUID { get; set; }
        /// <summary>
        /// PlasticType, Color and Description have no True counterpart and, being strings, may be
        /// null, so readers must allow for that.
        /// </summary>
        string PlasticType { get; set; }
        string Color { get; set; }
        string Description { get; set; }
        double? FilamentDiameter { get; set; }
        double TrueFilamentDiameter { get; }
        double? ExtrusionMultiplierP { get; set; }
        double TrueExtrusionMultiplierP { get; }
        int? TemperaturePrint { get; set; }
        int TrueTemperaturePrint { get; }
        int? TemperatureOnFLs { get; set; }
        int TrueTemperatureOnFLs { get; }
        double? FirstLayersHeightMM { get; set; }
        double TrueFirstLayersHeightMM { get; }
        bool? EnablePreheat { get; set; }
        bool TrueEnablePreheat { get; }
        int? TemperaturePreheat { get; set; }
        int TrueTemperaturePreheat { get; }
        int? TemperatureWait { get; set; }
        int TrueTemperatureWait { get; }
        int? BedHeatupTemperature { get; set; }
        int TrueBedHeatupTemperature { get; }
        int? BedHeatupOnFLs { get; set; }
        int TrueBedHeatupOnFLs { get; }
        int? RetractionSpeed { get; set; }
        int TrueRetractionSpeed { get; }
        double? RetractionLengthOnTravel { get; set; }
        double TrueRetractionLengthOnTravel { get; }
        double? RetractionLengthOnChangingExtruder { get; set; }
        double TrueRetractionLengthOnChangingExtruder { get; }
        double? RetractMinimumTravelOnCrossing { get; set; }
        double TrueRetractMinimumTravelOnCrossing { get; }
        double? RetractMinimumTravelNoCrossing { get; set; }
        double TrueRetractMinimumTravelNoCrossing { get; }
        double? CoastAtEndLength { get; set; }
        double TrueCoastAtEndLength { get; }
        double? WipeNozzleLength { get; set; }
        double TrueWipeNozzleLength { get; }
        int? ExtraSpeedP { get; set; }
        int TrueExtraSpeedP { get; }
        double? ExtraLengthP { get; set; }
        double TrueExtraLengthP { get; }
        double? ExtraLengthPOnToolChange { get; set; }
        double TrueExtraLengthPOnToolChange { get; }
        double? ZhopP { get; set; }
        double TrueZhopP { get; }
        bool? EnablePrintCooling { get; set; }
        bool TrueEnablePrintCooling { get; }
        double? FirstLayersFanHeight { get; set; }
        double TrueFirstLayersFanHeight { get; }
        int? FirstLayersFanSpeed { get; set; }
        int TrueFirstLayersFanSpeed { get; }
        int? RegularFanSpeed { get; set; }
        int TrueRegularFanSpeed { get; }
        int? MaximumFanSpeed { get; set; }
        int TrueMaximumFanSpeed { get; }
        int? MinLayerTimeForCooling { get; set; }
        int TrueMinLayerTimeForCooling { get; }
        /// <summary>
        /// Density, CostPerSpool and SpoolWeight are plain doubles here; this interface fixes no
        /// unit or formula that joins them.
        /// </summary>
        double? Density { get; set; }
        double TrueDensity { get; }
        double? CostPerSpool { get; set; }
        double TrueCostPerSpool { get; }
        double? SpoolWeight { get; set; }
        double TrueSpoolWeight { get; }
        int? Version { get; set; }
        int TrueVersion { get; }
        /// <summary>
        /// Resets the values to defaults. Whether the GUID and the text fields are touched depends
        /// on the implementation; MaterialFMemento, for example, keeps its GUID.
        /// </summary>
        void SetDefault();
    }
}

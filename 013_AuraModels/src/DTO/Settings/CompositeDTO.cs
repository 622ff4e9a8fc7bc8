/*
 * Carries one named set of fiber and plastic printing settings as an immutable positional record,
 * tied to an Id, optional company, user and project ids, and an Edition taken from LM.Enums
 * through the alias. Nearly every setting comes with a companion of the same name ending in Over.
 * For numeric and bool settings that companion is nullable, so it can be left empty while the base
 * value is always present. Version and IsBelmetoApproved have no companion.
 */
using System;
using Aura.Models.Enums;
using Edition = LM.Enums.Edition;

namespace Aura.Models.DTO.Settings
{
    /// <summary>
    /// The empty body means every member comes from the primary constructor, which stores its
    /// arguments without any checks: init-only properties, value equality over all components,
    /// with-expressions, ToString and a Deconstruct that follows parameter order. Adding, removing
    /// or reordering a parameter therefore changes the constructor and Deconstruct signatures, so
    /// every positional construction or deconstruction must be updated to match. Two instances are
    /// equal only if every one of the components matches, including each Over companion.
    /// </summary>
    public record CompositeDTO(
        Guid Id,
        Guid? CompanyId,
        Guid? UserId,
        Guid? ProjectId,
        Edition Edition,
        // Naming
        string Name,
        string NameOver,
        // Fiber parameters
        string FiberName,
        string FiberNameOver,
        string FiberType,
        string FiberTypeOver,
        string FiberManufacturer,
        string FiberManufacturerOver,
        // Plastic parameters
        string PlasticName,
        string PlasticNameOver,
        string PlasticType,
        string PlasticTypeOver,
        string PlasticManufacturer,
        string PlasticManufacturerOver,
        string Color,
        string ColorOver,
        double FiberDiameter,
        double? FiberDiameterOver,
        double PlasticDiameter,
        double? PlasticDiameterOver,
        double ExtrusionMultiplierP,
        double? ExtrusionMultiplierPOver,
        int TemperaturePrint,
        int? TemperaturePrintOver,
        bool EnablePreheat,
        bool? EnablePreheatOver,
        int TemperaturePreheat,
        int? TemperaturePreheatOver,
        int BedTemperature,
        int? BedTemperatureOver,
        int ChamberTemperature,
        int? ChamberTemperatureOver,
        int TemperatureWait,
        int? TemperatureWaitOver,
        double FirstLayersHeight,
        double? FirstLayersHeightOver,
        // First layer options
        int TemperatureOnFLs,
        int? TemperatureOnFLsOver,
        int BedTemperatureOnFLs,
        int? BedTemperatureOnFLsOver,
        bool EnablePrintCooling,
        bool? EnablePrintCoolingOver,
        int RegularFanSpeed,
        int? RegularFanSpeedOver,
        double FirstLayersFanHeight,
        double? FirstLayersFanHeightOver,
        int FirstLayersFanSpeed,
        int? FirstLayersFanSpeedOver,
        // Move settings
        double RetractionLengthOnTravel,
        double? RetractionLengthOnTravelOver,
        double RetractionLengthOnToolChange,
        double? RetractionLengthOnToolChangeOver,
        int ExtrusionSpeedP,
        int? ExtrusionSpeedPOver,
        double ExtraLengthP,
        double? ExtraLengthPOver,
        double ExtraLengthPOnToolChange,
        double? ExtraLengthPOnToolChangeOver,
        int RetractionSpeed,
        int? RetractionSpeedOver,
        int ExtrusionSpeedF,
        int? ExtrusionSpeedFOver,
        double ZHopF,
        double? ZHopFOver,
        double ZHopFPauseAdhesion,
        double? ZHopFPauseAdhesionOver,
        double FinishIroningDistance,
        double? FinishIroningDistanceOver,
        double LinearDensity,
        double? LinearDensityOver,
        double CostPerSpool,
        double? CostPerSpoolOver,
        double FiberSpoolLength,
        double? FiberSpoolLengthOver,
        double PrimingLineHeight,
        double? PrimingLineHeightOver,
        double PlasticDensity,
        double? PlasticDensityOver,
        double PlasticCostPerSpool,
        double? PlasticCostPerSpoolOver,
        double PlasticSpoolWeight,
        double? PlasticSpoolWeightOver,
        // Other options
        string Description,
        string DescriptionOver,
        int Version,
        bool IsBelmetoApproved) 
    {

    }
    
}

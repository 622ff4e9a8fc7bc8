using System;
using Aura.Models.Enums;
using Edition = LM.Enums.Edition;

namespace Aura.Models.DTO.Settings;

/// <summary>
/// Positional record: the constructor parameter order is the contract, so inserting, removing or
/// reordering a parameter shifts every positional construction and deconstruction. Each setting is
/// paired with a same-named "Over" member of the same type (nullable for value types) that holds an
/// optional override of the base value. Because it is a record, equality compares every member by
/// value, so two profiles that differ only in Version or IsBelmetoApproved are unequal, and a
/// `with` expression copies all members except those it sets.
/// </summary>
public record PlasticDTO
(
    Guid Id,
    Guid? CompanyId,
    Guid? UserId,
    Guid? ProjectId,
    Edition Edition,

    string Name,
    string NameOver,
    string PlasticType,
    string PlasticTypeOver,
    string Manufacturer,
    string ManufacturerOver,
    string Color,
    string ColorOver,
    double FilamentDiameter,
    double? FilamentDiameterOver,
    double ExtrusionMultiplierP,
    double? ExtrusionMultiplierPOver,
    int TemperaturePrint,
    int? TemperaturePrintOver,
    int TemperatureOnFLs,
    int? TemperatureOnFLsOver,
    int TemperatureWait,
    int? TemperatureWaitOver,
    bool EnablePreheat,
    bool? EnablePreheatOver,
    int TemperaturePreheat,
    int? TemperaturePreheatOver,
    int BedTemperature,
    int? BedTemperatureOver,
    int ChamberTemperature,
    int? ChamberTemperatureOver,
    int BedTemperatureOnFLs,
    int? BedTemperatureOnFLsOver,
    double FirstLayersHeight,
    double? FirstLayersHeightOver,
    int RetractionSpeed,
    int? RetractionSpeedOver,
    double RetractionLengthOnTravel,
    double? RetractionLengthOnTravelOver,
    double RetractionLengthOnToolChange,
    double? RetractionLengthOnToolChangeOver,
    double RetractMinimumTravelNoCrossing,
    double? RetractMinimumTravelNoCrossingOver,
    double RetractMinimumTravelOnCrossing,
    double? RetractMinimumTravelOnCrossingOver,
    double CoastAtEndLength,
    double? CoastAtEndLengthOver,
    double WipeNozzleLength,
    double? WipeNozzleLengthOver,
    int ExtrusionSpeedP,
    int? ExtrusionSpeedPOver,
    double ExtraLengthP,
    double? ExtraLengthPOver,
    double ExtraLengthPOnToolChange,
    double? ExtraLengthPOnToolChangeOver,
    double ZHopP,
    double? ZHopPOver,
    bool EnablePrintCooling,
    bool? EnablePrintCoolingOver,
    double FirstLayersFanHeight,
    double? FirstLayersFanHeightOver,
    int FirstLayersFanSpeed,
    int? FirstLayersFanSpeedOver,
    int RegularFanSpeed,
    int? RegularFanSpeedOver,
    int MaximumFanSpeed,
    int? MaximumFanSpeedOver,
    int LayerTimeForMaxCooling,
    int? LayerTimeForMaxCoolingOver,
    double Density,
    double? DensityOver,
    double CostPerSpool,
    double? CostPerSpoolOver,
    double SpoolWeight,
    double? SpoolWeightOver,
    string Description,
    string DescriptionOver,
    int Version,
    bool IsBelmetoApproved
);

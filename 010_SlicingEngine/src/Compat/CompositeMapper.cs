/*
 * Builds a CompositeSettings from a CompositeDTO in one constructor. The id and edition are copied
 * straight across. Text and flag settings are wrapped in a ValueSimple made from the DTO value
 * and, mostly, its matching Over field. Numeric settings are wrapped in a ValueMaxMin that also
 * takes three fixed literals. CompositeTotalCompat can then read the Total of some of these
 * wrappers to build a CompositeTotal.
 */
using SettingsDB.Settings;
using Aura.Models.DTO.Settings;

namespace SlicingEngine.Compat
{
    public class CompositeMapper : CompositeSettings
    {
        /// <summary>
        /// base(true) runs before any assignment below, so each property set here replaces what the
        /// base constructor left in it. The dto members are read with no null check, so a null dto
        /// throws on its first member access.
        /// </summary>
        public CompositeMapper(CompositeDTO dto) : base(true)
        {
            GUID = dto.Id;
            // Each ValueSimple takes the DTO value first and the DTO field of the same name with
            // an Over suffix second, here Color and ColorOver.
            Color = new SettingsDB.ValueGeneric.ValueSimple<string>(dto.Color, dto.ColorOver);
            Description = new SettingsDB.ValueGeneric.ValueSimple<string>(dto.Description, dto.DescriptionOver);
            Name = new SettingsDB.ValueGeneric.ValueSimple<string>(dto.Name, dto.NameOver);
            // Version passes null where the other wrappers pass an Over field. In every
            // ValueMaxMin call the three trailing literals run larger, smaller, then one lying
            // between them; for example, FinishIroningDistance below gets 1000, 0, 2.
            Version = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.Version, null, 214748364, 0, 1);
            // Edition is turned into the enum by a plain cast rather than a lookup, so
            // EditionPackage takes whatever value the DTO holds.
            EditionPackage = (LM.Enums.EditionPackage)dto.Edition;
            // Like Version, IsBelmetoApproved passes null instead of an Over value.
            IsBelmetoApproved = new SettingsDB.ValueGeneric.ValueSimple<bool>(dto.IsBelmetoApproved, null);
            FinishIroningDistance = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.FinishIroningDistance, dto.FinishIroningDistanceOver, 1000, 0, 2);

            // The double wrappers accept fractional literals; PrimingLineHeight gets 100, 0.05,
            // 0.175, with 0.175 lying between 0.05 and 100.
            PrimingLineHeight = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.PrimingLineHeight, dto.PrimingLineHeightOver, 100, 0.05, 0.175);
            ExtrusionMultiplierP = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.ExtrusionMultiplierP, dto.ExtrusionMultiplierPOver, 10, 0.1, 1);
            FiberDiameter = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.FiberDiameter, dto.FiberDiameterOver, 2, 0.1, 0.35);
            PlasticType = new SettingsDB.ValueGeneric.ValueSimple<string>(dto.PlasticType, dto.PlasticTypeOver);
            PlasticManufacturer = new SettingsDB.ValueGeneric.ValueSimple<string>(dto.PlasticManufacturer, dto.PlasticManufacturerOver);
            FiberManufacturer = new SettingsDB.ValueGeneric.ValueSimple<string>(dto.FiberManufacturer, dto.FiberManufacturerOver);
            PlasticName = new SettingsDB.ValueGeneric.ValueSimple<string>(dto.PlasticName, dto.PlasticNameOver);
            // Fan speeds use int wrappers with 100 as the largest literal: 100, 0, 50 for
            // RegularFanSpeed and 100, 0, 25 for FirstLayersFanSpeed.
            RegularFanSpeed = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.RegularFanSpeed, dto.RegularFanSpeedOver, 100, 0, 50);
            FirstLayersHeight = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.FirstLayersHeight, dto.FirstLayersHeightOver, 10000, 0, 0.5);
            FirstLayersFanHeight = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.FirstLayersFanHeight, dto.FirstLayersFanHeightOver, 1000000, 0, 0.5);
            FirstLayersFanSpeed = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.FirstLayersFanSpeed, dto.FirstLayersFanSpeedOver, 100, 0, 25);
            ZHopF = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.ZHopF, dto.ZHopFOver, 100, 0, 0.5);
            ZHopFPauseAdhesion = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.ZHopFPauseAdhesion, dto.ZHopFPauseAdhesionOver, 1000, 0, 1);
            RetractionSpeed = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.RetractionSpeed, dto.RetractionSpeedOver, 1000, 1, 10);
            // ExtraSpeedF is filled from the DTO's ExtrusionSpeedF and ExtrusionSpeedFOver pair.
            // It is the only ValueMaxMin whose target name differs from its source name.
            ExtraSpeedF = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.ExtrusionSpeedF, dto.ExtrusionSpeedFOver, 1000, 1, 10);
            RetractionLengthOnToolChange = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.RetractionLengthOnToolChange, dto.RetractionLengthOnToolChangeOver, 1000, 0, 15);
            RetractionLengthOnTravel = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.RetractionLengthOnTravel, dto.RetractionLengthOnTravelOver, 1000, 0, 4.5);
            ExtrusionSpeedP = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.ExtrusionSpeedP, dto.ExtrusionSpeedPOver, 1000, 1, 6);
            // All temperatures use int wrappers with 500 as the largest literal. The smaller
            // literal is 50 for TemperatureOnFLs and TemperaturePrint, 20 for preheat, wait and
            // both bed values, and 0 for the chamber.
            TemperatureOnFLs = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.TemperatureOnFLs, dto.TemperatureOnFLsOver, 500, 50, 210);
            TemperaturePreheat = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.TemperaturePreheat, dto.TemperaturePreheatOver, 500, 20, 180);
            TemperaturePrint = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.TemperaturePrint, dto.TemperaturePrintOver, 500, 50, 200);
            BedTemperature = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.BedTemperature, dto.BedTemperatureOver, 500, 20, 40);
            BedTemperatureOnFLs = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.BedTemperatureOnFLs, dto.BedTemperatureOnFLsOver, 500, 20, 40);
            ChamberTemperature = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.ChamberTemperature, dto.ChamberTemperatureOver, 500, 0, 25);
            TemperatureWait = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.TemperatureWait, dto.TemperatureWaitOver, 500, 20, 150);
            EnablePreheat = new SettingsDB.ValueGeneric.ValueSimple<bool>(dto.EnablePreheat, dto.EnablePreheatOver);
            EnablePrintCooling = new SettingsDB.ValueGeneric.ValueSimple<bool>(dto.EnablePrintCooling, dto.EnablePrintCoolingOver);
            CostPerSpool = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.CostPerSpool, dto.CostPerSpoolOver, 10000000, 0, 140);
            // ExtraLengthP and ExtraLengthPOnToolChange are the only settings whose smaller
            // literal is negative. Each gets 1000, -1000, 0, with 0 lying between the two bounds.
            ExtraLengthP = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.ExtraLengthP, dto.ExtraLengthPOver, 1000, -1000, 0);
            ExtraLengthPOnToolChange = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.ExtraLengthPOnToolChange, dto.ExtraLengthPOnToolChangeOver, 1000, -1000, 0);
            FiberSpoolLength = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.FiberSpoolLength, dto.FiberSpoolLengthOver, 100000, 0.1, 1000);
            PlasticSpoolWeight = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.PlasticSpoolWeight, dto.PlasticSpoolWeightOver, 20000, 1, 1000);
            PlasticCostPerSpool = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.PlasticCostPerSpool, dto.PlasticCostPerSpoolOver, 10000000, 0, 20);
            PlasticDiameter = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.PlasticDiameter, dto.PlasticDiameterOver, 10, 0.1, 1.75);
            PlasticDensity = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.PlasticDensity, dto.PlasticDensityOver, 10, 0.1, 1.23);
            FiberName = new SettingsDB.ValueGeneric.ValueSimple<string>(dto.FiberName, dto.FiberNameOver);
            FiberType = new SettingsDB.ValueGeneric.ValueSimple<string>(dto.FiberType, dto.FiberTypeOver);
            // LinearDensity is the last setting assigned. Any CompositeSettings member not set in
            // this constructor keeps the value base(true) gave it.
            LinearDensity = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.LinearDensity, dto.LinearDensityOver, 1000, 1, 150);
        }
    }
}

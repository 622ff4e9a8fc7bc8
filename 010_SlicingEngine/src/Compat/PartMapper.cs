/*
 * Builds engine-side objects from API transfer objects. PartMapper turns a part DTO into a Part by
 * parsing its STL text into a mesh and mapping each layup rule and mask part, handing the same
 * profile settings to every nested mapper. PlasticMapper fills a PlasticSettings field by field
 * from a plastic DTO. PlasticTotalCompat goes the other way, copying a few resolved plastic values
 * into a PlasticTotal entity.
 */
using Aura.Engine.PostProcessor;
using Aura.Engine.Util.Services;
using Aura.Models.DTO.Project;
using Aura.Models.Enums;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using SettingsDB.ValueGeneric;
using System.Linq;

namespace SlicingEngine.Compat
{
    public class PartMapper : Part
    {
        public PartMapper(ProfileSettings profileSettings, PartDTO dto)
        {
            // The model string is read as STL and only the first converted element becomes the
            // mesh, so the conversion must yield at least one.
            Mesh = PartHelper.CreateMesh(MeshService.ConvertStringToMesh(dto.Model, ModelType.STL)[0]);

            // Each layup DTO gets its own LayupRuleMapper, and Cast re-types the elements as
            // LayupRule. ToList runs the query here, so the rules are built once at construction,
            // not on each later enumeration.
            LayupRules = dto.LayupRules.Select(x=>new LayupRuleMapper(profileSettings,x)).Cast<LayupRule>().ToList();
            // The flag is copied as given, whether or not the rule list is empty.
            EnableLayupData = dto.IsLayupsEnabled;

            // Mask parts go through Map below in DTO order; Priority is carried across, not used
            // to sort.
            MaskData = dto.MaskParts.Select(x => Map(profileSettings, x)).ToList();
            EnableMaskData = dto.IsMasksEnabled;
        }

        /// <summary>
        /// The mask's mesh is built the same way as the part's mesh, and the whole mask DTO, not a
        /// single field, goes to MaskRuleMapper.
        /// </summary>
        public static MaskPart Map(ProfileSettings profileSettings, MaskPartDTO dto)
        {
            return new MaskPart
            {
                Mesh = PartHelper.CreateMesh(MeshService.ConvertStringToMesh(dto.Model, ModelType.STL)[0]),
                Priority = dto.Priority,
                MaskRule = new MaskRuleMapper(profileSettings, dto)
            };
        }

    }

    /// <summary>
    /// Most fields pair the DTO value with its matching ...Over value.
    /// </summary>
    public class PlasticMapper: PlasticSettings
    {
        public PlasticMapper(Aura.Models.DTO.Settings.PlasticDTO dto):base(true)
        {
            GUID = dto.Id;
            Manufacturer = new ValueSimple<string>(dto.Manufacturer, dto.ManufacturerOver);
            Name = new ValueSimple<string>(dto.Name, dto.NameOver);
            Description = new ValueSimple<string>(dto.Description, dto.DescriptionOver);
            PlasticType = new ValueSimple<string>(dto.PlasticType, dto.PlasticTypeOver);
            Color = new ValueSimple<string>(dto.Color, dto.ColorOver);
            // Version and IsBelmetoApproved pass null where the other fields pass an ...Over
            // value.
            Version = new ValueMaxMin<int>(dto.Version, null, int.MaxValue, 0, 1);
            // Edition is cast straight to the enum, so its numeric value has to match one of
            // EditionPackage's members.
            EditionPackage = (LM.Enums.EditionPackage)dto.Edition;
            IsBelmetoApproved = new ValueSimple<bool>(dto.IsBelmetoApproved, null);
            // In every ValueMaxMin here the three trailing literals read as a larger number, a
            // smaller one and a third between them, e.g. 10, 0.1 and 1.75 for the diameter.
            FilamentDiameter = new ValueMaxMin<double>(dto.FilamentDiameter, dto.FilamentDiameterOver, 10,0.1,1.75);
            Density = new ValueMaxMin<double>(dto.Density, dto.DensityOver, 10, 0.1, 1.23);
            TemperaturePrint = new ValueMaxMin<int>(dto.TemperaturePrint, dto.TemperaturePrintOver, 500,50,200);
            TemperatureOnFLs = new ValueMaxMin<int>(dto.TemperatureOnFLs, dto.TemperatureOnFLsOver, 500, 50, 210);
            TemperatureWait = new ValueMaxMin<int>(dto.TemperatureWait, dto.TemperatureWaitOver, 500, 20, 150);
            BedTemperature = new ValueMaxMin<int>(dto.BedTemperature, dto.BedTemperatureOver, 500, 20, 40);
            BedTemperatureOnFLs = new ValueMaxMin<int>(dto.BedTemperatureOnFLs, dto.BedTemperatureOnFLsOver, 500, 20, 40);
            ChamberTemperature = new ValueMaxMin<int>(dto.ChamberTemperature, dto.ChamberTemperatureOver, 500, 0, 25);
            ExtrusionMultiplierP = new ValueMaxMin<double>(dto.ExtrusionMultiplierP, dto.ExtrusionMultiplierPOver, 10, 0.1, 1);
            // These two are the only settings whose smaller literal is negative, -1000.
            ExtraLengthP = new ValueMaxMin<double>(dto.ExtraLengthP, dto.ExtraLengthPOver, 1000, -1000, 0);
            ExtraLengthPOnToolChange = new ValueMaxMin<double>(dto.ExtraLengthPOnToolChange, dto.ExtraLengthPOnToolChangeOver, 1000, -1000, 0);
            ExtrusionSpeedP = new ValueMaxMin<int>(dto.ExtrusionSpeedP, dto.ExtrusionSpeedPOver, 1000, 1, 6);
            RetractionLengthOnTravel = new ValueMaxMin<double>(dto.RetractionLengthOnTravel, dto.RetractionLengthOnTravelOver, 1000, 0, 4.5);
            RetractionLengthOnToolChange = new ValueMaxMin<double>(dto.RetractionLengthOnToolChange, dto.RetractionLengthOnToolChangeOver, 1000, 0, 15);
            RetractionSpeed = new ValueMaxMin<int>(dto.RetractionSpeed, dto.RetractionSpeedOver, 1000, 1, 10);
            RetractMinimumTravelNoCrossing = new ValueMaxMin<double>(dto.RetractMinimumTravelNoCrossing, dto.RetractMinimumTravelNoCrossingOver, 1000, 0, 20);
            RetractMinimumTravelOnCrossing = new ValueMaxMin<double>(dto.RetractMinimumTravelOnCrossing, dto.RetractMinimumTravelOnCrossingOver, 1000, 0, 3);
            CoastAtEndLength = new ValueMaxMin<double>(dto.CoastAtEndLength, dto.CoastAtEndLengthOver, 1000, 0, 0.2);
            WipeNozzleLength = new ValueMaxMin<double>(dto.WipeNozzleLength, dto.WipeNozzleLengthOver, 20, 0, 4);
            RegularFanSpeed= new ValueMaxMin<int>(dto.RegularFanSpeed, dto.RegularFanSpeedOver, 100, 0, 50);
            MaximumFanSpeed = new ValueMaxMin<int>(dto.MaximumFanSpeed, dto.MaximumFanSpeedOver, 100, 0, 100);
            FirstLayersFanHeight = new ValueMaxMin<double>(dto.FirstLayersFanHeight, dto.FirstLayersFanHeightOver, 1000000, 0, 0.5);
            FirstLayersFanSpeed = new ValueMaxMin<int>(dto.FirstLayersFanSpeed, dto.FirstLayersFanSpeedOver, 100, 0, 25);
            FirstLayersHeight = new ValueMaxMin<double>(dto.FirstLayersHeight, dto.FirstLayersHeightOver, 10000, 0, 0.5);
            EnablePreheat = new ValueSimple<bool>(dto.EnablePreheat, dto.EnablePreheatOver);
            TemperaturePreheat = new ValueMaxMin<int>(dto.TemperaturePreheat, dto.TemperaturePreheatOver, 500, 20, 180);
            ZhopP = new ValueMaxMin<double>(dto.ZHopP, dto.ZHopPOver, 100, 0, 0.5);
            EnablePrintCooling = new ValueSimple<bool>(dto.EnablePrintCooling, dto.EnablePrintCoolingOver);
            LayerTimeForMaxCooling = new ValueMaxMin<int>(dto.LayerTimeForMaxCooling, dto.LayerTimeForMaxCoolingOver, 1000000, 0, 50);
            CostPerSpool = new ValueMaxMin<double>(dto.CostPerSpool, dto.CostPerSpoolOver, 10000000, 0, 20);
            SpoolWeight = new ValueMaxMin<double>(dto.SpoolWeight, dto.SpoolWeightOver, 20000, 1, 1000);
        }
    }


    public static class PlasticTotalCompat
    {
        /// <summary>
        /// Extension method: a fresh Plastic from Plastic.Create receives the Total of five
        /// settings (name, diameter, density, spool weight, cost per spool) and is wrapped in a
        /// PlasticTotal; no other setting is copied.
        /// </summary>
        public static Aura.Models.Entities.Total.PlasticTotal Compat(this PlasticSettings plastic)
        {
            Aura.Models.Entities.Plastic e = Aura.Models.Entities.Plastic.Create();
            e.Name = plastic.Name.Total;
            e.FilamentDiameter = plastic.FilamentDiameter.Total;
            e.Density = plastic.Density.Total;
            e.SpoolWeight = plastic.SpoolWeight.Total;
            e.CostPerSpool = plastic.CostPerSpool.Total;
            return new Aura.Models.Entities.Total.PlasticTotal(e);
        }
    }
}

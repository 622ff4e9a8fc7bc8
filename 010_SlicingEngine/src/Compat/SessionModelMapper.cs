/*
 * Builds a SessionModel from settings DTOs by wrapping each DTO in a mapper adapter and assembling
 * the results. The full Map turns the settings set into SessionSettings, wraps the printer,
 * profile, slot, extruder and material DTOs, then creates one SEMModel per slot-extruder-material
 * DTO. Every SEMModel receives the same printer mapper and the same slot, extruder and material
 * collections.
 */
using System.Collections.Generic;
using System.Linq;
using Aura.Models.DTO.Project;
using Aura.Models.DTO.Settings;
using SettingsDB.Models;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;

namespace SlicingEngine.Compat
{
    #region SessionModelMapper
    public static class SessionModelMapper
    {
        public static SessionModel Map(
            SettingsSetDTO settingsSetDTO,
            PrinterDTO printerDTO,
            ProfileDTO profileDTO,
            IEnumerable<SlotExtruderMaterialDTO> semDTOs,
            IEnumerable<SlotDTO> slotDTOs,
            IEnumerable<PlasticDTO> plasticDTOs,
            IEnumerable<CompositeDTO> compositeDTOs,
            IEnumerable<ExtruderPDTO> extruderPDTOs,
            IEnumerable<ExtruderCDTO> extruderCDTOs)
        {
            var sessionSettings = Map(settingsSetDTO);

            var printerMapper = new PrinterMapper(printerDTO);

            var profileMapper = new ProfileMapper(profileDTO);

            // This is a deferred LINQ projection with no ToList, so each enumeration by an
            // SEMModel runs Select again and yields new SlotMapper instances.
            var slotMappers = slotDTOs.Select(x => new SlotMapper(x));

            List<IExtruder> extruderModels = new List<IExtruder>();
            // P extruders are added before C extruders, so the list holds all P entries first.
            extruderModels.AddRange(extruderPDTOs.Select(x => new ExtruderPMapper(x)));
            extruderModels.AddRange(extruderCDTOs.Select(x => new ExtruderCMapper(x)));

            List<IMaterial> materialModels = new List<IMaterial>();
            // Plastics come before composites in the combined material list.
            materialModels.AddRange(plasticDTOs.Select(x => new PlasticMapper(x)));
            materialModels.AddRange(compositeDTOs.Select(x => new CompositeMapper(x)));

            List<ISEMModel> semModels = new List<ISEMModel>();
            semModels.AddRange(semDTOs.Select(x => new SEMModel(new SlotExtruderMaterialMapper(x), slotMappers, extruderModels, printerMapper, materialModels)));

            return new SessionModel(sessionSettings, printerMapper, profileMapper, semModels);
        }

        public static SessionSettings Map(SettingsSetDTO settingsSet)
        {
            // Each role's SlotGuid property is filled from the matching SEM id of the settings
            // set, not from a slot id.
            return new SessionSettings(false)
            {
                PrinterGuid = settingsSet.PrinterId,
                ProfileGuid = settingsSet.ProfileId,
                Inset0SlotGuid = settingsSet.Inset0SemId, 
                InsetPlasticSlotGuid = settingsSet.InsetXPSemId, 
                InfillSolidSlotGuid = settingsSet.InfillPSolidSemId, 
                InfillPlasticCellularSlotGuid = settingsSet.InfillPCellularSemId, 
                SupportSlotGuid = settingsSet.SupportSemId, 
                InterfaceSupportSlotGuid = settingsSet.SupportInterfaceSemId, 
                BrimSlotGuid = settingsSet.BrimSemId, 
                SkirtSlotGuid = settingsSet.SkirtSemId,
                InsetFiberSlotGuid = settingsSet.InsetXFSemId, 
                InfillFiberSlotGuid = settingsSet.InfillFSemId
            };
        }
    }
    #endregion
}

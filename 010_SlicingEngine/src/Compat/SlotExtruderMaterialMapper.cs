/*
 * Builds a SlotExtruderMaterialSetting from a DTO by copying its slot id and the one owner id that
 * its Ownership value selects.
 */
using System;
using SettingsDB.Settings;
using Aura.Models.DTO.Settings;

namespace SlicingEngine.Compat
{
    #region SlotExtruderMaterialMapper
    public class SlotExtruderMaterialMapper : SlotExtruderMaterialSetting
    {
        public SlotExtruderMaterialMapper(SlotExtruderMaterialDTO dto) : base (Guid.Empty, true)
        {
            PrinterSlotGuid = dto.SlotId;

            // The other owner ids keep whatever the base constructor set, and an Ownership value
            // not listed here sets no owner id.
            switch (dto.Ownership)
            {
                case OwnershipType.ExtruderP:
                    ExtruderPGuid = dto.ExtruderPId;
                    break;
                case OwnershipType.Plastic:
                    PlasticGuid = dto.PlasticId;
                    break;
                case OwnershipType.Composite:
                    CompositeGuid = dto.CompositeId;
                    break;
                case OwnershipType.ExtruderC:
                    ExtruderCGuid = dto.ExtruderCId;
                    break;
            }
        }
    }
    #endregion
}

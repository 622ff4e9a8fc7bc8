/*
 * Turns a LayupRuleDTO into a LayupRule tied to the given ProfileSettings and to the DTO's PartId,
 * filling every setting in the constructor. The layer index, height span and priority are copied
 * as plain values, while the perimeter and infill settings are wrapped in SettingsDB value types.
 * Each wrapper gets null as its second argument, where the extruder mappers pass a DTO ...Over
 * field.
 */
using Aura.Models.DTO.Project;
using Aura.Models.Enums;
using SettingsDB.Enums;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;

namespace SlicingEngine.Compat
{
    public class LayupRuleMapper : LayupRule
    {
        public LayupRuleMapper(ProfileSettings profileSettings, LayupRuleDTO dto) : base(profileSettings, dto.PartId, true)
        {
            // These four values are assigned straight from the DTO, with no numbers passed
            // alongside them here.
            LayerIndex = dto.LayerIndex;
            StartHeightMM = dto.StartHeightMM;
            EndHeightMM = dto.EndHeightMM;
            Priority = dto.Priority;
            // All perimeter counts pass 10000 and 0. The third number is 1 for Inset0Count and the
            // two ...WithFiberCount settings, and 2 for the others.
            Inset0Count = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.Inset0Count, null, 10000, 0, 1);
            InsetXPCount = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InsetXPCount, null, 10000, 0, 2);
            // GenerateFiberPerimeters and GenerateFiberInfill are plain bool wrappers. The fiber
            // inset and infill settings around them are assigned whatever these flags hold.
            GenerateFiberPerimeters = new SettingsDB.ValueGeneric.ValueSimple<bool>(dto.GenerateFiberPerimeters, null);
            InsetFOuterCount = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InsetFOuterCount, null, 10000, 0, 2);
            InsetFInnerCount = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InsetFInnerCount, null, 10000, 0, 2);
            InsetXPOuterWithFiberCount = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InsetXPOuterWithFiberCount, null, 10000, 0, 1);
            InsetXPInnerWithFiberCount = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InsetXPInnerWithFiberCount, null, 10000, 0, 1);
            GenerateFiberInfill = new SettingsDB.ValueGeneric.ValueSimple<bool>(dto.GenerateFiberInfill, null);
            // InfillFType selects one FiberInfillType, yet the settings for all four fiber
            // patterns below are mapped regardless of which one it names.
            InfillFType = new SettingsDB.ValueGeneric.ValueSimple<FiberInfillType>(dto.InfillFType, null);
            // In this mapper every fiber density passes 80, 0 and 30. MaskRuleMapper passes 100
            // instead of 80 for the Rhombic, Anisogrid and Isogrid densities.
            InfillFRhombicFillDensity = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFRhombicFillDensity, null, 80, 0, 30);
            InfillFRhombicFirstRibAngle = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFRhombicFirstRibAngle, null, 180, 0, 0);
            InfillFRhombicSecondRibAngle = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFRhombicSecondRibAngle, null, 180, 0, 90);
            InfillFAnisogridFillDensity = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFAnisogridFillDensity, null, 80, 0, 30);
            InfillFAnisogridFillAngle = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFAnisogridFillAngle, null, 180, 0, 0);
            InfillFAnisogridRibsAngle = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFAnisogridRibsAngle, null, 170, 5, 30);
            InfillFIsogridFillDensity = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFIsogridFillDensity, null, 80, 0, 30);
            InfillFIsogridFillAngle = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFIsogridFillAngle, null, 180, 0, 0);
            InfillFTetragridFillDensity = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFTetragridFillDensity, null, 80, 0, 30);
            InfillFTetragridFillAngle = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFTetragridFillAngle, null, 180, 0, 0);
            InfillFTetragridRibsAngle = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFTetragridRibsAngle, null, 170, 5, 30);
            InfillFTetragridSideAngle = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFTetragridSideAngle, null, 89, 10, 60);
            // The solid angle list is kept as a raw string, and nothing in this constructor parses
            // it.
            InfillFSolidAngleList = new SettingsDB.ValueGeneric.ValueSimple<string>(dto.InfillFSolidAngleList, null);
            InfillPCellularFillDensity = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillPCellularFillDensity, null, 100, 0, 50);
            InfillPCellularFillType = new SettingsDB.ValueGeneric.ValueSimple<InfillType>(dto.InfillPCellularFillType, null);
            InfillPCellularFillAngle = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.InfillPCellularFillAngle, null, 360, 0, 0);
            // The angle step is the only setting here whose second number is negative (-360),
            // paired with 360 as its first.
            InfillPCellularFillAngleStep = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.InfillPCellularFillAngleStep, null, 360, -360, 0);
        }
    }
}

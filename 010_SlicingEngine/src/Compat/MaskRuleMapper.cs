/*
 * Turns a MaskPartDTO into a MaskRule. It hands the DTO's priority, layer index and PartId, plus
 * the ProfileSettings, to the base constructor and then fills the remaining settings. The DTO's
 * Name becomes ModelName, and each setting is wrapped in a SettingsDB value type with null as its
 * second argument. The settings match those of LayupRuleMapper, apart from two solid-layer counts
 * added at the top and a different first number for three fiber densities.
 */
using Aura.Models.DTO.Project;
using Aura.Models.Enums;
using SettingsDB.Enums;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;

namespace SlicingEngine.Compat
{
    public class MaskRuleMapper : MaskRule
    {
        public MaskRuleMapper(ProfileSettings profileSettings, MaskPartDTO dto) : base(dto.Priority, dto.LayerIndex, profileSettings, dto.PartId, true)
        {
            ModelName = dto.Name;
            MaskType = new SettingsDB.ValueGeneric.ValueSimple<MaskType>(dto.MaskType, null);
            // The bottom and top solid layer counts both read the single DTO field
            // InfillPSolidBottomTopLayerCount, so they are built from the same value. Each count
            // still gets its own ValueMaxMin instance, with 10000, 0 and 3.
            InfillSBottomLayerCount = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillPSolidBottomTopLayerCount, null, 10000, 0, 3);
            InfillSTopLayerCount = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillPSolidBottomTopLayerCount, null, 10000, 0, 3);
            // The perimeter counts pass the same numbers as in LayupRuleMapper: 10000 and 0, with
            // 1 or 2 as the third.
            Inset0Count = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.Inset0Count, null, 10000, 0, 1);
            InsetXPCount = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InsetXPCount, null, 10000, 0, 2);
            GenerateFiberPerimeters = new SettingsDB.ValueGeneric.ValueSimple<bool>(dto.GenerateFiberPerimeters, null);
            InsetFOuterCount = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InsetFOuterCount, null, 10000, 0, 2);
            InsetFInnerCount = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InsetFInnerCount, null, 10000, 0, 2);
            InsetXPOuterWithFiberCount = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InsetXPOuterWithFiberCount, null, 10000, 0, 1);
            InsetXPInnerWithFiberCount = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InsetXPInnerWithFiberCount, null, 10000, 0, 1);
            GenerateFiberInfill = new SettingsDB.ValueGeneric.ValueSimple<bool>(dto.GenerateFiberInfill, null);
            InfillFType = new SettingsDB.ValueGeneric.ValueSimple<FiberInfillType>(dto.InfillFType, null);
            // The Rhombic, Anisogrid and Isogrid densities here pass 100, 0 and 30, while the
            // Tetragrid density keeps the 80 used in LayupRuleMapper.
            InfillFRhombicFillDensity = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFRhombicFillDensity, null, 100, 0, 30);
            InfillFRhombicFirstRibAngle = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFRhombicFirstRibAngle, null, 180, 0, 0);
            InfillFRhombicSecondRibAngle = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFRhombicSecondRibAngle, null, 180, 0, 90);
            InfillFAnisogridFillDensity = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFAnisogridFillDensity, null, 100, 0, 30);
            InfillFAnisogridFillAngle = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFAnisogridFillAngle, null, 180, 0, 0);
            // The rib angles pass 170 and 5, a narrower pair than the 180 and 0 used for the fill
            // angles.
            InfillFAnisogridRibsAngle = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFAnisogridRibsAngle, null, 170, 5, 30);
            InfillFIsogridFillDensity = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFIsogridFillDensity, null, 100, 0, 30);
            InfillFIsogridFillAngle = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFIsogridFillAngle, null, 180, 0, 0);
            InfillFTetragridFillDensity = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFTetragridFillDensity, null, 80, 0, 30);
            InfillFTetragridFillAngle = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFTetragridFillAngle, null, 180, 0, 0);
            InfillFTetragridRibsAngle = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFTetragridRibsAngle, null, 170, 5, 30);
            // The Tetragrid side angle passes 89 and 10, with 60 as the third number.
            InfillFTetragridSideAngle = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillFTetragridSideAngle, null, 89, 10, 60);
            // The solid angle list stays an unparsed string at this point.
            InfillFSolidAngleList = new SettingsDB.ValueGeneric.ValueSimple<string>(dto.InfillFSolidAngleList, null);
            InfillPCellularFillDensity = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.InfillPCellularFillDensity, null, 100, 0, 50);
            // The cellular settings map the same way as in LayupRuleMapper: density passes 100, 0
            // and 50, and the angle step passes 360, -360 and 0.
            InfillPCellularFillType = new SettingsDB.ValueGeneric.ValueSimple<InfillType>(dto.InfillPCellularFillType, null);
            InfillPCellularFillAngle = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.InfillPCellularFillAngle, null, 360, 0, 0);
            InfillPCellularFillAngleStep = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.InfillPCellularFillAngleStep, null, 360, -360, 0);
        }
    }
}

/*
 * Builds an ExtruderCSettings object from an ExtruderCDTO by copying each DTO field, together with
 * its matching ...Over field, into the SettingsDB value wrappers the base class exposes. All the
 * work happens in the constructor, so the object is fully populated once construction returns.
 * Each numeric setting goes into a ValueMaxMin with three fixed numbers, and in every call here
 * the first two numbers bracket the third.
 */
using Aura.Models.DTO.Settings;
using SettingsDB.Settings;

namespace SlicingEngine.Compat
{
    public class ExtruderCMapper : ExtruderCSettings
    {
        public ExtruderCMapper(ExtruderCDTO dto) : base(dto.PrinterId, true)
        {
            // The DTO's PrinterId feeds both the base constructor and ParentGUID, so this extruder
            // points back to that printer.
            GUID = dto.Id;
            ParentGUID = dto.PrinterId;
            Name = new SettingsDB.ValueGeneric.ValueSimple<string>(dto.Name, dto.NameOver);
            OffsetX = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.OffsetX, dto.OffsetXOver, 10000, -10000, 0);
            OffsetY = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.OffsetY, dto.OffsetYOver, 10000, -10000, 0);
            OffsetZ = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.OffsetZ, dto.OffsetZOver, 10000, -10000, 0);
            CutDistance = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.CutDistance, dto.CutDistanceOver, 1000, 1, 40);
            FiberRestartLength = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.FiberRestartLength, dto.FiberRestartLengthOver, 1000, 0, 42);
            HeatupSpeed = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.HeatupSpeed, dto.HeatupSpeedOver, 100, 0.1, 1);
            FanIndex = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.FanIndex, dto.FanIndexOver, 255, 0, 0);
            HasFan = new SettingsDB.ValueGeneric.ValueSimple<bool>(dto.HasFan, dto.HasFanOver);
            CutCode = new SettingsDB.ValueGeneric.ValueSimple<string>(dto.CutCode, dto.CutCodeOver);
            NozzleContactRadius = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.NozzleContactRadius, dto.NozzleContactRadiusOver, 10, 0, 1.2);
            NozzleContactRadiusExtended = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.NozzleContactRadiusExtended, dto.NozzleContactRadiusExtendedOver, 10, 0, 1.2);
        }
    }
}

/*
 * Builds an ExtruderPSettings object from an ExtruderPDTO in its constructor, wrapping each DTO
 * value and its ...Over counterpart in SettingsDB value types. It matches ExtruderCMapper for the
 * offset, fan and heat-up fields, but it has no cut settings and adds NozzleDiameter.
 */
using Aura.Models.DTO.Settings;
using SettingsDB.Settings;

namespace SlicingEngine.Compat
{
    public class ExtruderPMapper : ExtruderPSettings
    {
        public ExtruderPMapper(ExtruderPDTO dto) : base(dto.PrinterId, true)
        {
            GUID = dto.Id;
            ParentGUID = dto.PrinterId;
            Name = new SettingsDB.ValueGeneric.ValueSimple<string>(dto.Name, dto.NameOver);
            OffsetX = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.OffsetX, dto.OffsetXOver, 10000, -10000, 0);
            OffsetY = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.OffsetY, dto.OffsetYOver, 10000, -10000, 0);
            OffsetZ = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.OffsetZ, dto.OffsetZOver, 10000, -10000, 0);
            // NozzleDiameter gets 4, 0.1 and 0.4. HeatupSpeed below passes 0.8 as its last number,
            // where ExtruderCMapper passes 1.
            NozzleDiameter = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.NozzleDiameter, dto.NozzleDiameterOver, 4, 0.1, 0.4);
            HeatupSpeed = new SettingsDB.ValueGeneric.ValueMaxMin<double>(dto.HeatupSpeed, dto.HeatupSpeedOver, 100, 0.1, 0.8);
            HasFan = new SettingsDB.ValueGeneric.ValueSimple<bool>(dto.HasFan, dto.HasFanOver);
            FanIndex = new SettingsDB.ValueGeneric.ValueMaxMin<int>(dto.FanIndex, dto.FanIndexOver, 255, 0, 0);
        }
    }
}

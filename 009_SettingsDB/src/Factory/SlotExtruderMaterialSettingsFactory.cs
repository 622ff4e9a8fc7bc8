/*
 * Creates SlotExtruderMaterialSetting objects in three ways: new under a parent Guid with the
 * isTemp flag, loaded from a DataRow, or copied and placed under a new parent Guid. It is paired
 * with the matching adapter in StoreFactory.
 */
using System;
using System.Data;
using SettingsDB.Settings;

namespace SettingsDB.Factory
{
    public class SlotExtruderMaterialSettingsFactory : ISettingsFactory<SlotExtruderMaterialSetting>
    {
        /// <summary>
        /// A setting without a parent Guid is not supported by this factory and throws a plain
        /// Exception.
        /// </summary>
        public SlotExtruderMaterialSetting CreateSettings(bool isTemp)
        {
            throw new Exception();
        }

        public SlotExtruderMaterialSetting CreateSettings(Guid parentGuid, bool isTemp)
        {
            return new SlotExtruderMaterialSetting(parentGuid, isTemp);
        }

        public SlotExtruderMaterialSetting CreateSettings(DataRow row)
        {
            return new SlotExtruderMaterialSetting(row);
        }

        /// <summary>
        /// Copying without naming a new parent throws as well; use the overload that takes
        /// newParentGuid.
        /// </summary>
        public SlotExtruderMaterialSetting CreateSettings(SlotExtruderMaterialSetting settings)
        {
            throw new Exception();
        }

        public SlotExtruderMaterialSetting CreateSettings(SlotExtruderMaterialSetting settings, Guid newParentGuid)
        {
            return new SlotExtruderMaterialSetting(settings, newParentGuid);
        }
    }
}

/*
 * Turns a DataRow into a MaskRule and supports nothing else: the remaining four overloads throw a
 * plain Exception, so a MaskRule cannot be made new or copied through this class.
 */
using System;
using System.Data;
using SettingsDB.Settings;

namespace SettingsDB.Factory
{
    public class MaskRuleFactory : ISettingsFactory<MaskRule>
    {
        public MaskRule CreateSettings(bool isTemp)
        {
            throw new Exception();
        }

        public MaskRule CreateSettings(Guid parentGuid, bool isTemp)
        {
            throw new Exception();
        }

        public MaskRule CreateSettings(DataRow row)
        {
            return new MaskRule(row);
        }

        public MaskRule CreateSettings(MaskRule settings)
        {
            throw new Exception();
        }

        public MaskRule CreateSettings(MaskRule settings, Guid newParentGuid)
        {
            throw new Exception();
        }
    }
}

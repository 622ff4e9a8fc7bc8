/*
 * Creates LayupRule objects either from a DataRow or as a copy of an existing rule. Both overloads
 * that take a parent Guid, and the overload with only isTemp, throw a plain Exception.
 */
using System;
using System.Data;
using SettingsDB.Settings;

namespace SettingsDB.Factory
{
    public class LayupRuleFactory : ISettingsFactory<LayupRule>
    {
        public LayupRule CreateSettings(bool isTemp)
        {
            throw new Exception();
        }

        public LayupRule CreateSettings(Guid parentGuid, bool isTemp)
        {
            throw new Exception();
        }

        public LayupRule CreateSettings(DataRow row)
        {
            return new LayupRule(row);
        }

        public LayupRule CreateSettings(LayupRule settings)
        {
            return new LayupRule(settings);
        }

        public LayupRule CreateSettings(LayupRule settings, Guid newParentGuid)
        {
            throw new Exception();
        }
    }
}

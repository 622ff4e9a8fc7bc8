/*
 * Creates CompositeSettings as new, temporary, loaded from a DataRow, or copied. The two overloads
 * that take a parent Guid always throw a plain Exception.
 */
using SettingsDB.Settings;
using System;
using System.Data;

namespace SettingsDB.Factory
{
    public class CompositeSettingsFactory : ISettingsFactory<CompositeSettings>
    {
        public CompositeSettings CreateSettings(bool isTemp) => new CompositeSettings(isTemp);

        /// <summary>
        /// Throws regardless of its arguments, so any caller that passes a parent Guid fails for
        /// this type.
        /// </summary>
        public CompositeSettings CreateSettings(Guid parentGuid, bool isTemp) => throw new Exception();

        public CompositeSettings CreateSettings(DataRow row) => new CompositeSettings(row);

        public CompositeSettings CreateSettings(CompositeSettings settings) => new CompositeSettings(settings);

        public CompositeSettings CreateSettings(CompositeSettings settings, Guid newParentGuid) => throw new Exception();
    }
}

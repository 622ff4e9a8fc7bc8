/*
 * Creates PrinterSettings from a temp flag, a DataRow or an existing instance. Both overloads that
 * take a parent Guid throw a plain Exception unconditionally.
 */
using SettingsDB.Settings;
using System;
using System.Data;

namespace SettingsDB.Factory
{
    public class PrinterSettingsFactory : ISettingsFactory<PrinterSettings>
    {
        public PrinterSettings CreateSettings(bool isTemp) => new PrinterSettings(isTemp);

        public PrinterSettings CreateSettings(Guid parentGuid, bool isTemp) => throw new Exception();

        public PrinterSettings CreateSettings(DataRow row) => new PrinterSettings(row);

        public PrinterSettings CreateSettings(PrinterSettings settings) => new PrinterSettings(settings);

        public PrinterSettings CreateSettings(PrinterSettings settings, Guid newParentGuid) => throw new Exception();
    }
}

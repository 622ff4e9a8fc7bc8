/*
 * Moves settings objects between callers and a storage location named by a path, through an
 * adapter from the injected factory. Each call gets its own adapter for the path, uses it for one
 * operation and disposes it before returning.
 */
using System.Collections.Generic;
using Aura.Models.Enums;
using SettingsDB.Attributes;
using SettingsDB.DataBase;
using SettingsDB.Enums;
using SettingsDB.Factory;
using SettingsDB.Settings;
using SettingsDB.Settings.PrintSettings;
using SettingsDB.ValueGeneric;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using LM.Enums;


namespace SettingsDB.Helpers
{
    public class ExportImportHelper : IExportImportHelper
    {
        private readonly IAdapterFactory _adapterFactory;

        public ExportImportHelper(IAdapterFactory adapterFactory)
        {
            _adapterFactory = adapterFactory;
        }

        public void Export<T>(IEnumerable<T> settings, string path)
            where T : class, IBaseSettings
        {
            var adapterExport = _adapterFactory.GetAdapter<T>(path);

            // Items are written one at a time in enumeration order, and an empty sequence still
            // opens and disposes the adapter.
            foreach (var item in settings)
            {
                adapterExport.WriteToDb(item);
            }

            adapterExport.Dispose();
        }

        public IList<T> Import<T>(string path)
            where T : class, IBaseSettings
        {
            var adapterImport = _adapterFactory.GetAdapter<T>(path);

            // The list is taken before disposal, so its items must already be in memory once the
            // adapter is closed.
            var settings = adapterImport.GetAll();

            adapterImport.Dispose();

            return settings;
        }

        public void Update<T>(string path, T obj)
            where T : class, IBaseSettings
        {
            var adapterUpdate = _adapterFactory.GetAdapter<T>(path);

            adapterUpdate.Update(obj);

            adapterUpdate.Dispose();
        }
    }
}

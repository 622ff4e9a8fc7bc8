using System;
using System.Collections.Generic;
using System.Data;
using SettingsDB.DataBase;
using SettingsDB.Helpers;
using SettingsDB.Models;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using SettingsDB.Stores;

namespace SettingsDB.Factory
{
    /// <summary>
    /// Makes records of T: new, new under a parent, from a database row, as a copy, and as a copy
    /// under another parent.
    /// </summary>
    public interface ISettingsFactory<T> where T : IBaseSettings
    {
        T CreateSettings(bool isTemp);

        T CreateSettings(Guid parentGuid, bool isTemp);

        T CreateSettings(DataRow row);

        T CreateSettings(T settings);

        T CreateSettings(T settings, Guid newParentGuid);
    }

    /// <summary>
    /// Gives the database adapter of a table, of the user database or of a file (AdapterFactory).
    /// </summary>
    public interface IAdapterFactory
    {
        IDataBaseAdapter<T> GetAdapter<T>() where T : class, IBaseSettings;

        IDataBaseAdapter<T> GetAdapter<T>(string path) where T : class, IBaseSettings;
    }

    /// <summary>
    /// Gives the stores of the settings tables, the session store and the export/import helper
    /// (StoreFactory).
    /// </summary>
    public interface IStoreFactory
    {
        ISessionStore SessionStore { get; }

        IExportImportHelper ExportImportHelper { get; }

        ISettingsStore<T> GetSettingStore<T>() where T : class, IBaseSettings;

        SessionModel CreateSessionModel(PrinterSettings printer, ProfileSettings profile, List<ISEMModel> currentSessionSems);
    }
}

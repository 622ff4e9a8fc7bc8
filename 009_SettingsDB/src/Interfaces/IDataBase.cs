using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Reflection;
using SettingsDB.Settings;

namespace SettingsDB.DataBase
{
    /// <summary>
    /// One table of the SQLite store, read into and written from records of T (DataBaseAdapter).
    /// </summary>
    public interface IDataBaseAdapter<T> : IDisposable where T : class, IBaseSettings
    {
        void FillDefaultValueForMigratedColumns();

        void AddToDb(T settings);

        void WriteToDb(T settings);

        ObservableCollection<T> GetAll();

        void Delete(Guid guid);

        void Update(T obj);

        void SetValueToRow(PropertyInfo property, object obj, DataRow row);
    }

    /// <summary>
    /// Fills a table from the database and writes its changes back (SQLiteDataAdapterWrapper).
    /// </summary>
    public interface ISQLiteDataAdapterWrapper : IDisposable
    {
        void Fill(string connectionString, string query, DataTable dataTable);

        void Update(DataTable dataTable);
    }
}

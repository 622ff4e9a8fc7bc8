/*
 * Wraps one SQLiteDataAdapter. Fill builds the adapter from a query, prepares its delete, update
 * and insert commands and loads a DataTable. Update then writes that table's changes back through
 * the same adapter, so Fill must run first. A concurrency failure is passed to the constructor's
 * handler instead of being thrown.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using SettingsDB.Properties;

namespace SettingsDB.DataBase
{
    /// <summary>
    /// Warper for testability
    /// <see cref="SQLiteDataAdapter"/>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SQLiteDataAdapterWrapper : ISQLiteDataAdapterWrapper
    {
        /// <summary>
        /// Each Fill call replaces this, and Update and Dispose act on the latest one.
        /// </summary>
        private SQLiteDataAdapter adapter;
        private event EventHandler<Exception> DbUpdateFail;

        public SQLiteDataAdapterWrapper(EventHandler<Exception> dbUpdateFail)
        {
            DbUpdateFail = dbUpdateFail;
        }

        public void Fill(string connectionString, string query, DataTable dataTable)
        {
            adapter = new SQLiteDataAdapter(query, connectionString);
            using (var commandBuilder = new SQLiteCommandBuilder(adapter))
            {
                // Clones are stored so the adapter's commands do not depend on the builder, which
                // is disposed when the using block ends.
                adapter.DeleteCommand = (SQLiteCommand)commandBuilder.GetDeleteCommand().Clone();
                adapter.UpdateCommand = (SQLiteCommand)commandBuilder.GetUpdateCommand().Clone();
                adapter.InsertCommand = (SQLiteCommand)commandBuilder.GetInsertCommand().Clone();
                adapter.Fill(dataTable);
            }
        }

        public void Update(DataTable dataTable)
        {
            try
            {
                // Only DBConcurrencyException is caught, wrapped with a resource message. Any
                // other exception propagates to the caller.
                adapter.Update(dataTable);
            }
            catch (DBConcurrencyException e)
            {
                //if no one has set a callback, then the cost is more expensive than the case of having an error 
                DbUpdateFail?.Invoke(this, new DBConcurrencyException(Resource.ErrorUpdateSettigns, e));
            }
        }

        public void Dispose()
        {
            adapter?.Dispose();
        }
    }
}

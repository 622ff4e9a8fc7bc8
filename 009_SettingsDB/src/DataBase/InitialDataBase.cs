/*
 * Creates and checks the application's SQLite settings database, building each CREATE TABLE
 * statement by reflection over attributes on settings classes. InitDataBase asks CheckMigration
 * about the user database file and returns at once when it answers true. Otherwise it copies any
 * existing file to a backup folder, recreates the file, and has CreateTables run every table
 * statement and the version row in one transaction. CreateExportDB does the same for a standalone
 * export file, with CreateExportTables choosing tables by settings type. CreateTable turns
 * properties into column text through GetRowQuery and GetTypeForQuery, and appends
 * GetForeignKeyQuery constraints after the columns.
 */
using SettingsDB.Attributes;
using Aura.Models.Enums;
using SettingsDB.Enums;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using SettingsDB.Settings.ProjectSettings;
using SettingsDB.ValueGeneric;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Data.SQLite;
using LM.Enums;

namespace SettingsDB.DataBase
{
    /// <summary>
    /// The class keeps no state: each method either opens its own connection from a path or
    /// connection string, or works on a caller's command and its connection.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class InitialDataBase
    {
        /// <summary>
        /// Returns true only when sqlite_master lists a table with exactly this name. Any
        /// exception, such as a bad connection string or an unreadable file, also yields false, so
        /// a false result does not tell a missing table apart from a failure.
        /// </summary>
        public static bool CheckExistTable(string tableName, string connectionString)
        {
            var result = false;
            SQLiteDataReader sqlite_datareader;
            try
            {
                using (var connection = new SQLiteConnection(connectionString))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        // The name is bound as a parameter rather than concatenated, so quotes in
                        // tableName cannot alter the query text.
                        command.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND name=@name;";
                        command.Parameters.AddWithValue("@name", tableName);
                        sqlite_datareader = command.ExecuteReader();
                        while (sqlite_datareader.Read())
                            result = sqlite_datareader["name"].Equals(tableName);
                        sqlite_datareader.Close();
                    }

                    connection.Close();
                }

                return result;
            }
            catch (Exception)
            {
                return false;
            }
        }
        
        /// <summary>
        /// Returns the stored schema version, or -1 when the file is absent, the Version table is
        /// missing, the value is not an integer, or anything else throws.
        /// </summary>
        public static int GetVersion(string path)
        {
            var result = -1;
            try
            {
                var connectionString = $"Data Source={path}";
                // Checked before any connection is opened, so a missing path reports -1 without
                // touching the disk.
                if (!File.Exists(path))
                    return -1;

                SQLiteDataReader sqlite_datareader;

                using (var connection = new SQLiteConnection(connectionString))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = $"SELECT version From Version";
                        sqlite_datareader = command.ExecuteReader();

                        while (sqlite_datareader.Read())
                            result = int.Parse(sqlite_datareader["version"].ToString());

                        sqlite_datareader.Close();
                    }

                    connection.Close();
                }

                return result;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        
        /// <summary>
        /// Returns false for a missing file; otherwise it returns whatever
        /// Migration.Migration.CheckMigration decides for this file's version and versionAura.
        /// Unlike GetVersion, exceptions from opening the file or from the migration check are not
        /// caught here.
        /// </summary>
        public static bool CheckMigration(string path, int versionAura = 0)
        {
            if (!File.Exists(path))
            {
                return false;
            }
            
            bool result;
            using (var connection = new SQLiteConnection($"Data Source={path};Version=3;New=False;Compress=True;"))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    
                    // GetVersion opens a second, separate connection to the same file, and passes
                    // -1 on to the migration check when the version cannot be read.
                    var versionSettings = GetVersion(path);

                    result = Migration.Migration.CheckMigration(command, versionSettings, versionAura);
                }
                connection.Close();
            }

            return result;
        }
        
        /// <summary>
        /// Rebuilds the user settings database unless CheckMigration returns true for the current
        /// file. That call uses the default versionAura of 0.
        /// </summary>
        public static void InitDataBase()
        {
            var pathFile = Path.Combine(Global.CommonApplicationData, Global.BelmetoFolder, Global.AuraFolder, Global.DatabaseUser);
            var backupFolder = Path.Combine(Global.CommonApplicationData, Global.BelmetoFolder, Global.AuraFolder, Global.DatabaseBackupsFolder);

            // When this returns true, the existing file is left exactly as it is and no backup is
            // made.
            if (CheckMigration(pathFile))
                return;
            
            // File.Copy needs the target folder to exist, so it is created first.
            if (!Directory.Exists(backupFolder))
                Directory.CreateDirectory(backupFolder);
            
            if (File.Exists(pathFile))
            {
                // The backup name is built while the old file is still in place, so GetVersion
                // reads the old file's version into the name.
                var fileNew = GetNextFileName(backupFolder, pathFile);
                // The copy must finish before CreateFile below, which creates an empty database
                // file at the same path. Copy does not overwrite, so an existing target would
                // throw; the GUID in the name keeps names distinct.
                File.Copy(pathFile, fileNew);
            }


            SQLiteConnection.CreateFile(pathFile);
            string connectionString = $"Data Source={pathFile};Version=3;New=False;Compress=True;";

            using (var connection = new SQLiteConnection(connectionString))
            {
                connection.Open();
    
                using (var command = connection.CreateCommand())
                {
                    // CreateTables owns the transaction, so a failure leaves the new file without
                    // tables and rethrows to the caller.
                    CreateTables(command);
                }

                connection.Close();
            }
        }
        
        
        /// <summary>
        /// The name is the settings name, then the local time as _yyyy-MM-dd_HH-mm-ss, then an
        /// underscore and the version (-1 if unreadable), then an underscore and a new GUID, then
        /// the settings extension.
        /// </summary>
        private static string GetNextFileName(string folder, string path)
        {
            var now  = DateTime.Now;
            var date = now.ToString("_yyyy-MM-dd_HH-mm-ss");
            var file = $"{Global.UserSettingsName}{date}_{GetVersion(path)}_{Guid.NewGuid()}{Global.FileSettingsExtension}";
            return Path.Combine(folder, file);
        }
        
        /// <summary>
        /// Any file already at path is deleted so the export always starts empty. A T that matches
        /// none of the branches in CreateExportTables gets only the Version table.
        /// </summary>
        public static void CreateExportDB<T>(string path) where T : IBaseSettings
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            SQLiteConnection.CreateFile(path);
            string connectionString = $"Data Source={path};Version=3;New=False;Compress=True;";

            using (var connection = new SQLiteConnection(connectionString))
            {
                connection.Open();
    
                using (var command = connection.CreateCommand())
                {
                    CreateExportTables(command, typeof(T));
                }

                connection.Close();
            }
        }
        
        /// <summary>
        /// Selects tables by type. PrinterSettings gives printer, slot, both extruder tables and
        /// the slot-extruder-material table. ProfileSettings gives composite, plastic, profile and
        /// PM tables. SessionSettings gives the union of those plus its own session, layup, mask
        /// and project tables.
        /// </summary>
        public static void CreateExportTables(SQLiteCommand command, Type type)
        {
            // Setting command.Transaction enlists every later statement, so a failure rolls back
            // the whole set and no partial table list is left.
            var transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;
            try
            {
                if (type == typeof(PrinterSettings) || type == typeof(SessionSettings))
                {
                    command.CommandText = CreateTable(typeof(PrinterSettings));
                    command.ExecuteNonQuery();
                    command.CommandText = CreateTable(typeof(SlotSettings));
                    command.ExecuteNonQuery();
                    command.CommandText = CreateTable(typeof(ExtruderCSettings));
                    command.ExecuteNonQuery();
                    command.CommandText = CreateTable(typeof(ExtruderPSettings));
                    command.ExecuteNonQuery();
                    // SessionSettings skips this here because its own block below creates the same
                    // table.
                    if (type != typeof(SessionSettings))
                    {
                        command.CommandText = CreateTable(typeof(SlotExtruderMaterialSetting));
                        command.ExecuteNonQuery();
                    }
                }

                if (type == typeof(CompositeSettings) || type == typeof(SessionSettings) || type == typeof(ProfileSettings))
                {
                    command.CommandText = CreateTable(typeof(CompositeSettings));
                    command.ExecuteNonQuery();
                }
                

                if (type == typeof(PlasticSettings) || type == typeof(SessionSettings) || type == typeof(ProfileSettings))
                {
                    command.CommandText = CreateTable(typeof(PlasticSettings));
                    command.ExecuteNonQuery();
                }

                if (type == typeof(ProfileSettings) || type == typeof(SessionSettings))
                {
                    command.CommandText = CreateTable(typeof(ProfileSettings));
                    command.ExecuteNonQuery();
                    command.CommandText = CreateTable(typeof(PMSettings));
                    command.ExecuteNonQuery();
                }
                
                if (type == typeof(SessionSettings))
                {
                    command.CommandText = CreateTable(typeof(SlotExtruderMaterialSetting));
                    command.ExecuteNonQuery();

                    command.CommandText = CreateTable(typeof(SessionSettings));
                    command.ExecuteNonQuery();

                    command.CommandText = CreateTable(typeof(EntityWithLayupData));
                    command.ExecuteNonQuery();

                    command.CommandText = CreateTable(typeof(LayupRule));
                    command.ExecuteNonQuery();
                    
                    command.CommandText = CreateTable(typeof(MaskRule));
                    command.ExecuteNonQuery();
                    
                    command.CommandText = CreateTable(typeof(ProjectInfo));
                    command.ExecuteNonQuery();
                }

                // The version row is written inside the transaction, so it is committed only
                // together with the tables.
                SetVersion(command);
                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction.Rollback();
                var str = new StringBuilder();
                str.Append("failed to create export tables ");
                str.AppendLine(e.Message);
                str.AppendLine(e.StackTrace);
                // Rethrown as a plain Exception whose message carries the original message and
                // stack trace text.
                throw new Exception(str.ToString());
            }
        }
        
        /// <summary>
        /// Creates the Version table if absent and inserts one row holding the current database
        /// version. Each call adds another row, and GetVersion then reports the last row it reads.
        /// </summary>
        public static void SetVersion(SQLiteCommand command)
        {
            // The table that GetVersion reads and the migration steps write.
            command.CommandText = "CREATE TABLE IF NOT EXISTS Version (version INTEGER NOT NULL)";
            command.ExecuteNonQuery();
            // int.Parse throws if the configured version is not an integer, so only integer text
            // reaches the SQL string.
            command.CommandText = string.Format("insert into Version (version) values ({0})", int.Parse(Global.AuraCurrentDbVersion));
            command.ExecuteNonQuery();
        }
        
        /// <summary>
        /// Creates the full user database: eleven tables in one transaction, then the version row.
        /// This set includes the recent-projects table, but not the layup, mask and project-info
        /// tables that a session export adds.
        /// </summary>
        public static void CreateTables(SQLiteCommand command)
        {

            var transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;
            try
            {
                command.CommandText = CreateTable(typeof(PrinterSettings));
                command.ExecuteNonQuery();
                command.CommandText = CreateTable(typeof(ExtruderPSettings));
                command.ExecuteNonQuery();
                command.CommandText = CreateTable(typeof(ExtruderCSettings));
                command.ExecuteNonQuery();
                command.CommandText = CreateTable(typeof(SlotSettings));
                command.ExecuteNonQuery();
                command.CommandText = CreateTable(typeof(ProfileSettings));
                command.ExecuteNonQuery();
                command.CommandText = CreateTable(typeof(CompositeSettings));
                command.ExecuteNonQuery();
                command.CommandText = CreateTable(typeof(PlasticSettings));
                command.ExecuteNonQuery();
                command.CommandText = CreateTable(typeof(SlotExtruderMaterialSetting));
                command.ExecuteNonQuery();
                command.CommandText = CreateTable(typeof(PMSettings));
                command.ExecuteNonQuery();
                command.CommandText = CreateTable(typeof(SessionSettings));
                command.ExecuteNonQuery();
                command.CommandText = CreateTable(typeof(RecentProject));
                command.ExecuteNonQuery();
                SetVersion(command);
                transaction.Commit();
            }
            catch (Exception)
            {
                // CommandText is read before rollback to name the failing statement. If
                // CreateTable itself threw, the assignment never happened, so this holds the
                // previous, successful statement instead.
                var nameCommand = command.CommandText.ToString();
                transaction.Rollback();
                throw new Exception($"SQL execution : {nameCommand}, assert");
            }
        }

        /// <summary>
        /// Builds one statement from the type's attributes; tempTable appends TEMP to the table
        /// name. Only properties with DataNameAttribute become columns. Example: an int with Key
        /// and DataName "id" plus a string named "name" on table T give "CREATE TABLE IF NOT EXISTS
        /// T ( id INTEGER PRIMARY KEY,name TEXT NOT NULL )".
        /// </summary>
        public static string CreateTable(Type type, bool tempTable = false)
        {
            string failedName = "";
            string mainRow = "";
            try
            {
                List<PropertyInfo> list = type.GetProperties().ToList();
                // With no TableNameAttribute, the null name concatenates as empty text, leaving
                // just "" or "TEMP".
                string nameTable = type.GetCustomAttribute<TableNameAttribute>()?.ValueName + (tempTable ? "TEMP" : "");
                mainRow = "CREATE TABLE IF NOT EXISTS " + nameTable + " ( ";
                var foreignKeys = string.Empty;
                foreach (var item in list)
                {
                    string name = item.GetCustomAttribute<DataNameAttribute>()?.Value;
                    // Kept so the catch can report the last column name reached; it is null after
                    // a property without DataNameAttribute.
                    failedName = name;
                    string overName = item.GetCustomAttribute<DataNameOverAttribute>()?.Value;
                    Type baseType = item.PropertyType;
                                    
                    if (name != null)
                    {
                        KeyAttribute key = item.GetCustomAttribute<KeyAttribute>();
                        string nameFK = item.GetCustomAttribute<ForeignKeyAttribute>()?.Name;
                        mainRow = mainRow + GetRowQuery(name, overName, baseType, key);

                        if (nameFK != null)
                        {
                            foreignKeys = foreignKeys + GetForeignKeyQuery(name, nameFK);
                        }
                    }
                }

                // Every fragment ends in a comma. Trimming the foreign-key text and then the whole
                // row removes the final comma before " )" is appended.
                foreignKeys = foreignKeys.Trim(' ', ',');
                mainRow = mainRow + foreignKeys;
                mainRow = mainRow.Trim(' ', ',');
                mainRow = mainRow + " )";
            }
            catch (Exception e)
            {
                StringBuilder str = new StringBuilder();
                str.Append("failed at " + failedName);
                str.AppendLine(e.Message);
                str.AppendLine(e.StackTrace);
                throw new Exception(str.ToString());
            }
            return mainRow;
        }

        /// <summary>
        /// A key column gets PRIMARY KEY with no null clause. Other columns are NULL only when the
        /// type is Nullable&lt;T&gt;, so strings and ValueSimple wrappers come out NOT NULL. An
        /// overName adds a second column of the same SQL type with no null clause, written as "X
        /// REAL ,".
        /// </summary>
        public static string GetRowQuery(string name, string overName, Type propertyType, KeyAttribute key)
        {
            var temp = "";
            if (key != null)
            {
                temp = temp + name + " " +  GetTypeForQuery(propertyType) + " PRIMARY KEY,";
            }
            else
            {
                temp = temp + name + " "+ GetTypeForQuery(propertyType) + " " + ((Nullable.GetUnderlyingType(propertyType)!=null) ? "NULL": "NOT NULL") +",";
            }

            if (overName != null)
            {
                temp = temp + overName + " " + GetTypeForQuery(propertyType) + " " + ",";
            }

            return temp;
        }

        /// <summary>
        /// Matching is by exact type, so a ValueSimple over an enum not listed here, or a nullable
        /// such as int?, is not accepted. Guid? is the only nullable type mapped. Color and
        /// DateTime values are stored as TEXT.
        /// </summary>
        public static string GetTypeForQuery(Type propertyType)
        {
            if (propertyType == typeof(ValueMaxMin<int>) ||
                propertyType == typeof(ValueSimple<KinematicsType>) ||
                propertyType == typeof(ValueSimple<FiberPrintOrder>) ||
                propertyType == typeof(ValueSimple<AnisogridRibPlacement>) ||
                propertyType == typeof(ValueSimple<FiberInfillType>) ||
                propertyType == typeof(ValueSimple<SlotType>) ||
                propertyType == typeof(ValueSimple<MaskType>) ||
                propertyType == typeof(ValueSimple<Aura.Models.Enums.PostprocessorType>) ||
                propertyType == typeof(ValueSimple<InfillType>) ||
                propertyType == typeof(ValueSimple<SupportInfillType>) ||
                propertyType == typeof(ValueSimple<InterfaceSupportInfillType>) ||
                propertyType == typeof(ValueSimple<TreeSupportStyle>) ||
                propertyType == typeof(EditionPackage) ||
                propertyType == typeof(RepeatQuestion) ||
                propertyType == typeof(int))
            {
                return "INTEGER";
            }
            if (propertyType == typeof(Guid) ||
                propertyType == typeof(Guid?) ||
                propertyType == typeof(ValueSimple<string>) ||
                propertyType == typeof(ValueSimple<Color>) ||
                propertyType == typeof(DateTime) ||
                propertyType == typeof(string))
            {
                return "TEXT";
            }

            if (propertyType == typeof(ValueMaxMin<double>) ||
                propertyType == typeof(double))
            {
                return "REAL";
            }
            if (propertyType == typeof(ValueSimple<bool>) ||
                propertyType == typeof(bool))
            {
                return "BOOLEAN";
            }

            // The bare exception is caught in CreateTable, which adds the column name to the
            // message.
            throw new Exception();
        }
        
        /// <summary>
        /// Always references the id column of the target table: ("col", "Other") gives "FOREIGN KEY
        /// (col) REFERENCES Other(id),", with the trailing comma left for CreateTable to trim.
        /// </summary>
        public static string GetForeignKeyQuery(string columnName, string foreignKeyName)
        {
            return "FOREIGN KEY (" + columnName + ") REFERENCES " + foreignKeyName + "(id),";
        }
    }
}

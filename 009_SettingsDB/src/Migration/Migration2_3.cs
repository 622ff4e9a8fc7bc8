/*
 * Step 2→3 runs in one transaction. It drops M_SyncCorrectSettings, then runs the
 * ScriptInsertTable of each of four AC_ControlSchema tables, but only when CheckExistTable returns
 * true for that table. This step creates no tables. It records version 3 and commits, or rolls
 * back and returns false on any exception.
 */
using System;
using System.Data.SQLite;
using static SettingsDB.Dtable;
using static SettingsDB.DataBase.InitialDataBase;

namespace SettingsDB.Migration
{
    public class Migration2_3
    {
        public static bool Up(ref int version, SQLiteCommand command)
        {
            var transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;
            try
            {
                // The drop runs first and regardless of the checks below.
                command.CommandText = DSQL.DropTable(M_SyncCorrectSettings.Shortname);
                command.ExecuteNonQuery();

                // The four checks are independent, so each table is seeded or skipped on its own
                // result.
                if (CheckExistTable(AC_ControlSchemaConfig.Shortname, command.Connection.ConnectionString))
                {
                    command.CommandText = AC_ControlSchemaConfig.ScriptInsertTable();
                    command.ExecuteNonQuery();
                }
                if (CheckExistTable(AC_ControlSchemaPatternSetting.Shortname, command.Connection.ConnectionString))
                {
                    command.CommandText = AC_ControlSchemaPatternSetting.ScriptInsertTable();
                    command.ExecuteNonQuery();
                }
                if (CheckExistTable(AC_ControlSchemaMaterialSet.Shortname, command.Connection.ConnectionString))
                {
                    command.CommandText = AC_ControlSchemaMaterialSet.ScriptInsertTable();
                    command.ExecuteNonQuery();
                }
                if (CheckExistTable(AC_ControlSchemaCustomRemark.Shortname, command.Connection.ConnectionString))
                {
                    command.CommandText = AC_ControlSchemaCustomRemark.ScriptInsertTable();
                    command.ExecuteNonQuery();
                }

                // The version is recorded inside the same transaction as the data changes, so both
                // are committed or discarded together.
                command.CommandText = DSQL.SQLiteMasterInsert(3);
                command.ExecuteNonQuery();
                command.CommandText = DSQL.DeleteSQLiteMaster(3);
                command.ExecuteNonQuery();
                transaction.Commit();
                version = 3;
            }
            catch (Exception ex)
            {
                // The rollback also undoes the drop above.
                transaction.Rollback();
                return false;
            }

            return true;
        }
    }
}

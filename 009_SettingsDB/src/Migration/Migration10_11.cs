/*
 * Step 10→11 runs in one transaction. It creates the AppPenColorConfig table, seeds it when
 * InitialDataBase.CheckExistTable returns true, records version 11 through the DSQL helpers, and
 * commits. Any exception rolls everything back and returns false, leaving the version unchanged.
 */
using SettingsDB.DataBase;
using System;
using System.Data.Common;
using System.Data.SQLite;
using static SettingsDB.Dtable;

namespace SettingsDB.Migration
{
    public class Migration10_11
    {

        public static bool Up(ref int version, SQLiteCommand command)
        {
            // The transaction is attached to the shared command, so every statement below is part
            // of it.
            var transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;
            try
            {
                // The table is created without a check; only the seeding depends on
                // CheckExistTable.
                command.CommandText = SDB.Create(AppPenColorConfig);
                command.ExecuteNonQuery();

                if (InitialDataBase.CheckExistTable(AppPenColorConfig.Shortname, command.Connection.ConnectionString))
                {
                    command.CommandText = AppPenColorConfig.ScriptInsertTable();
                    command.ExecuteNonQuery();
                }

                command.CommandText = DSQL.SQLiteMasterInsert(11);
                command.ExecuteNonQuery();
                command.CommandText = DSQL.DeleteSQLiteMaster(11);
                command.ExecuteNonQuery();
                transaction.Commit();
                // The ref version is raised only after a successful commit, so the caller never
                // sees 11 for a rolled-back step.
                version = 11;
            }
            catch (Exception ex)
            {
                // The rollback undoes the create, the seed and the version records together.
                transaction.Rollback();
                return false;
            }

            return true;
        }
    }
}

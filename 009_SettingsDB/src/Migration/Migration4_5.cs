/*
 * Step 4→5 runs in one transaction. It drops M_Disableds. If CheckExistTable returns true for
 * M_CompenstatedOffsets, it creates and seeds that table, then runs three factory-built scripts
 * and three statements from EmbeddedResources. A second check, on a table name that is itself read
 * from EmbeddedResources, gates four more resource statements. It records version 5 and commits;
 * any exception rolls back and returns false.
 */
using SettingsDB.DataBase;
using System;
using System.Data.SQLite;
using System.Text;
using static SettingsDB.DataBase.InitialDataBase;
using static SettingsDB.Dtable;

namespace SettingsDB.Migration
{
    public class Migration4_5
    {
        public static bool Up(ref int version, SQLiteCommand command)
        {
            var transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;
            try
            {
                // The drop runs first and regardless of both checks.
                command.CommandText = DSQL.DropTable(M_Disableds.Shortname);
                command.ExecuteNonQuery();

                if (CheckExistTable(M_CompenstatedOffsets.Shortname, command.Connection.ConnectionString))
                {
                    // Create comes first so that the ScriptInsertTable seed and the three factory
                    // scripts have a table to write to.
                    command.CommandText = SDB.Create(M_CompenstatedOffsets);
                    command.ExecuteNonQuery();
                    command.CommandText = M_CompenstatedOffsets.ScriptInsertTable();
                    command.ExecuteNonQuery();
                    // The standard, advance and calibration scripts run in that order, each as its
                    // own ExecuteNonQuery.
                    command.CommandText = M_CompenstatedOffsetsFactory.createStandard();
                    command.ExecuteNonQuery();
                    command.CommandText = M_CompenstatedOffsetsFactory.createAdvance();
                    command.ExecuteNonQuery();
                    command.CommandText = M_CompenstatedOffsetsFactory.createCalibration();
                    command.ExecuteNonQuery();
                    // These three statements come from the embedded resources and run after the
                    // factory scripts, inside the same transaction.
                    command.CommandText = EmbeddedResources.GetString(46669);
                    command.ExecuteNonQuery();
                    command.CommandText = EmbeddedResources.GetString(45514);
                    command.ExecuteNonQuery();
                    command.CommandText = EmbeddedResources.GetString(47135);
                    command.ExecuteNonQuery();
                }
                // The name checked here is read from the embedded resources rather than taken from
                // a Dtable property. This check is independent of the first one, so either block
                // may run alone.
                if (CheckExistTable(EmbeddedResources.GetString(47030), command.Connection.ConnectionString))
                {
                    // Four statements from the embedded resources run in this fixed order. If any
                    // one throws, the whole step is rolled back.
                    command.CommandText = EmbeddedResources.GetString(46920);
                    command.ExecuteNonQuery();
                    command.CommandText = EmbeddedResources.GetString(58638);
                    command.ExecuteNonQuery();
                    command.CommandText = EmbeddedResources.GetString(58696);
                    command.ExecuteNonQuery();
                    command.CommandText = EmbeddedResources.GetString(58708);
                    command.ExecuteNonQuery();
                }


                command.CommandText = DSQL.SQLiteMasterInsert(5);
                command.ExecuteNonQuery();
                command.CommandText = DSQL.DeleteSQLiteMaster(5);
                command.ExecuteNonQuery();
                transaction.Commit();
                // Set only after the commit, so a failed step leaves the caller at version 4.
                version = 5;
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                return false;
            }

            return true;
        }
    }
}

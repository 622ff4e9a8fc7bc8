/*
 * Step 3→4 runs in one transaction. It drops the A_PageCoreDisplay table. If CheckExistTable
 * returns true for M_AlignMentSystemConfig, it creates that table, inserts two rows built by its
 * factory, and creates the W1_RemarksDate and M_UVLampsStatus tables without data. It then records
 * version 4 and commits; any exception rolls back and returns false.
 */
using SettingsDB.Helpers;
using System;
using System.Data.SQLite;
using static SettingsDB.DataBase.InitialDataBase;
using static SettingsDB.Dtable;

namespace SettingsDB.Migration
{
    public class Migration3_4
    {
        public static bool Up(ref int version, SQLiteCommand command)
        {
            var transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;
            try
            {
                // The table name for the drop comes from ShortTable, and the drop happens
                // regardless of the check.
                command.CommandText = DSQL.DropTable(A_PageCoreDisplay.ShortTable);
                command.ExecuteNonQuery();

                if (CheckExistTable(M_AlignMentSystemConfig.Shortname, command.Connection.ConnectionString)) {

                    command.CommandText = SDB.Create(M_AlignMentSystemConfig);
                    command.ExecuteNonQuery();
                    // The two generated insert texts are joined into one CommandText and sent in a
                    // single ExecuteNonQuery; the createPower row comes before the createAlight
                    // row.
                    command.CommandText = M_AlignMentSystemConfigFactory.CreateDataInsert(M_AlignMentSystemConfigFactory.createPower())
                        + M_AlignMentSystemConfigFactory.CreateDataInsert(M_AlignMentSystemConfigFactory.createAlight());
                    command.ExecuteNonQuery();
                    // These two tables are created empty; no insert follows them in this step.
                    command.CommandText = SDB.Create(W1_RemarksDate);
                    command.ExecuteNonQuery();
                    command.CommandText = SDB.Create(M_UVLampsStatus);
                    command.ExecuteNonQuery();
                }

                command.CommandText = DSQL.SQLiteMasterInsert(4);
                command.ExecuteNonQuery();
                command.CommandText = DSQL.DeleteSQLiteMaster(4);
                command.ExecuteNonQuery();
                transaction.Commit();
                // Set only after the commit succeeds.
                version = 4;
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

/*
 * Step 12→13 runs in one transaction. It drops M_CompenstatedOffsets, which step 4_5 created and
 * seeded. If CheckExistTable returns true for M_Compensation_P2PPrecisionSettings, it recreates
 * that table and four more, then records version 13 and commits. An exception rolls back every
 * statement and returns false.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using static SettingsDB.Dtable;
using static SettingsDB.DataBase.InitialDataBase;

namespace SettingsDB.Migration
{
    public class Migration12_13
    {

        public static bool Up(ref int version, SQLiteCommand command)
        {
            var transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;
            try
            {
                // The drop is unconditional. If the check below is false, the table is not
                // recreated in this step.
                command.CommandText = DSQL.DropTable(M_CompenstatedOffsets.Shortname);
                command.ExecuteNonQuery();

                if (CheckExistTable(M_Compensation_P2PPrecisionSettings.Shortname,command.Connection.ConnectionString))
                {
                    // Here M_CompenstatedOffsets is recreated without any insert, so none of the
                    // rows seeded in step 4_5 are written again.
                    command.CommandText = SDB.Create(M_CompenstatedOffsets);
                    command.ExecuteNonQuery();
                    command.CommandText = SDB.Create(M_Compensation_P2PPrecisionSettings);
                    command.ExecuteNonQuery();
                    command.CommandText = SDB.Create(M2_FunctionSets);
                    command.ExecuteNonQuery();
                    // M2_FunctionSets is the only table in this block that is seeded; the two
                    // cut-test parameter tables are created empty.
                    command.CommandText = M2_FunctionSets.ScriptInsertTable();
                    command.ExecuteNonQuery();
                    command.CommandText = SDB.Create(M3_CutTestParameterLString);
                    command.ExecuteNonQuery();
                    command.CommandText = SDB.Create(M3_CutTestParameterRString);
                    command.ExecuteNonQuery();
                }
                command.CommandText = DSQL.SQLiteMasterInsert(13);
                command.ExecuteNonQuery();
                command.CommandText = DSQL.DeleteSQLiteMaster(13);
                command.ExecuteNonQuery();
                transaction.Commit();
                // Raised only after the commit, so a failed step leaves the caller at 12.
                version = 13;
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

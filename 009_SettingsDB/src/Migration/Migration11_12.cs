/*
 * Step 11→12 runs in one transaction. It drops the AC_ControlSchemaConfig table, which step 2_3
 * may have seeded. If CheckExistTable returns true for AC_ControlDrawingRule, it creates and seeds
 * five tables: the drawing rule, its L and R tool-string tables, the consts and Marks. If the
 * LocateCenter check returns true, it creates that table and runs a statement stored in
 * EmbeddedResources. Finally it records version 12 and commits; any exception rolls back and
 * returns false.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.Text;
using static SettingsDB.Dtable;
using static SettingsDB.DataBase.InitialDataBase;

namespace SettingsDB.Migration
{
    public class Migration11_12
    {

        public static bool Up(ref int version, SQLiteCommand command)
        {
            var transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;
            try
            {
                // The drop runs before and regardless of both checks.
                command.CommandText = DSQL.DropTable(AC_ControlSchemaConfig.Shortname);
                command.ExecuteNonQuery();

                // The check for this block uses ShortTable, not the Shortname property used by
                // most other steps.
                if (CheckExistTable(AC_ControlDrawingRule.ShortTable,command.Connection.ConnectionString))
                {
                    // Each Create comes directly before its insert, so every seed statement has
                    // its table available in the same transaction.
                    command.CommandText = SDB.Create(AC_ControlDrawingRule);
                    command.ExecuteNonQuery();
                    command.CommandText = AC_ControlDrawingRule.ScriptInsertTable();
                    command.ExecuteNonQuery();
                    command.CommandText = SDB.Create(AC_ControlDrawingRule_ToolLString);
                    command.ExecuteNonQuery();
                    command.CommandText = AC_ControlDrawingRule_ToolLString.ScriptInsertTable();
                    command.ExecuteNonQuery();
                    command.CommandText = SDB.Create(AC_ControlDrawingRule_ToolRString);
                    command.ExecuteNonQuery();
                    command.CommandText = AC_ControlDrawingRule_ToolRString.ScriptInsertTable();
                    command.ExecuteNonQuery();
                    command.CommandText = SDB.Create(AC_ControlConsts);
                    command.ExecuteNonQuery();
                    command.CommandText = AC_ControlConsts.ScriptInsertTable();
                    command.ExecuteNonQuery();
                    command.CommandText = SDB.Create(Marks);
                    command.ExecuteNonQuery();
                    command.CommandText = Marks.ScriptInsertTable();
                    command.ExecuteNonQuery();
                }
                // This check does not depend on the first one; either block may run without the
                // other.
                if(CheckExistTable(AC_ControlDrawingRule_LocateCenter.ShortTable, command.Connection.ConnectionString))
                {
                    command.CommandText = SDB.Create(AC_ControlDrawingRule_LocateCenter);
                    command.ExecuteNonQuery();
                    // The seed for this table comes from the embedded resources rather than a
                    // ScriptInsertTable method.
                    command.CommandText = EmbeddedResources.GetString(9655);
                    command.ExecuteNonQuery();
                }

                command.CommandText = DSQL.SQLiteMasterInsert(12);
                command.ExecuteNonQuery();
                command.CommandText = DSQL.DeleteSQLiteMaster(12);
                command.ExecuteNonQuery();
                transaction.Commit();
                // Set only after the commit succeeds.
                version = 12;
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

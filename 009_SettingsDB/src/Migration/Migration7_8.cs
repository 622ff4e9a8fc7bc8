using SettingsDB.DataBase;
using SettingsDB.Helpers;
using System;
using System.Data.SQLite;

namespace SettingsDB.Migration
{
    public class Migration7_8
    {
        public static bool Up(ref int version, SQLiteCommand command)
        {
            var transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;
            try
            {
                command.CommandText = @" ALTER TABLE common 
ADD COLUMN isEnableCalculateRestRatioFromScan INTEGER NOT NULL DEFAULT 0;";
                command.ExecuteNonQuery();

                // The rename runs only when the old table exists and the new name is free. With no
                // printCondition table, the branch does nothing and only the column and version
                // change.
                if (!InitialDataBase.CheckExistTable("printCondition", command.Connection.ConnectionString))
                {
                }
                else if (!InitialDataBase.CheckExistTable("printConditionCommon", command.Connection.ConnectionString))
                {
                    command.CommandText = @"ALTER TABLE 'printCondition' RENAME TO 'printConditionCommon';";
                    command.ExecuteNonQuery();
                }
                

                command.CommandText = "UPDATE common SET version = 8";
                command.ExecuteNonQuery();
                transaction.Commit();
                version = 8;
            }
            catch (Exception)
            {
                transaction.Rollback();
                return false;
            }

            return true;
        }
    }
}

using SettingsDB.DataBase;
using SettingsDB.Helpers;
using System;
using System.Data.SQLite;

namespace SettingsDB.Migration
{
    public class Migration6_7
    {
        public static bool Up(ref int version, SQLiteCommand command)
        {
            var transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;
            try
            {
                command.CommandText = $@" ALTER TABLE common 
ADD COLUMN defaultScanConditionIndex int DEFAULT 0 ;";
                command.ExecuteNonQuery();

                // The new table's id has no AUTOINCREMENT, so inserts must supply it. Its foreign
                // keys point at printhead and printconditionlimit, which this step does not
                // create.
                if (!InitialDataBase.CheckExistTable("printcondition", command.Connection.ConnectionString))
                {
                    command.CommandText = @"CREATE TABLE printcondition (
  id int(11) NOT NULL
, printHead_id int(11) DEFAULT NULL
, printConditionLimit_id int(11) DEFAULT NULL
, tk varchar(255) DEFAULT NULL
, tg int(11) DEFAULT NULL,
isContainRetryPrintJob int(11) NOT NULL DEFAULT '0', PRIMARY KEY (id), FOREIGN KEY (printHead_id) REFERENCES printhead (id), FOREIGN KEY (printConditionLimit_id) REFERENCES printconditionlimit (id)
);";
                    command.ExecuteNonQuery();
                }

                command.CommandText = "UPDATE common SET version = 7";
                command.ExecuteNonQuery();
                transaction.Commit();
                // Set only after the commit, so a failure leaves the caller's value as it was.
                version = 7;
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

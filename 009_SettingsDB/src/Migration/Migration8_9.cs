using SettingsDB.DataBase;
using SettingsDB.Helpers;
using System;
using System.Data.SQLite;

namespace SettingsDB.Migration
{
    public class Migration8_9
    {
        public static bool Up(ref int version, SQLiteCommand command)
        {
            var transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;
            try
            {
                command.CommandText = @"ALTER TABLE common
ADD COLUMN FilTransShipment INTEGER NOT NULL DEFAULT 1;";
                command.ExecuteNonQuery();

                if (!InitialDataBase.CheckExistTable("printheadmaster", command.Connection.ConnectionString))
                {
                    // The rebuild creates the new shape under a temporary name, copies rows
                    // across, drops the old table and renames the new one, since ALTER TABLE in
                    // SQLite cannot reshape existing columns.
                    command.CommandText = @"CREATE TABLE printheadmaster (
  id int(11) NOT NULL
, idf varchar(255) DEFAULT NULL
, idHead_Adjust varchar(255) DEFAULT NULL
, LotNo varchar(255) DEFAULT NULL
, printcounter int(11) NOT NULL DEFAULT '0'
, usedCount int(11) NOT NULL DEFAULT '0'
, PRIMARY KEY (id)
);";
                    command.ExecuteNonQuery();
                    // Only id and idHead_Adjust carry over. idf and LotNo become NULL, and
                    // printcounter and usedCount take their default 0.
                    command.CommandText = @"INSERT OR REPLACE INTO printheadmaster (
  id
, idHead_Adjust
) SELECT
  id
, idHead_Adjust
FROM printhead;";
                    command.ExecuteNonQuery();
                    // The old table must be dropped before the rename, or the name printhead would
                    // still be taken.
                    command.CommandText = @"DROP TABLE 'printhead';";
                    command.ExecuteNonQuery();

                    command.CommandText = @"ALTER TABLE 'printheadmaster' RENAME TO 'printhead';";
                    command.ExecuteNonQuery();
                }

                if (!InitialDataBase.CheckExistTable("printplanresultdata", command.Connection.ConnectionString))
                {
                    command.CommandText = @"CREATE TABLE printplanresultdata (
  id INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT
, pp_id int(11) DEFAULT NULL
, time_minute int(11) DEFAULT NULL
, date_end text DEFAULT NULL
, LayupMaterial text DEFAULT NULL
, printHead text DEFAULT NULL
, ink_type int(11) DEFAULT NULL
, model_name text DEFAULT NULL
, operator_name text DEFAULT NULL
, printer_name text DEFAULT NULL
, status int(11) DEFAULT NULL DEFAULT '0'
, Result_Ink_NoSearch int(11) DEFAULT NULL DEFAULT '0'
, Result_Ink int(11) DEFAULT NULL DEFAULT '0'
, ErrCounter int(11) DEFAULT NULL DEFAULT '0'
, useScanData int(11) DEFAULT NULL DEFAULT '0'
, restInkRatio int(11) NOT NULL DEFAULT '0'
, PlanType int(11) NOT NULL DEFAULT '1'
, extend long int(11) DEFAULT NULL
, useInk int(11) NOT NULL DEFAULT '0'
, heatedPixel DOUBLE int(11) NOT NULL DEFAULT '0'
, FOREIGN KEY (pp_id) REFERENCES printplan (id)
); ";
                    command.ExecuteNonQuery();
                    // Each printplan row's id goes into both id and pp_id, so result row 5 points
                    // back at plan 5. ink_type stays NULL, and useInk and heatedPixel take their
                    // default 0, because none of them is copied.
                    command.CommandText = @" INSERT INTO printplanresultdata (
  id
, pp_id
, time_minute
, date_end
, LayupMaterial
, printHead
, model_name
, operator_name
, printer_name
, status
, Result_Ink_NoSearch
, Result_Ink
, ErrCounter
, useScanData
, restInkRatio
, PlanType
, extend
)
SELECT
  id
, id
, time_minute
, date_end
, LayupMaterial
, printHead
, model_name
, operator_name
, printer_name
, status
, Result_Ink_NoSearch
, Result_Ink
, ErrCounter
, useScanData
, restInkRatio
, PlanType
, extend
FROM printplan;";
                    command.ExecuteNonQuery();
                }

                command.CommandText = "UPDATE common SET version = 9";
                command.ExecuteNonQuery();
                transaction.Commit();
                version = 9;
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

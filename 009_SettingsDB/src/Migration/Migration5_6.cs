/*
 * Moves the settings database from version 5 to 6. It adds a column to common, creates and seeds
 * materialmaster when that table is absent, then records version 6, all in one transaction. On any
 * exception every statement is rolled back and false is returned. The caller's version changes
 * only after the commit succeeds.
 */
using SettingsDB.DataBase;
using SettingsDB.Helpers;
using System;
using System.Data.SQLite;

namespace SettingsDB.Migration
{
    public class Migration5_6
    {
        public static bool Up(ref int version, SQLiteCommand command)
        {
            var transaction = command.Connection.BeginTransaction();
            // Attaching the transaction to the command puts every statement below inside it, so
            // the rollback undoes the column, the table and the version update together.
            command.Transaction = transaction;
            try
            {
                command.CommandText = $@" ALTER TABLE common 
ADD COLUMN enableAutoFanBlowerSelectForQualityPrint INTEGER ;";
                command.ExecuteNonQuery();

                // An existing materialmaster is left with its rows as they are; only the new
                // column and the version change then.
                if (!InitialDataBase.CheckExistTable("materialmaster", command.Connection.ConnectionString))
                {
                    command.CommandText = @"CREATE TABLE materialmaster (
  id INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT
, materialName varchar(255) NOT NULL
, materialTypeMaster_id int(11) NOT NULL
, materialCategoryMaster_id int(11) NOT NULL
, Idf varchar(100)
, Adhesion_Type varchar(100)
, Releasable_time_minute float NOT NULL DEFAULT 0
, For_Slip_Sheet tinyint(1) DEFAULT 0
, For_PE_Film tinyint(1) DEFAULT 0
, With_Protect tinyint(1) DEFAULT 0
, Amount_You_Can_Print int(11) DEFAULT -1
, FOREIGN KEY (materialTypeMaster_id) REFERENCES materialtypemaster (id) ON DELETE CASCADE
, FOREIGN KEY (materialCategoryMaster_id) REFERENCES materialcategorymaster (id)
); ";
                    command.ExecuteNonQuery();

                    // The insert names no columns, so each tuple must give all eleven values in
                    // the table's column order. Ids 0 to 13 are given explicitly; with
                    // AUTOINCREMENT, the next row inserted without an id gets 14.
                    command.CommandText = "INSERT INTO materialmaster VALUES ";
                    command.CommandText += @" (0, 'レーザー溶着シート', 1, 1, NULL, NULL, 10080, 0, 0, 0, -1) ";
                    command.CommandText += @", (1, '単紙（70kg）', 1, 2, NULL, NULL, 0, 0, 0, 0, -1) ";
                    // An explicit NULL is stored as NULL rather than the column's DEFAULT -1, so
                    // these rows differ from the rows that pass -1.
                    command.CommandText += @", (2, '金箔2つ折り', 1, 3, NULL, NULL, 0, 1, 0, 0, NULL) ";
                    command.CommandText += @", (3, '金箔3つ折り', 1, 3, NULL, NULL, 0, 1, 0, 0, NULL) ";
                    command.CommandText += @", (4, 'VPシート', 1, 3, NULL, NULL, 0, 0, 0, 0, -1) ";
                    command.CommandText += @", (5, '銀箔2つ折り', 2, 3, NULL, NULL, 0, 1, 0, 0, NULL) ";
                    command.CommandText += @", (6, '銀箔3つ折り', 2, 3, NULL, NULL, 0, 1, 0, 0, NULL) ";
                    command.CommandText += @", (7, '銀箔3つ折り（1mm突き合わせ）', 2, 3, NULL, NULL, 0, 1, 0, 0, NULL) ";
                    command.CommandText += @", (8, 'プラシートライト3つ折り', 1, 3, NULL, NULL, 0, 1, 0, 0, -1) ";
                    command.CommandText += @", (9, '真空シート', 1, 4, NULL, NULL, 0, 0, 0, 0, -1) ";
                    command.CommandText += @", (10, 'メッシュ', 1, 4, NULL, NULL, 0, 0, 0, 0, -1) ";
                    command.CommandText += @", (11, 'HB用（文字多い）', 1, 4, NULL, NULL, 0, 0, 0, 0, NULL) ";
                    command.CommandText += @", (12, '黒フェルト', 1, 4, NULL, NULL, 0, 0, 0, 0, NULL) ";
                    command.CommandText += @", (13, '赤紙', 1, 4, NULL, NULL, 0, 0, 0, 0, NULL) ";
                    command.ExecuteNonQuery();
                }

                command.CommandText = "UPDATE common SET version = 6";
                command.ExecuteNonQuery();
                transaction.Commit();
                version = 6;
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

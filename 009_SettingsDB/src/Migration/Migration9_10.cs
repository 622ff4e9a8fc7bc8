using SettingsDB.DataBase;
using SettingsDB.Helpers;
using System;
using System.Data.SQLite;

namespace SettingsDB.Migration
{
    public class Migration9_10
    {
        public static bool Up(ref int version, SQLiteCommand command)
        {
            var transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;
            try
            {
                // Two ALTER statements share one CommandText; System.Data.SQLite runs each
                // statement of the text in order within a single ExecuteNonQuery. Existing common
                // rows receive 1 and 50 through the NOT NULL defaults.
                command.CommandText = @" ALTER TABLE common 
ADD COLUMN enable_sg_data_correct INTEGER NOT NULL DEFAULT 1;

ALTER TABLE common 
ADD COLUMN sg_correct_data_count INTEGER NOT NULL DEFAULT 50; ";
                command.ExecuteNonQuery();
                
                // The absence of highcapa is the only guard for this whole block, including the
                // materialmaster columns. When highcapa already exists, none of these statements
                // run.
                if (!InitialDataBase.CheckExistTable("highcapa", command.Connection.ConnectionString))
                {
                    command.CommandText = @" ALTER TABLE materialmaster 
ADD COLUMN outerdiameter float NOT NULL DEFAULT 0.0 ; ";
                    command.ExecuteNonQuery();
                    command.CommandText = @" ALTER TABLE materialmaster 
ADD COLUMN printableDiameter float NOT NULL DEFAULT 0.0 ; ";
                    command.ExecuteNonQuery();

                    // Settings are stored as rows: type names the entry and name holds its value,
                    // as in ('tk','580'). The dpi rows instead use name as a label and keep three
                    // numbers in x, y and z, e.g. 'A' with 600, 600, 600.
                    command.CommandText = @" CREATE TABLE IF NOT EXISTS highcapa (
  id INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT
, `type` varchar(32) DEFAULT NULL
, `name` varchar(32) DEFAULT NULL,
x int(11) DEFAULT NULL,
y int(11) DEFAULT NULL,
z int(11) DEFAULT NULL); ";
                    command.ExecuteNonQuery();

                    // LIKE with % on both sides matches any PRODUCT_NUMBER containing HighCapa,
                    // ignoring ASCII case, so the rows inserted next do not sit beside older
                    // copies of themselves.
                    command.CommandText = @"DELETE FROM optimizepreference
WHERE PRODUCT_NUMBER like '%HighCapa%' ;
DELETE FROM movablebarcodelength
WHERE PRODUCT_NUMBER like '%HighCapa%';";
                    command.ExecuteNonQuery();

                    // Each product number gets one row per preference name, with NULL marking an
                    // unset bound or flag. A name may repeat, as Quality does with lower values 3
                    // and 4 for one product. The single movablebarcodelength row spans 0 to 65.08,
                    // with all twenty nozzle columns set to 10.
                    command.CommandText = @"INSERT INTO optimizepreference (
PRODUCT_NUMBER,
PREFERENCE_NAME,
LOWERVALUE,
UPPERVALUE,
ENABLE
)
VALUES
('HighCapaAxonReset','Accuracy',NULL,NULL,NULL),
('HighCapaAxonReset','AirflowVolume',NULL,NULL,NULL),
('HighCapaAxonReset','EffectStrength',50,60,NULL),
('HighCapaAxonReset','NozzleWiping',30,NULL,NULL),
('HighCapaAxonReset','Quality',NULL,NULL,NULL),
('HighCapaAxonReset','WaitTime',NULL,NULL,NULL),
('LabelflashAgilis1','Accuracy',NULL,NULL,NULL),
('LabelflashAgilis1','AirflowVolume',NULL,NULL,NULL),
('LabelflashAgilis1','EffectStrength',50,60,NULL),
('LabelflashAgilis1','NozzleWiping',30,NULL,NULL),
('LabelflashAgilis1','Quality',3,NULL,1),
('LabelflashAgilis1','Quality',4,NULL,1),
('LabelflashAgilis1','WaitTime',NULL,NULL,NULL),
('LabelflashAgilis2','Accuracy',NULL,NULL,NULL),
('LabelflashAgilis2','AirflowVolume',NULL,NULL,NULL),
('LabelflashAgilis2','EffectStrength',50,60,NULL),
('LabelflashAgilis2','NozzleWiping',30,NULL,NULL),
('LabelflashAgilis2','Quality',NULL,NULL,NULL),
('LabelflashAgilis2','WaitTime',NULL,NULL,NULL),
('LabelflashSiena','Accuracy',NULL,NULL,NULL),
('LabelflashSiena','AirflowVolume',10,100,NULL),
('LabelflashSiena','EffectStrength',50,60,NULL),
('LabelflashSiena','NozzleWiping',30,NULL,NULL),
('LabelflashSiena','Quality',5,NULL,1),
('LabelflashSiena','WaitTime',NULL,NULL,NULL),
('LuxBlue','Accuracy',NULL,NULL,NULL),
('LuxBlue','AirflowVolume',10,100,NULL),
('LuxBlue','EffectStrength',50,60,NULL),
('LuxBlue','NozzleWiping',NULL,NULL,NULL),
('LuxBlue','Quality',3,NULL,0),
('LuxBlue','Quality',7,NULL,1),
('LuxBlue','WaitTime',NULL,NULL,NULL),
('LuxFly7','Accuracy',NULL,NULL,NULL),
('LuxFly7','AirflowVolume',NULL,NULL,NULL),
('LuxFly7','EffectStrength',NULL,NULL,NULL),
('LuxFly7','NozzleWiping',30,NULL,NULL),
('LuxFly7','Quality',NULL,NULL,NULL),
('LuxFly7','WaitTime',NULL,NULL,NULL),
('LuxLabel7','Accuracy',NULL,NULL,NULL),
('LuxLabel7','AirflowVolume',10,100,NULL),
('LuxLabel7','EffectStrength',50,60,NULL),
('LuxLabel7','NozzleWiping',NULL,NULL,NULL),
('LuxLabel7','Quality',8,NULL,1),
('LuxLabel7','WaitTime',NULL,NULL,NULL),
('LuxRed','Accuracy',NULL,NULL,NULL),
('LuxRed','AirflowVolume',10,100,NULL),
('LuxRed','EffectStrength',50,60,NULL),
('LuxRed','NozzleWiping',NULL,NULL,NULL),
('LuxRed','Quality',3,NULL,0),
('LuxRed','Quality',5,NULL,1),
('LuxRed','WaitTime',NULL,NULL,NULL),
('LuxWing','Accuracy',NULL,NULL,NULL),
('LuxWing','AirflowVolume',10,100,NULL),
('LuxWing','EffectStrength',50,60,NULL),
('LuxWing','NozzleWiping',NULL,NULL,NULL),
('LuxWing','Quality',3,NULL,0),
('LuxWing','Quality',4,NULL,1),
('LuxWing','WaitTime',NULL,NULL,NULL),
('Mars2isuzu','Accuracy',NULL,NULL,NULL),
('Mars2isuzu','AirflowVolume',NULL,NULL,NULL),
('Mars2isuzu','EffectStrength',50,60,NULL),
('Mars2isuzu','NozzleWiping',30,NULL,NULL),
('Mars2isuzu','Quality',5,NULL,1),
('Mars2isuzu','WaitTime',NULL,NULL,NULL);

INSERT INTO movablebarcodelength (
PRODUCT_NUMBER,
QUALITY,
LOWERLENGTH,
UPPERLENGTH,
DEADVALUE,
NOZZLE1,
NOZZLE2,
NOZZLE3,
NOZZLE4,
NOZZLE5,
NOZZLE6,
NOZZLE7,
NOZZLE8,
NOZZLE9,
NOZZLE10,
NOZZLE11,
NOZZLE12,
NOZZLE13,
NOZZLE14,
NOZZLE15,
NOZZLE16,
NOZZLE17,
NOZZLE18,
NOZZLE19,
NOZZLE20
)
VALUES
('HighCapaAxonReset',1,0,65.08,4,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10);

";
                    command.ExecuteNonQuery();

                    // name is a varchar column with text affinity, so numeric values such as '15'
                    // and '24.7' are stored as text.
                    command.CommandText = @"INSERT INTO highcapa (
type,
name,
x,y,z
)
VALUES
('dpi','A',600,600,600),
('dpi','B',900,900,900),
('dpi','C',1200,0,0),
('name','ジェスマール',NULL,NULL,NULL),
('description','Jetmark',NULL,NULL,NULL),
('nozzle_start','0',NULL,NULL,NULL),
('nozzle_end','15',NULL,NULL,NULL),
('tk','580',NULL,NULL,NULL),
('tg','1140',NULL,NULL,NULL),
('sunerh','1470',NULL,NULL,NULL),
('maxlength','30',NULL,NULL,NULL),
('topNozzleFixedLen','0',NULL,NULL,NULL),
('maxBarcodeLength','25',NULL,NULL,NULL),
('movableNozzleLength','3',NULL,NULL,NULL),
('nozzleCount','20',NULL,NULL,NULL),
('baseNozzleX','24.7',NULL,NULL,NULL),
('baseNozzleY','6940',NULL,NULL,NULL),
('baseNozzleMinX','181.05',NULL,NULL,NULL),
('baseNozzleMaxX','191.447',NULL,NULL,NULL),
('maxScanCount','300',NULL,NULL,NULL),
('printableDiameter','140',NULL,NULL,NULL),
('defaultNozzleY','6940',NULL,NULL,NULL);";
                    command.ExecuteNonQuery();
                }

                // This sits outside the highcapa check, so it runs whether or not the seeding
                // above happened.
                command.CommandText = "UPDATE common SET version = 10";
                command.ExecuteNonQuery();
                transaction.Commit();
                version = 10;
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

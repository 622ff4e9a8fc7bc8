/*
 * Upgrades a SQLite settings database to the program's schema version by running numbered step
 * migrations in order. CheckMigration compares the stored version with the program version and
 * either accepts it, refuses it, or hands off to Up. Up climbs a fixed ladder of steps, each a
 * class whose Up method runs in its own transaction and raises the shared version counter through
 * a ref parameter. All steps reuse the caller's SQLiteCommand and its connection.
 */
using System;
using System.Data.SQLite;

namespace SettingsDB.Migration
{
    public class Migration
    {
        /// <summary>
        /// versionSQL is the version stored in the database; versionProgram is the version this
        /// build expects, and 0 means "read it from Global".
        /// </summary>
        public static bool CheckMigration(SQLiteCommand command,int versionSQL,int versionProgram=0)
        {
            // 0 works as a sentinel, so a caller cannot ask for program version 0 explicitly;
            // Int32.Parse throws if the global string is not an integer.
            if(versionProgram==0)
            {
                versionProgram = Int32.Parse(Global.AuraCurrentDbVersion);
            }

            while (true)
            {
                if (versionProgram == versionSQL)
                    return true;

                else if (versionSQL > versionProgram)
                {
                    // A database newer than the program is not downgraded; the caller receives
                    // false and nothing is executed.
                    return false;
                }
                else if (versionProgram > versionSQL)
                {
                    // Example: stored 10 and program 18 reach this branch, and the result of the
                    // whole ladder is returned.
                    return Migration.Up(versionSQL, versionProgram, command);
                }
                else
                    break;
            }


            return true;
        }
        /// <summary>
        /// Each guard runs a step only while versionSql is below that step's target. Example:
        /// starting at 10, the guards for 3 to 10 are skipped, then 10_11 through 17_18 run in turn
        /// and versionSql ends at 18. The ladder is not limited by versionProgram; it climbs as far
        /// as the last step, and the final comparison decides the result.
        /// </summary>
        public static bool Up(int versionSql,int versionProgram,SQLiteCommand command)
        {
            if (versionSql < 3)
            {
                // Every step commits its own transaction, so steps that finished before a failing
                // one stay applied; the next call resumes from the version they recorded.
                if ((Migration2_3.Up(ref versionSql, command)) == false)
                    return false;
            }
            if (versionSql < 4)
            {
                if ((Migration3_4.Up(ref versionSql, command)) == false)
                    return false;
            }
            if (versionSql < 5)
            {
                if ((Migration4_5.Up(ref versionSql, command)) == false)
                    return false;
            }
            if (versionSql < 6)
            {
                if ((Migration5_6.Up(ref versionSql, command)) == false)
                    return false;
            }
            if (versionSql < 7)
            {
                if ((Migration6_7.Up(ref versionSql, command)) == false)
                    return false;
            }
            if (versionSql < 8)
            {
                if ((Migration7_8.Up(ref versionSql, command)) == false)
                    return false;
            }
            if (versionSql < 9)
            {
                if ((Migration8_9.Up(ref versionSql, command)) == false)
                    return false;
            }
            if (versionSql < 10)
            {
                if ((Migration9_10.Up(ref versionSql, command)) == false)
                    return false;
            }
            if (versionSql < 11)
            {
                if ((Migration10_11.Up(ref versionSql, command)) == false)
                    return false;
            }
            if (versionSql < 12)
            {
                if ((Migration11_12.Up(ref versionSql, command)) == false)
                    return false;
            }
            if (versionSql < 13)
            {
                if ((Migration12_13.Up(ref versionSql, command)) == false)
                    return false;
            }
            if (versionSql < 14)
            {
                if ((Migration13_14.Up(ref versionSql, command)) == false)
                    return false;
            }
            if (versionSql < 15)
            {
                if ((Migration14_15.Up(ref versionSql, command)) == false)
                    return false;
            }
            if (versionSql < 16)
            {
                if ((Migration15_16.Up(ref versionSql, command)) == false)
                    return false;
            }
            if (versionSql < 17)
            {
                if ((Migration16_17.Up(ref versionSql, command)) == false)
                    return false;
            }
            // A new step has to be added as a further guard after this one, keeping ascending
            // order, so that versions chain correctly.
            if (versionSql < 18)
            {
                if ((Migration17_18.Up(ref versionSql, command)) == false)
                    return false;
            }

            // Returns true only if the ladder stopped exactly at the expected version. For
            // example, if it reached 18 while the program expects 15, the result is false.
            if (versionSql == versionProgram)
                return true;

            return false;
        }
    }

}

/*
 * Produces SQL text for the migrations from table names alone. A Table turns its name into a
 * quoted identifier and an insert, SDB and DSQL build the create, drop and Version statements, and
 * the two factories hand out a Table or its insert script. Every name goes between double quotes
 * exactly as given, so it has to be a plain identifier like the field names below. Nothing here
 * opens a connection; callers run the strings.
 */
namespace SettingsDB
{
    /// <summary>
    /// The tables that the older migrations (2 to 13) name, and the SQL they build on them. Of
    /// these tables only the names are known: a table is created with its key column, and its
    /// insert script adds one row of column defaults. The version steps write the Version table
    /// that InitialDataBase reads.
    /// </summary>
    public static class Dtable
    {
        /// <summary>
        /// Both Shortname and ShortTable return the name passed to the constructor, unchanged.
        /// </summary>
        public class Table
        {
            public Table(string name)
            {
                Shortname = name;
            }

            public string Shortname { get; }

            public string ShortTable => Shortname;

            public string ScriptInsertTable()
            {
                // DEFAULT VALUES gives each column its declared default; for a table built by
                // SDB.Create that means only a fresh id from AUTOINCREMENT.
                return $"INSERT INTO \"{Shortname}\" DEFAULT VALUES;";
            }
        }

        /// <summary>
        /// Each field passes nameof itself, so the SQL table name equals the field name, e.g.
        /// "AC_ControlConsts"; renaming a field renames the table its SQL touches.
        /// </summary>
        public static readonly Table AC_ControlConsts = new Table(nameof(AC_ControlConsts));
        public static readonly Table AC_ControlDrawingRule = new Table(nameof(AC_ControlDrawingRule));
        public static readonly Table AC_ControlDrawingRule_LocateCenter = new Table(nameof(AC_ControlDrawingRule_LocateCenter));
        public static readonly Table AC_ControlDrawingRule_ToolLString = new Table(nameof(AC_ControlDrawingRule_ToolLString));
        public static readonly Table AC_ControlDrawingRule_ToolRString = new Table(nameof(AC_ControlDrawingRule_ToolRString));
        public static readonly Table AC_ControlSchemaConfig = new Table(nameof(AC_ControlSchemaConfig));
        public static readonly Table AC_ControlSchemaCustomRemark = new Table(nameof(AC_ControlSchemaCustomRemark));
        public static readonly Table AC_ControlSchemaMaterialSet = new Table(nameof(AC_ControlSchemaMaterialSet));
        public static readonly Table AC_ControlSchemaPatternSetting = new Table(nameof(AC_ControlSchemaPatternSetting));
        public static readonly Table A_PageCoreDisplay = new Table(nameof(A_PageCoreDisplay));
        public static readonly Table AppPenColorConfig = new Table(nameof(AppPenColorConfig));
        public static readonly Table M2_FunctionSets = new Table(nameof(M2_FunctionSets));
        public static readonly Table M3_CutTestParameterLString = new Table(nameof(M3_CutTestParameterLString));
        public static readonly Table M3_CutTestParameterRString = new Table(nameof(M3_CutTestParameterRString));
        public static readonly Table M_AlignMentSystemConfig = new Table(nameof(M_AlignMentSystemConfig));
        public static readonly Table M_Compensation_P2PPrecisionSettings = new Table(nameof(M_Compensation_P2PPrecisionSettings));
        public static readonly Table M_CompenstatedOffsets = new Table(nameof(M_CompenstatedOffsets));
        public static readonly Table M_Disableds = new Table(nameof(M_Disableds));
        public static readonly Table M_SyncCorrectSettings = new Table(nameof(M_SyncCorrectSettings));
        public static readonly Table M_UVLampsStatus = new Table(nameof(M_UVLampsStatus));
        public static readonly Table Marks = new Table(nameof(Marks));
        public static readonly Table W1_RemarksDate = new Table(nameof(W1_RemarksDate));

        public static class SDB
        {
            public static string Create(Table table)
            {
                // IF NOT EXISTS lets a repeated migration run without an error, leaving an
                // existing table and its columns as they are.
                return $"CREATE TABLE IF NOT EXISTS \"{table.Shortname}\" (id INTEGER PRIMARY KEY AUTOINCREMENT);";
            }
        }

        public static class DSQL
        {
            public static string DropTable(string name)
            {
                // IF EXISTS lets the drop run when the table is already gone.
                return $"DROP TABLE IF EXISTS \"{name}\";";
            }

            public static string SQLiteMasterInsert(int version)
            {
                // The int is written into the text as digits, so no quoting is needed.
                return $"insert into Version (version) values ({version})";
            }

            /// <summary>
            /// Removes the version rows of the earlier steps, so one row remains.
            /// </summary>
            public static string DeleteSQLiteMaster(int version)
            {
                // With rows 12 and 13 and version 13, row 12 goes and row 13 stays; any duplicate
                // 13 stays as well.
                return $"delete from Version where version <> {version}";
            }
        }

        public static class M_AlignMentSystemConfigFactory
        {
            /// <summary>
            /// createPower and createAlight both return the same shared M_AlignMentSystemConfig
            /// instance.
            /// </summary>
            public static Table createPower() => M_AlignMentSystemConfig;

            public static Table createAlight() => M_AlignMentSystemConfig;

            public static string CreateDataInsert(Table table) => table.ScriptInsertTable();
        }

        public static class M_CompenstatedOffsetsFactory
        {
            /// <summary>
            /// All three give the same single-row insert, so each one that is run adds another
            /// default row to M_CompenstatedOffsets.
            /// </summary>
            public static string createStandard() => M_CompenstatedOffsets.ScriptInsertTable();

            public static string createAdvance() => M_CompenstatedOffsets.ScriptInsertTable();

            public static string createCalibration() => M_CompenstatedOffsets.ScriptInsertTable();
        }
    }
}

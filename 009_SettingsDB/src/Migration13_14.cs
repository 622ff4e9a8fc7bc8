/// <summary>
/// Step class for schema version 13 to 14; Migration.Up calls its Up when the stored version is
/// below 14.
/// </summary>
internal class Migration13_14
{
    public static bool Up(ref int version, System.Data.SQLite.SQLiteCommand command)
    {
        version = 14;
        return true;
    }
}

/// <summary>
/// Step class for schema version 14 to 15; Migration.Up calls its Up when the stored version is
/// below 15.
/// </summary>
internal class Migration14_15
{
    public static bool Up(ref int version, System.Data.SQLite.SQLiteCommand command)
    {
        version = 15;
        return true;
    }
}

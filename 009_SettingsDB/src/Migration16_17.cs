/// <summary>
/// Step class for schema version 16 to 17; Migration.Up calls its Up when the stored version is
/// below 17.
/// </summary>
internal class Migration16_17
{
    public static bool Up(ref int version, System.Data.SQLite.SQLiteCommand command)
    {
        version = 17;
        return true;
    }
}

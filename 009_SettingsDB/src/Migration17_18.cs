/// <summary>
/// Step class for schema version 17 to 18; Migration.Up calls its Up when the stored version is
/// below 18.
/// </summary>
internal class Migration17_18
{
    public static bool Up(ref int version, System.Data.SQLite.SQLiteCommand command)
    {
        version = 18;
        return true;
    }
}

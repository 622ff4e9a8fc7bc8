/// <summary>
/// Step class for schema version 15 to 16; Migration.Up calls its Up when the stored version is
/// below 16.
/// </summary>
internal class Migration15_16
{
    public static bool Up(ref int version, System.Data.SQLite.SQLiteCommand command)
    {
        version = 16;
        return true;
    }
}

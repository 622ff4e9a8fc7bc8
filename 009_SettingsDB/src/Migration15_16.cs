/// <summary>
/// Step class for schema version 15 to 16; Migration.Up calls its Up when the stored version is
/// below 16.
/// </summary>
internal class Migration15_16
{
    /// <summary>
    /// This step changes no table; like the steps before it, it records its version.
    /// </summary>
    public static bool Up(ref int version, System.Data.SQLite.SQLiteCommand command)
    {
        var transaction = command.Connection.BeginTransaction();
        command.Transaction = transaction;
        try
        {
            command.CommandText = SettingsDB.Dtable.DSQL.SQLiteMasterInsert(16);
            command.ExecuteNonQuery();
            command.CommandText = SettingsDB.Dtable.DSQL.DeleteSQLiteMaster(16);
            command.ExecuteNonQuery();
            transaction.Commit();
            version = 16;
        }
        catch (System.Exception)
        {
            transaction.Rollback();
            return false;
        }

        return true;
    }
}

/// <summary>
/// Step class for schema version 16 to 17; Migration.Up calls its Up when the stored version is
/// below 17.
/// </summary>
internal class Migration16_17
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
            command.CommandText = SettingsDB.Dtable.DSQL.SQLiteMasterInsert(17);
            command.ExecuteNonQuery();
            command.CommandText = SettingsDB.Dtable.DSQL.DeleteSQLiteMaster(17);
            command.ExecuteNonQuery();
            transaction.Commit();
            version = 17;
        }
        catch (System.Exception)
        {
            transaction.Rollback();
            return false;
        }

        return true;
    }
}

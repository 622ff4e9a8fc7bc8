/// <summary>
/// Step class for schema version 17 to 18; Migration.Up calls its Up when the stored version is
/// below 18.
/// </summary>
internal class Migration17_18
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
            command.CommandText = SettingsDB.Dtable.DSQL.SQLiteMasterInsert(18);
            command.ExecuteNonQuery();
            command.CommandText = SettingsDB.Dtable.DSQL.DeleteSQLiteMaster(18);
            command.ExecuteNonQuery();
            transaction.Commit();
            version = 18;
        }
        catch (System.Exception)
        {
            transaction.Rollback();
            return false;
        }

        return true;
    }
}

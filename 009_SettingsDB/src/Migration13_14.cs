/// <summary>
/// Step class for schema version 13 to 14; Migration.Up calls its Up when the stored version is
/// below 14.
/// </summary>
internal class Migration13_14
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
            command.CommandText = SettingsDB.Dtable.DSQL.SQLiteMasterInsert(14);
            command.ExecuteNonQuery();
            command.CommandText = SettingsDB.Dtable.DSQL.DeleteSQLiteMaster(14);
            command.ExecuteNonQuery();
            transaction.Commit();
            version = 14;
        }
        catch (System.Exception)
        {
            transaction.Rollback();
            return false;
        }

        return true;
    }
}

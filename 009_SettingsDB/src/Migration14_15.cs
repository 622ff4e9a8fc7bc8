/// <summary>
/// Step class for schema version 14 to 15; Migration.Up calls its Up when the stored version is
/// below 15.
/// </summary>
internal class Migration14_15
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
            command.CommandText = SettingsDB.Dtable.DSQL.SQLiteMasterInsert(15);
            command.ExecuteNonQuery();
            command.CommandText = SettingsDB.Dtable.DSQL.DeleteSQLiteMaster(15);
            command.ExecuteNonQuery();
            transaction.Commit();
            version = 15;
        }
        catch (System.Exception)
        {
            transaction.Rollback();
            return false;
        }

        return true;
    }
}

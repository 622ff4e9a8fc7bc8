/*
 * Forwards version lookup, the migration check and export-database creation to the static
 * InitialDataBase methods through virtual instance methods that a subclass can override.
 */
using SettingsDB.Settings;

namespace SettingsDB.DataBase
{
    public class InitialDataBaseWrapper
    {
        public virtual int GetVersion(string path)
        {
            return InitialDataBase.GetVersion(path);
        }

        public virtual bool CheckMigration(string path)
        {
            return InitialDataBase.CheckMigration(path, 0);
        }

        public virtual void CreateExportDB<T>(string path) where T : IBaseSettings
        {
            InitialDataBase.CreateExportDB<T>(path);
        }
    }
}

using System;

namespace SettingsDB
{
    /// <summary>
    /// Folder and file names of the settings store, under the machine-wide application data
    /// folder, and the database version this program writes and migrates to.
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// The machine-wide application data folder that the store's folders sit under (on Linux
        /// .NET gives /usr/share). A program or a test may point it elsewhere before the store is
        /// built.
        /// </summary>
        public static string CommonApplicationData { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        public const string BelmetoFolder = "FiberSlicer";
        public const string AuraFolder = "Slicer";

        public const string UserSettingsName = "UserSettings";
        public const string FileSettingsExtension = ".db";
        public const string DatabaseUser = UserSettingsName + FileSettingsExtension;
        public const string DefaultDatabaseBelmeto = "DefaultSettings" + FileSettingsExtension;
        public const string DatabaseBackupsFolder = "Backups";

        /// <summary>
        /// The last step of the migration chain is Migration17_18.
        /// </summary>
        public const string AuraCurrentDbVersion = "18";

        public const string ExtensionProject = ".auprojx";
        public const string TempProjects = "TempProjects";
        public const string ImportModelsDirectory = "ImportModels";

        public const string SamplesDirectory = "Samples";
        public const string Seeker3SamplesDirectory = "Seeker3";
        public const string ComposerA3SamplesDirectory = "ComposerA3";
        public const string ComposerA4SamplesDirectory = "ComposerA4";
        public const string NeatSamplesDirectory = "Neat";
        public const string ExtSamplesDirectory = "Ext";
        public const string OpenSamplesDirectory = "Open";
        public const string PremiumSamplesDirectory = "Premium";
    }
}

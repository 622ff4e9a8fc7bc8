using System.Globalization;
using System.Threading;
using System.Windows;
using Aura.Managers;
using Aura.Properties;
using LM;
using SettingsDB.DataBase;
using SettingsDB.Factory;
using SettingsDB.StoreManager;

namespace Aura
{
    /// <summary>
    /// The desktop program's start: the store, the licence, the update check and the user's
    /// preferences are made once here and handed to the main window.
    /// </summary>
    public partial class App : Application
    {
        private StoreManager _storeManager;
        private SettingsManager _settingsManager;

        protected override async void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Preferences.Default.LanguageSelected);

            InitialDataBase.InitDataBase();
            var licenseManager = new LicenseManager();
            _storeManager = new StoreManager(new StoreFactory(new AdapterFactory((s, ex) => MessageBox.Show(ex.Message))), licenseManager);

            // The welcome window's header reads UpdateInfo, so the check ends before any window opens.
            var updateManager = new UpdateManager();
            await updateManager.CheckForUpdateAsync();

            _settingsManager = new SettingsManager();
            MainWindow = new MainWindow(licenseManager, _storeManager, updateManager, new HotkeysManager(), _settingsManager);
            MainWindow.Show();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            _storeManager?.ClearTempSettings();
            _storeManager?.ClearTempProjectsFolder();
            _settingsManager?.Save();
            base.OnExit(e);
        }
    }
}

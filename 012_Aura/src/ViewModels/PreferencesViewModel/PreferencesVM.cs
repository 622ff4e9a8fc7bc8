/*
 * Groups the hotkey and general settings view models for the preferences window and offers
 * commands to reset both to defaults or to close the window.
 */
using System.Windows;
using Aura.Managers;
using Aura.Properties;
using Prism.Commands;

namespace Aura.ViewModels.PreferencesViewModel
{
    public class PreferencesVM
    {
        public HotkeysVM HotkeysVM { get; }
        public GeneralSettingsVM GeneralSettingsVM { get; }
        private readonly ISettingsManager _settingsManager;
        public DelegateCommand ResetPreferencesToDefault { get;}
        public DelegateCommand<Window> ExitCommand { get; private set; }

        public PreferencesVM(IHotkeysManager hotkeysManager, ISettingsManager settingsManager)
        {
            HotkeysVM = new HotkeysVM(hotkeysManager);
            GeneralSettingsVM = new GeneralSettingsVM(settingsManager);

            ResetPreferencesToDefault = new DelegateCommand(ResetPreferencesToDefaultExecute, () => true);
            ExitCommand = new DelegateCommand<Window>(ExitCommandExecute, window => true);
            // Assigned after the reset command is built; this works because the command reads the
            // field only when it runs, after the constructor has finished.
            _settingsManager = settingsManager;
        }

        private void ExitCommandExecute(Window window)
        {
            window.Close();
        }

        private void ResetPreferencesToDefaultExecute()
        {
            // Hotkeys are reset and re-read first, then the settings manager resets, and
            // InitOthers runs last on the general settings view model.
            HotkeysVM.ResetToDefaultCommand?.Execute();
            _settingsManager.ResetPreferencesToDefault();
            GeneralSettingsVM.InitOthers();
        }
    }
}

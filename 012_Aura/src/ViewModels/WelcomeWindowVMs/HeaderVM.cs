/*
 * Supplies the welcome window header: the license edition text, the running and available version
 * strings, and an update command. That command opens the update window through the shared welcome
 * window commands.
 */
using Aura.CORE;
using Aura.Managers;
using LM;
using LM.Enums;
using Prism.Commands;
using System;
using GUILib.Localization;

namespace Aura.ViewModels.WelcomeWindowVMs
{
    public class HeaderVM
    {
        WelcomeWindowCommands _wwCommands;
        LicenseManager _licenseManager;

        /// <summary>
        /// Recomputed on every read and never announced, so bindings see license changes only when
        /// they read it again. The result is the localized name of the highest edition, plus a
        /// localized premium suffix after " / " when HasPremium is set.
        /// </summary>
        public string EditionInfo
        {
            get
            {
                var maxEdition = _licenseManager.GetCurrentMaxEdition();
                var maxEditionStr = LocalizationProvider.Instance.GetString("AuraInfo", DictionariesForVMs.LicenseDictionaries.EditionNameDict[maxEdition] ?? "");
                var premium = _licenseManager.HasPremium ? " / " + LocalizationProvider.Instance.GetString("AuraInfo", "AuraEditionPremium") : "";
                return maxEditionStr + premium;
            }
        }

        public DelegateCommand UpdateCommand { get; private set; }

        public bool IsUpdateAvalible { get; private set; }
        public string VersionInfo { get; private set; }
        public string NewVersionInfo { get; set; }

        public HeaderVM(UpdateManager updateManager, LicenseManager licenseManager, WelcomeWindowCommands wwCommands)
        {
            UpdateCommand = new DelegateCommand(UpdateCommandExecute, UpdateCommandCanExecute);
            _licenseManager = licenseManager;

            VersionInfo = "v2.6.1.37";
            // A non-null UpdateInfo is the only signal that an update exists; otherwise
            // NewVersionInfo stays null. Its date uses the current culture's short date format.
            IsUpdateAvalible = updateManager.UpdateInfo != null;
            if (IsUpdateAvalible)
            {
                NewVersionInfo = $" Update v.{updateManager.UpdateInfo.Version} ({updateManager.UpdateInfo.VersionDate:d})";
            }

            this._wwCommands = wwCommands;
        }

        private void UpdateCommandExecute()
        {
            _wwCommands.OpenUpdateWindow.Execute();
        }

        private bool UpdateCommandCanExecute()
        {
            return true;
        }
    }
}

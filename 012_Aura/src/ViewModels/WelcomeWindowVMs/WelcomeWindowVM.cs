/*
 * Composes the welcome window from its five panel view models, giving each the managers and shared
 * commands it needs. Building it does real work: recent projects are checked on disk, missing ones
 * are pruned from the store, and the samples folders are scanned.
 */
using Aura.CORE;
using Aura.Managers;
using LM;
using Prism.Commands;
using SettingsDB.StoreManager;

namespace Aura.ViewModels.WelcomeWindowVMs
{
    public class WelcomeWindowVM
    {
        private readonly LicenseManager _licenseManager;

        /// <summary>
        /// Read from the license manager on each access rather than stored.
        /// </summary>
        public LM.Enums.LicenseStatus LicenseStatus => _licenseManager.LicenseStatus;

        public HeaderVM HeaderVM { get; }
        public RecentFilesVM RecentFilesVM { get; }
        public SamplesVM SamplesVM { get; }
        public WhatsNewVM WhatsNewVM { get; }
        public ActivateTrialVM ActivateTrialVM { get; }

        public WelcomeWindowVM(LicenseManager licenseManager, StoreManager storeManager,
            UpdateManager updateManager, WelcomeWindowCommands wwCommands)
        {
            _licenseManager = licenseManager;
            HeaderVM = new HeaderVM(updateManager, licenseManager, wwCommands);
            RecentFilesVM = new RecentFilesVM(storeManager, wwCommands);
            SamplesVM = new SamplesVM(storeManager, licenseManager, wwCommands);
            WhatsNewVM = new WhatsNewVM(wwCommands, licenseManager);
            ActivateTrialVM = new ActivateTrialVM(wwCommands);
        }
    }
}

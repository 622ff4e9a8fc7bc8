/*
 * Backs the license screen shown once a license or trial is active. It exposes the edition, expiry
 * data and license ID from LicenseManager, plus deactivate and close commands whose actions
 * LicenseVM supplies. Timestamp and LicenseID are read once in the constructor. The edition and
 * premium properties are read live from the manager on every get. DemoEdition writes a new choice
 * back to the manager, but only for developer or distributor editions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using Aura.ViewModels.DictionariesForVMs;
using GUILib.Localization;
using LM;
using LM.Enums;
using Prism.Commands;

namespace Aura.ViewModels.LicenseVMs
{
    sealed class ActivatedVM
    {
        public EditionFlag EditionFlag => _licenseManager.EditionFlag;
        /// <summary>
        /// Maps the flag to a key in the "License" localization table; the ?? only turns a null
        /// dictionary entry into an empty key.
        /// </summary>
        public string EditionFlagString =>
            LocalizationProvider.Instance.GetString("License", LicenseDictionaries.EditionFlagTextDict[EditionFlag] ?? "");

        public uint Timestamp { get; }

        public bool HasPremiumExpiry => _licenseManager.HasPremiumExpiry;

        public bool HasPremiumGracePeriod => _licenseManager.HasPremiumGracePeriod;

        /// <summary>
        /// True only when a premium expiry exists and the grace period has not begun.
        /// </summary>
        public bool HasPremiumNotGracePeriod => HasPremiumExpiry && !HasPremiumGracePeriod;

        public DateTime PremiumExpiry => _licenseManager.PremiumExpiry;

        public DelegateCommand DeactivateCommand { get; }
        public DelegateCommand<Window> CloseCommand { get; }
        public DelegateCommand CopyInClipboardCommand { get; }

        private readonly LicenseManager _licenseManager;

        public string LicenseID { get; }

        private DemonstrationEdition _demoEdition = DemonstrationEdition.OPEN;
        public DemonstrationEdition DemoEdition
        {
            get => _demoEdition;
            set
            {
                // && binds tighter than ||, so this returns without storing when the value is
                // unchanged, or when the edition has neither DEVELOPER nor DISTRIBUTOR; for such
                // editions the field stays OPEN whatever the manager holds.
                if (_demoEdition == value || !EditionFlag.HasFlag(EditionFlag.DEVELOPER) && !EditionFlag.HasFlag(EditionFlag.DISTRIBUTOR))
                    return;

                _demoEdition = value;
                SetDemoEdition(_demoEdition);
            }
        }

        /// <summary>
        /// Builds a new list on every get, so the localized names reflect the language current at
        /// the time of access.
        /// </summary>
        public static IEnumerable<KeyValuePair<DemonstrationEdition, string>> DemoEditionNamesDict =>
            new List<KeyValuePair<DemonstrationEdition, string>>
            {
                new KeyValuePair<DemonstrationEdition, string>(DemonstrationEdition.NEAT,
                    LocalizationProvider.Instance.GetString("AuraInfo", "AuraEditionNeat")),
                new KeyValuePair<DemonstrationEdition, string>(DemonstrationEdition.EXT,
                    LocalizationProvider.Instance.GetString("AuraInfo", "AuraEditionExt")),
                new KeyValuePair<DemonstrationEdition, string>(DemonstrationEdition.OPEN,
                    LocalizationProvider.Instance.GetString("AuraInfo", "AuraEditionOpen"))
            };

        internal ActivatedVM(LicenseManager licenseManager, System.Action deactivate,
            Action<Window> close)
        {
            _licenseManager = licenseManager;
            // _licenseManager must be assigned before this line because the DemoEdition setter
            // reads EditionFlag through it; when allowed and different from OPEN, this also passes
            // the manager's own value back through SetDemonstrationEdition.
            DemoEdition = _licenseManager.DemoEdition;
            DeactivateCommand = new DelegateCommand(deactivate, () => true);
            CopyInClipboardCommand = new DelegateCommand(CopyInClipboard, () => true);
            CloseCommand = new DelegateCommand<Window>(close, a => true);
            Timestamp = EditionFlag.HasFlag(EditionFlag.TRIAL) ? _licenseManager.GetTrialLicenseExpiryTimestamp() :
                _licenseManager.GetLicenseExpiryTimestamp();
            LicenseID = _licenseManager.GetLicenseId() ?? "";
        }

        private void CopyInClipboard()
        {
            // With copy set to false, the ID is not kept on the clipboard after the application
            // exits.
            Clipboard.SetDataObject(LicenseID, false);
        }

        private void SetDemoEdition(DemonstrationEdition demoEdition)
        {
            _licenseManager.SetDemonstrationEdition(demoEdition);
        }
    }
}

/*
 * Exposes the licence texts as static read-only properties. Each property calls
 * LocalizationProvider.Instance on every read, asking the "License" section for its key. Nothing
 * is cached here, so each read asks the provider again.
 */
using GUILib.Localization;

namespace Aura.Resources.Localization
{
    /// <summary>
    /// The licence texts, one property per resource key; the licence dictionaries name the keys
    /// through nameof, and each text is looked up in the "License" section.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// The key is the property's own name through nameof, so renaming a property also renames
        /// the key it asks for, and the resource entry must be renamed to match.
        /// </summary>
        public static string EditionFlagDevelopersOnly => LocalizationProvider.Instance.GetString("License", nameof(EditionFlagDevelopersOnly));

        public static string EditionFlagDistributorsOnly => LocalizationProvider.Instance.GetString("License", nameof(EditionFlagDistributorsOnly));

        public static string EditionFlagFreeOpenLicense => LocalizationProvider.Instance.GetString("License", nameof(EditionFlagFreeOpenLicense));

        public static string EditionFlagLegacyLicense => LocalizationProvider.Instance.GetString("License", nameof(EditionFlagLegacyLicense));

        public static string EditionFlagTrialLicense => LocalizationProvider.Instance.GetString("License", nameof(EditionFlagTrialLicense));

        /// <summary>
        /// The activation results and licence statuses below use the same "License" section as the
        /// edition flags above, so one section holds every licence text.
        /// </summary>
        public static string LicenseActivationExpired => LocalizationProvider.Instance.GetString("License", nameof(LicenseActivationExpired));

        public static string LicenseActivationResultFail => LocalizationProvider.Instance.GetString("License", nameof(LicenseActivationResultFail));

        public static string LicenseActivationResultSuspended => LocalizationProvider.Instance.GetString("License", nameof(LicenseActivationResultSuspended));

        public static string LicenseActivationResultTrialExpired => LocalizationProvider.Instance.GetString("License", nameof(LicenseActivationResultTrialExpired));

        public static string LicenseStatusExpired => LocalizationProvider.Instance.GetString("License", nameof(LicenseStatusExpired));

        public static string LicenseStatusNone => LocalizationProvider.Instance.GetString("License", nameof(LicenseStatusNone));

        public static string LicenseStatusSuspended => LocalizationProvider.Instance.GetString("License", nameof(LicenseStatusSuspended));

        public static string LicenseStatusTrialExpired => LocalizationProvider.Instance.GetString("License", nameof(LicenseStatusTrialExpired));
    }
}

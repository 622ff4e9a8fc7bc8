// Stand-in for the Cryptlex LexActivator licence client, which no registry serves.
// It plays a licence server that always refuses: every genuine and trial check and every
// activation answers with a failure status, reads of licence data throw as they do when no
// licence is present, and the setters only accept their values. Nothing here can grant an edition.
using System;

namespace Cryptlex
{
    public static class LexActivator
    {
        /// <summary>The status this stand-in answers with: no licence is present.</summary>
        private const int LA_FAIL = 1;

        public enum PermissionFlags : uint
        {
            LA_USER = 1,
            LA_SYSTEM = 2,
            LA_IN_MEMORY = 4
        }

        public delegate void CallbackType(uint status);

        public static void SetProductData(string productData) { }

        public static void SetProductId(string productId, PermissionFlags flags) { }

        public static void SetLicenseKey(string licenseKey) { }

        public static void SetActivationMetadata(string key, string value) { }

        public static void SetLicenseCallback(CallbackType callback) { }

        public static int IsLicenseGenuine() => LA_FAIL;

        public static int IsTrialGenuine() => LA_FAIL;

        public static int ActivateLicense() => LA_FAIL;

        public static int ActivateLicenseOffline(string filePath) => LA_FAIL;

        public static int ActivateTrial() => LA_FAIL;

        public static int DeactivateLicense() => LA_FAIL;

        public static int GenerateOfflineActivationRequest(string filePath) => LA_FAIL;

        public static int GenerateOfflineDeactivationRequest(string filePath) => LA_FAIL;

        public static string GetLicenseMetadata(string key) => throw NoLicense();

        public static string GetActivationMetadata(string key) => throw NoLicense();

        public static string GetTrialId() => throw NoLicense();

        public static uint GetLicenseExpiryDate() => 0;

        public static uint GetTrialExpiryDate() => 0;

        private static LexActivatorException NoLicense() => new LexActivatorException(LA_FAIL);
    }

    public class LexActivatorException : Exception
    {
        public LexActivatorException(int code) : base("No licence is activated (status " + code + ").")
        {
            Code = code;
        }

        public int Code { get; }
    }
}

/*
 * The current license state, which SetLicense derives from LexActivator's license and trial
 * checks.
 */
namespace LM.Enums
{
    public enum LicenseStatus
    {
        NONE = 0,
        ACTIVATED,
        EXPIRED,
        SUSPENDED,
        TRIAL,
        TRIAL_EXPIRED
    }
}

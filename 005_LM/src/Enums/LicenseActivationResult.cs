/*
 * The outcome that the activation, deactivation and offline request methods return to their
 * callers.
 */
namespace LM.Enums
{
    public enum LicenseActivationResult
    {
        OK,
        LICENSE_EXPIRED,
        LICENSE_SUSPENDED,
        FAIL,
        TRIAL_EXPIRED
    }
}

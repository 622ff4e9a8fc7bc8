namespace Aura.ViewModels.LicenseVMs
{
    /// <summary>
    /// Whether a licence page activates or deactivates.
    /// </summary>
    public enum ActivationDeactivationType
    {
        Activation,
        Deactivation
    }

    /// <summary>
    /// How the licence server is reached: directly, or through request and response files.
    /// </summary>
    public enum ActivationDeactivationMethod
    {
        Online,
        Offline
    }
}

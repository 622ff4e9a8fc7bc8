namespace Aura.CORE.Enums
{
    /// <summary>
    /// Interface languages offered in the preferences.
    /// </summary>
    public enum Languages
    {
        zh_CN,
        en_US
    }
}

namespace Settings
{
    /// <summary>
    /// Folder names of the settings files, under the machine-wide application data folder:
    /// WinUser/Apdata/{Materials/{Plastic|Fibers}|Printers|Profiles}/{Default|User}, and
    /// WinUser/Apdata/Sessions.
    /// </summary>
    internal partial class Global
    {
        internal const string WinUser = "FiberSlicer";
        internal const string Apdata = "Slicer";
        internal const string Materials = "Materials";
        internal const string Plast = "Plastic";
        internal const string Fib = "Fibers";
        internal const string Prin = "Printers";
        internal const string Profi = "Profiles";
        internal const string Sess = "Sessions";
        internal const string Defaults = "Default";
        internal const string User = "User";
    }
}

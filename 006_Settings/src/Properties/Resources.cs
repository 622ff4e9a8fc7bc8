using System.IO;

namespace Settings.Properties
{
    /// <summary>
    /// File names, search patterns and messages of the settings files (SettingsFileSerializer).
    /// A memento is saved as folder + Backslash + name + its type's file ending; a name already
    /// taken gets DigitConstructor + number + File appended, e.g. "PLA (1)".
    /// </summary>
    internal static class Resources
    {
        internal const string FilenamePm = ".aump";
        internal const string FilenameFm = ".aumf";
        internal const string FilenamePrin = ".aup";
        internal const string FilenamePro = ".aupr";
        internal const string FilenameSess = ".aus";

        internal static readonly string Backslash = Path.DirectorySeparatorChar.ToString();
        internal const string DigitConstructor = " (";
        internal const string File = ")";

        internal const string SsFindCond = "*" + FilenameSess;
        internal const string Json = "*" + FilenamePm;
        internal const string FileSearch = "*" + FilenameFm;
        internal const string FileSearcher = "*" + FilenamePrin;
        internal const string FileSearcherPro = "*" + FilenamePro;

        internal const string DirCreateError = "The settings file could not be created.";
        internal const string FileWriteError = "The settings file could not be written.";
    }
}

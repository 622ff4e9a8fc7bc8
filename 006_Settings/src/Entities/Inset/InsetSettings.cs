/*
 * Holds one settable flag, ExpandThinWalls, for the inset settings.
 */
using System.Diagnostics.CodeAnalysis;

namespace Settings.Entities.Inset
{
    [ExcludeFromCodeCoverage]
    public class InsetSettings : IInsetSettings
    {
        public bool ExpandThinWalls { get; set; }
    }
}

/*
 * Read-only raft base-layer settings with change notification. Sizes are integer UM values, while
 * speed and starting angle are doubles.
 */
using System.ComponentModel;

namespace Settings.PathTypeSettings.Raft
{
    public interface IRaftBaseSettings : INotifyPropertyChanged
    {
        int MacroLayerHeightUM { get; }

        int EWUM { get; }
        int InfillLineSpacingUM { get; }
        double Speed { get; }
        double InfillStartingAngle { get; }
    }
}

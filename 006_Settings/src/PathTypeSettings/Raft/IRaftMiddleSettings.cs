/*
 * Read-only raft middle-layer settings. Like the surface contract, and unlike the base one, it
 * declares no change notification.
 */
namespace Settings.PathTypeSettings.Raft
{
    public interface IRaftMiddleSettings
    {
        int ExtrusionWidthUM { get; }
        int LineSpacingUM { get; }
        int Thickness { get; }
        double Speed { get; }
        double InfillStartingAngle { get; }
    }
}

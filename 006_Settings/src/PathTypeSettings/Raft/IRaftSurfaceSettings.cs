/*
 * Raft surface-layer settings. SurfaceLayersCount is the only settable member, and compared with
 * the middle layer this contract adds InfillStepAngle.
 */
namespace Settings.PathTypeSettings.Raft
{
    public interface IRaftSurfaceSettings
    {
        int SurfaceLayersCount { get; set; }

        int ExtrusionWidthUM { get; }
        int LineSpacingUM { get; }
        int Thickness { get; }
        double Speed { get; }
        double InfillStartingAngle { get; }
        double InfillStepAngle { get; }
    }
}

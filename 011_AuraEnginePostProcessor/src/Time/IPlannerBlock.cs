/*
 * Contract exposing a planner block's move delta, two-part extrusion delta and speed.
 */
namespace Aura.Engine.PostProcessor.Time
{
    public interface IPlannerBlock
    {
        (double x, double y, double z) GetMoveDelta();
        (double plastic, double fiber) GetExtrusionDelta();
        double GetSpeed();
    }
}

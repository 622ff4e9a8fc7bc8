namespace Aura.Engine.PostProcessor.Time
{
    /// <summary>
    /// Contract each planner block fulfils so print time can be estimated.
    /// </summary>
    public interface IPlannerBlock
    {
        (double dX, double dY, double dZ) GetMoveDelta();
        (double dA, double dB) GetExtrusionDelta();
        /// <summary>
        /// Feed speed of this block's move.
        /// </summary>
        double GetSpeed();
    }
}

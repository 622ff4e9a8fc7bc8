namespace EntityFiller
{
    /// <summary>
    /// Takes the infill angles of one layer, as the slicing engine recalculates them layer by layer.
    /// </summary>
    public interface IInfillAngles
    {
        void SetInfillAngles(double solidInfillAngle, double microInfillAngle, double cellularInfillAngle);
    }
}

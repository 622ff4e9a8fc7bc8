namespace Aura.Engine.PostProcessor
{
    /// <summary>
    /// Plastic and fiber consumption of one extruder in a print job.
    /// </summary>
    public interface IExtruderInfo
    {
        IMaterialConsumptionInfo Plastic { get; }

        IMaterialConsumptionInfo Fiber { get; }
    }
}

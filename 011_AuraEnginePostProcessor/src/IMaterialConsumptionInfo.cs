namespace Aura.Engine.PostProcessor
{
    /// <summary>
    /// Consumption of one material in a print job, as written into the job information.
    /// </summary>
    public interface IMaterialConsumptionInfo
    {
        /// <summary>
        /// Name of the material.
        /// </summary>
        string MaterialName { get; }
    }
}

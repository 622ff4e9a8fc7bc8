/*
 * Carries the target bed temperature for a heat-up block and does not override GetSeconds, so it
 * adds no time estimate of its own.
 */
namespace Aura.Engine.PostProcessor.Blocks
{
    public class BedHeatupFast : PPBlock
    {
        #region Private fields
        
        private readonly int _temperature;

        #endregion

        #region Public properties

        public int Temperature => _temperature;

        #endregion

        #region ctor

        public BedHeatupFast(int temperature) => _temperature = temperature;

        #endregion
    }
}

/*
 * Records a target temperature for one chamber, selected by index, with no time estimate of its
 * own; the constructor's index argument is stored as ChamberIndex.
 */
namespace Aura.Engine.PostProcessor.Blocks
{
    public class ChamberHeatupFast : PPBlock
    {
        #region Private fields

        private readonly int _temperature;
        private readonly int _chamberIndex;

        #endregion

        #region Public properties

        public int Temperature => _temperature;
        public int ChamberIndex => _chamberIndex;

        #endregion

        #region ctor

        public ChamberHeatupFast(int temperature, int index)
        {
            _temperature = temperature;
            _chamberIndex = index;
        }

        #endregion


    }
}

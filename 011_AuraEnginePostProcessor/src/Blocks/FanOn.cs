/*
 * Turns on one fan, chosen by index, at a percentage speed. Subclasses built with the protected
 * constructor can assign FanIndex through its protected setter. The speed stays zero unless the
 * public constructor sets it.
 */
namespace Aura.Engine.PostProcessor.Blocks
{
    public class FanOn : PPBlock
    {
        #region Private fields

        private readonly int _fanSpeedPercent;
        private int _fanIndex;

        #endregion

        #region Public properties

        public int FanSpeedPercent => _fanSpeedPercent;
        public int FanIndex { get => _fanIndex; protected set => _fanIndex = value; }

        #endregion

        #region ctor

        protected FanOn()
        {
        }

        public FanOn(int fanIndex, int fanSpeedPercent)
        {
            FanIndex = fanIndex;
            _fanSpeedPercent = fanSpeedPercent;
        }

        #endregion

    }
}

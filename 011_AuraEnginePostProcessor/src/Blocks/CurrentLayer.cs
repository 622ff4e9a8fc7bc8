/*
 * Marks the start of a layer by its number; LayerNumber reads the field named _layerCount.
 */
namespace Aura.Engine.PostProcessor.Blocks
{
    public class CurrentLayer : PPBlock
    {
        #region Private fields

        private readonly int _layerCount;
        private  double _accumulatedTimeBeforeLayerStart;
        private  string _totalTimeLeft;

        #endregion

        #region Public properties

        public int LayerNumber => _layerCount;
        public double AccumulatedTimeBeforeLayerStart { get => _accumulatedTimeBeforeLayerStart; set => _accumulatedTimeBeforeLayerStart = value; }
        /// <summary>
        /// Both time properties stay writable after construction. PostProcessorSk3 prints
        /// TotalTimeLeft before a closing quote, so it should be set before code generation, and a
        /// null value prints as nothing.
        /// </summary>
        public string TotalTimeLeft { get => _totalTimeLeft; set => _totalTimeLeft = value; }

        #endregion

        #region ctor

        public CurrentLayer(int layerNumber) => _layerCount = layerNumber;

        #endregion
    }
}

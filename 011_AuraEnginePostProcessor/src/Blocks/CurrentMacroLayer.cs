/*
 * Marks entry into a macro layer, keeping its number as an immutable integer, and does not
 * override GetSeconds.
 */
namespace Aura.Engine.PostProcessor.Blocks
{
    public class CurrentMacroLayer : PPBlock
    {
        #region Private fields

        private readonly int _macroLayerNumber;

        #endregion

        #region Public properties

        public int MacroLayerNumber => _macroLayerNumber;

        #endregion

        #region ctor

        public CurrentMacroLayer(int macroLayerNumber) => _macroLayerNumber = macroLayerNumber;

        #endregion
    }
}

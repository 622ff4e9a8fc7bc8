/*
 * Carries a literal text string into the block stream; the setter is protected, so only this class
 * and its subclasses can replace it.
 */
namespace Aura.Engine.PostProcessor.Blocks
{
    public class CustomText : PPBlock
    {
        #region Private fields

        private string _text;

        #endregion

        #region Public properties

        public string Text { get => _text; protected set => _text = value; }

        #endregion

        #region ctor

        public CustomText(string text) => Text = text;

        #endregion
    }
}

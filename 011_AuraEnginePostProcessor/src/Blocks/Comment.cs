/*
 * Wraps a list of text lines as a comment block; the list reference is stored as given, so later
 * changes to that list show through Text.
 */
using System.Collections.Generic;

namespace Aura.Engine.PostProcessor.Blocks
{
    public class Comment : PPBlock
    {
        #region Private fields

        private readonly List<string> _text;

        #endregion

        #region Public properties

        public List<string> Text => _text;

        #endregion

        #region ctor

        public Comment(List<string> text) => _text = text;

        #endregion
    }
}

/*
 * Represents a cut command carrying a code string, timed at a fixed 0.6 seconds; the protected
 * constructor leaves Code null for subclasses.
 */
namespace Aura.Engine.PostProcessor.Blocks
{
    public class Cut : PPBlock
    {
        #region Private fields

        private readonly string _code;

        #endregion

        #region Public properties

        public string Code => _code;

        #endregion

        #region ctor

        protected Cut()
        {
        }

        public Cut(string code) => _code = code;

        #endregion

        #region Public functions

        public override double GetSeconds() => 0.6;

        #endregion

    }
}

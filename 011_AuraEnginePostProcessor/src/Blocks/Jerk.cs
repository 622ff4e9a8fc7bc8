/*
 * Holds one integer jerk value as a block, fixed at construction and exposed read-only through
 * Value.
 */
namespace Aura.Engine.PostProcessor.Blocks
{
    public  class Jerk : PPBlock
    {
          #region Private fields

        private readonly int _value;

        #endregion

        #region Public properties

        public int Value => _value;

        #endregion

        #region ctor

        public Jerk(int value)
            => _value = value;

        #endregion

    }
}

/*
 * Holds one integer acceleration value as a block in the post-processor stream, fixed at
 * construction and only read back.
 */
namespace Aura.Engine.PostProcessor.Blocks
{
    public  class Acceleration : PPBlock
    {
        #region Private fields

        private readonly int _value;

        #endregion

        #region Public properties

        public int Value => _value;

        #endregion

        #region ctor

       public Acceleration(int value) 
             => _value = value;

        #endregion
    }
}

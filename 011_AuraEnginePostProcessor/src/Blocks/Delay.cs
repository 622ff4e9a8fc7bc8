/*
 * Represents a pause whose time estimate is its own length.
 */
using System;

namespace Aura.Engine.PostProcessor.Blocks
{
    public class Delay : PPBlock
    {
        #region Private fields

        private readonly double _timeAmount;

        #endregion

        #region Public properties

        public virtual double TimeAmount => _timeAmount;

        #endregion

        #region ctor

        protected Delay()
        {
        }

        public Delay(double timeAmount) => _timeAmount = timeAmount;

        #endregion

        #region Public functions

        /// <summary>
        /// Math.Round uses banker's rounding by default, so 1.234 becomes 1.23 and 0.125 becomes
        /// 0.12.
        /// </summary>
        public override double GetSeconds() => Math.Round(TimeAmount, 2);

        #endregion

    }
}

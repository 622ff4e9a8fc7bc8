/*
 * Builds a homing block whose segment runs from a given start point to the home position.
 */
using Aura.Engine.Util.GeometryBasics;
using MSClipperLib;
using System;

namespace Aura.Engine.PostProcessor.Blocks
{
    public class Home : PPBlock
    {
        #region Private fields

        private Segment _toHome;

        #endregion

        #region Public properties

        public Segment ToHome { get => _toHome; private set => _toHome = value; }

        #endregion

        #region ctor

        public Home(IntPoint pStart, double homeXPosition, double homeYPosition, double homeZPosition)
        {
            // Home coordinates are multiplied by 1000 and rounded to integers to match IntPoint
            // units, so 12.3456 becomes 12346; the start point is used unchanged.
            ToHome = new Segment
            {
                StartPoint = pStart,
                EndPoint = new IntPoint(
                    (int)Math.Round(homeXPosition * 1000.0),
                    (int)Math.Round(homeYPosition * 1000.0),
                      (int)Math.Round(homeZPosition * 1000.0))
            };
        }

        #endregion
    }
}

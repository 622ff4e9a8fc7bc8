/*
 * Models a segment between two integer points and keeps its squared length current. Each point
 * setter recomputes the squared length. The optional endpoint names are used only for display. The
 * copy constructor and Clone build new endpoint points for the copy.
 */
using Aura.Models.Entities;
using MSClipperLib;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Slicer
{
    public class RibInt : ICloneable
    {
        #region Properties

        private IntPoint pStart, pFinish;
        private double lengthSquared;
        private readonly string pStartName;
        private readonly string pFinishName;

        [ExcludeFromCodeCoverage]
        public IntPoint PStart
        {
            get => pStart;
            set
            {
                pStart = value;
                LengthSquared = CalculateLengthSquared(this);
            }
        }

        public IntPoint PFinish
        {
            get => pFinish;
            set
            {
                pFinish = value;
                LengthSquared = CalculateLengthSquared(this);
            }
        }

        public double LengthSquared { get => lengthSquared; private set => lengthSquared = value; }

        #endregion

        /// <summary>
        /// Uses all three axes, so Z differences count; points (0,0,0) and (3,4,0) give 9 + 16 + 0
        /// = 25.
        /// </summary>
        private static double CalculateLengthSquared(RibInt rib)
        {
            var xAdd = Math.Pow(rib.PFinish.X - rib.PStart.X, 2);
            var yAdd = Math.Pow(rib.PFinish.Y - rib.PStart.Y, 2);
            var zAdd = Math.Pow(rib.PFinish.Z - rib.PStart.Z, 2);

            return xAdd + yAdd + zAdd;
        }

        public RibInt(IntPoint pStart, IntPoint pFinish, string psName = null, string pfName = null)
        {
            // Setting PStart first computes a length against the default finish point; only the
            // value after PFinish is set reflects both endpoints.
            PStart = pStart;
            PFinish = pFinish;
            pStartName = psName;
            pFinishName = pfName;
            LengthSquared = CalculateLengthSquared(this);
        }

        [ExcludeFromCodeCoverage]
        public override string ToString()
        {
            // Names are shown only when both are non-empty; otherwise the point values are
            // printed.
            return !string.IsNullOrEmpty(pStartName)
                  && !string.IsNullOrEmpty(pFinishName)
                  ? string.Format("(({0})\t({1}))", pStartName, pFinishName)
                  : string.Format("(({0})\t({1}))", PStart, PFinish);
        }

        [ExcludeFromCodeCoverage]
        public RibInt(RibInt rib)
        {
            PStart = new IntPoint(rib.PStart);
            PFinish = new IntPoint(rib.PFinish);
            pStartName = rib.pStartName;
            pFinishName = rib.pFinishName;
            LengthSquared = CalculateLengthSquared(this);
        }

        #region ICloneable Members

        [ExcludeFromCodeCoverage]
        public object Clone()
        {
            return new RibInt(this);
        }

        #endregion ICloneable Members
    }
}

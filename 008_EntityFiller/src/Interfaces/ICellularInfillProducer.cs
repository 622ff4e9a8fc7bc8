using System.Collections.Generic;
using Aura.Engine.Util.GeometryBasics;
using MSClipperLib;

namespace EntityFiller
{
    /// <summary>
    /// Fills an area with one cellular plastic infill pattern.
    /// </summary>
    public interface ICellularInfillProducer
    {
        List<List<Segment>> GetInfills(List<List<List<IntPoint>>> area, int ewUM, int infillPercent, double startingAngle, int extendIntoPerimeter);
    }
}

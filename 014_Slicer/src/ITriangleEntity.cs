using System.Collections.Generic;
using MSClipperLib;

namespace Slicer
{
    /// <summary>
    /// Indexed triangle mesh in micrometres, as TriangleEntity builds it.
    /// </summary>
    public interface ITriangleEntity
    {
        string Name { get; }
        IntPoint BoxMin { get; }
        IntPoint BoxMax { get; }
        List<OptimizedPoint3> Vertices { get; }
        List<OptimizedFace> Faces { get; }

        void SetTriangles(List<Triangle> triangles, Aura.Models.Entities.Point3D boxMin, Aura.Models.Entities.Point3D boxMax);
    }

    /// <summary>
    /// Mesh of a printed part with its layup rules and masks.
    /// </summary>
    public interface ITriangleModel : ITriangleEntity
    {
        bool EnableLayupData { get; set; }
        bool EnableMaskData { get; set; }
        List<SettingsDB.Settings.LayupRule> LayupRules { get; set; }
        List<ITriangleMask> Masks { get; set; }
    }

    /// <summary>
    /// Mesh of a mask region with its priority and rule.
    /// </summary>
    public interface ITriangleMask : ITriangleEntity
    {
        int Priority { get; set; }
        SettingsDB.Settings.MaskRule MaskRule { get; set; }
    }
}

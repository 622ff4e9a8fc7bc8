// Stands in for devDept Eyeshot's block reference (a CAD library, not served): one placement of a
// named block at a point, turned by an angle. Only the members the callers use.
using System.Collections.Generic;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    public class BlockReference : Entity
    {
        public Point3D InsertionPoint { get; }
        public string BlockName { get; }
        public double Rotation { get; }

        public BlockReference(Point3D insertionPoint, string blockName, double rotation)
        {
            InsertionPoint = insertionPoint;
            BlockName = blockName;
            Rotation = rotation;
        }

        protected override IEnumerable<Point3D> Points => new[] { InsertionPoint };
    }
}

// Stands in for devDept Eyeshot's print simulation mesh (a CAD library, not served). So far only
// its motion interval is used: a run of consecutive motions drawn in one named style.
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    public class PrintSimulationMesh : Entity
    {
        public class MotionInterval
        {
            public IntInterval Motions { get; }
            public string StyleName { get; }

            public MotionInterval(int start, int end, string styleName)
            {
                Motions = new IntInterval(start, end);
                StyleName = styleName;
            }
        }
    }
}

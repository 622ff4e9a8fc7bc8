// Stands in for devDept Eyeshot's toolpath entity (a CAD library, not served): a list of tool
// motions, each from a start point to an end point on a print layer, with the code line it came
// from. Only the members the callers use; nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    public class Toolpath : Entity
    {
        public enum motionType
        {
            Rapid,
            Linear
        }

        public abstract class Motion
        {
            public Point3D StartPoint { get; set; }
            public Point3D EndPoint { get; set; }
            public int PrintLayer { get; set; }
            public string CodeLine { get; set; }

            protected Motion(Point3D startPoint, Point3D endPoint, string codeLine)
            {
                StartPoint = startPoint;
                EndPoint = endPoint;
                CodeLine = codeLine;
            }
        }

        /// <summary>
        /// A straight motion of the given kind at the given feed rate.
        /// </summary>
        public class LinearMotion : Motion
        {
            public motionType Type { get; }
            public int Tool { get; }
            public double FeedRate { get; }
            public float PrintExtrusionRadiusX { get; set; }
            public float PrintExtrusionRadiusY { get; set; }

            public LinearMotion(Point3D startPoint, Point3D endPoint, motionType type, int tool, double feedRate, string codeLine)
                : base(startPoint, endPoint, codeLine)
            {
                Type = type;
                Tool = tool;
                FeedRate = feedRate;
            }
        }

        public List<Motion> MotionList { get; }

        /// <summary>
        /// The motions are copied into MotionList; tool is the number of the tool that makes them.
        /// </summary>
        public Toolpath(IList<Motion> motionList, int tool)
        {
            MotionList = new List<Motion>(motionList);
        }

        protected override IEnumerable<Point3D> Points => MotionList.SelectMany(m => new[] { m.StartPoint, m.EndPoint });
    }
}

// Stands in for devDept Eyeshot's print simulation mesh (a CAD library, not served): a toolpath
// drawn as extruded beads, with its motions in runs drawn in named styles, one colour per style,
// and the motions grouped by print layer. ExtrudeTo keeps how far the print is shown; nothing is
// drawn.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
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

        private readonly Toolpath _toolpath;
        private readonly Dictionary<string, Color> _styles;

        public MotionInterval[] Intervals { get; }
        public Plane Plane { get; }

        /// <summary>
        /// Width of the drawn beads.
        /// </summary>
        public float Thickness { get; }

        /// <summary>
        /// For each print layer from 0, the first and last index of its motions in the toolpath;
        /// null for a layer without motions.
        /// </summary>
        public IntInterval[] MotionsByLayer { get; }

        /// <summary>
        /// The last motion shown, whether it is highlighted, and the layers shown, as set by
        /// ExtrudeTo.
        /// </summary>
        public int CurrentMotion { get; private set; } = -1;
        public bool HighlightCurrentMotion { get; private set; }
        public int MinLayer { get; private set; }
        public int MaxLayer { get; private set; }

        public PrintSimulationMesh(Toolpath toolpath, MotionInterval[] intervals, Dictionary<string, Color> styles, Plane plane, float thickness)
        {
            _toolpath = toolpath;
            _styles = new Dictionary<string, Color>(styles);
            Intervals = intervals;
            Plane = plane;
            Thickness = thickness;

            var motions = toolpath.MotionList;
            int layers = motions.Count == 0 ? 0 : motions.Max(m => m.PrintLayer) + 1;
            MotionsByLayer = new IntInterval[layers];
            for (int layer = 0; layer < layers; layer++)
            {
                int first = motions.FindIndex(m => m.PrintLayer == layer);
                if (first >= 0)
                    MotionsByLayer[layer] = new IntInterval(first, motions.FindLastIndex(m => m.PrintLayer == layer));
            }
        }

        protected override IEnumerable<Point3D> Points => _toolpath.MotionList.SelectMany(m => new[] { m.StartPoint, m.EndPoint });

        public Color GetStyleColor(string styleName)
        {
            return _styles[styleName];
        }

        public void SetStyleColor(string styleName, Color color)
        {
            _styles[styleName] = color;
        }

        /// <summary>
        /// Number of motions of the print layer (from 0).
        /// </summary>
        public int LayerStepsCount(int layer)
        {
            var interval = MotionsByLayer[layer];
            return interval == null ? 0 : interval.End - interval.Start + 1;
        }

        /// <summary>
        /// Shows the print up to and including the motion, on the layers from minLayer to
        /// maxLayer, the motion itself highlighted or not.
        /// </summary>
        public void ExtrudeTo(int motion, bool highlight, int minLayer, int maxLayer)
        {
            CurrentMotion = motion;
            HighlightCurrentMotion = highlight;
            MinLayer = minLayer;
            MaxLayer = maxLayer;
        }
    }
}

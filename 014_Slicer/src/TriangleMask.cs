/*
 * A triangle mesh that also carries a priority number and a mask rule, both set freely after
 * construction, while the mesh itself is built through the inherited SetTriangles.
 */
using System.Diagnostics.CodeAnalysis;
using SettingsDB.Settings;

namespace Slicer
{
    [ExcludeFromCodeCoverage]
    public class TriangleMask : TriangleEntity, ITriangleMask
    {
        private int _priority;
        private MaskRule _maskRule;

        public int Priority
        {
            get => _priority;
            set => _priority = value;
        }

        public MaskRule MaskRule
        {
            get => _maskRule;
            set => _maskRule = value;
        }


        public TriangleMask(string name) : base(name) { }
    }
}

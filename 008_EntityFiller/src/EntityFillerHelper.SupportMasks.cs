using System.Collections.Generic;
using System.Linq;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using EntityFiller.Mask;
using EntityFiller.MicroLayer;
using MSClipperLib;

namespace EntityFiller
{
    public static partial class EntityFillerHelper
    {
        /// <summary>
        /// A support mask of a micro layer applies to that layer and to the layers at the same
        /// height that belong to the same part: those whose area meets the owner's area (mask
        /// copies of a part border on the part they were cut from).
        /// </summary>
        private static bool IsMaskTarget(MicroLayerBase layer, MicroLayerBase maskOwner)
        {
            if (ReferenceEquals(layer, maskOwner))
            {
                return true;
            }

            if (!layer.AllArea.TrueAny() || !maskOwner.AllArea.TrueAny())
            {
                return false;
            }

            return PolygonHelper.Intersect(PolygonHelper.Offset(layer.AllArea, 10, 10, false), maskOwner.AllArea).TrueAny();
        }

        /// <summary>
        /// The part of a blocker that lies outside the model, where support would otherwise go.
        /// </summary>
        private static List<List<List<IntPoint>>> GetBlockMaskAreas(BlockSupportMask mask, List<List<List<IntPoint>>> offsetBorders)
        {
            return GetSupportMaskAreas(mask, offsetBorders);
        }

        /// <summary>
        /// The part of an enforcer that lies outside the model, where support is to be added.
        /// </summary>
        private static List<List<List<IntPoint>>> GetEnforceMaskAreas(EnforceSupportMask mask, List<List<List<IntPoint>>> offsetBorders)
        {
            return GetSupportMaskAreas(mask, offsetBorders);
        }

        private static List<List<List<IntPoint>>> GetSupportMaskAreas(BaseMask mask, List<List<List<IntPoint>>> offsetBorders)
        {
            if (!mask.AllArea.TrueAny())
            {
                return new List<List<List<IntPoint>>>();
            }

            if (!offsetBorders.TrueAny())
            {
                return PolygonHelper.Clone(mask.AllArea);
            }

            return PolygonHelper.Difference(mask.AllArea, offsetBorders, 10, true);
        }
    }
}

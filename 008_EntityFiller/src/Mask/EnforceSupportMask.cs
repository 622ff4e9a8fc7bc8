/*
 * Adds nothing to BaseMask; the constructor forwards its four arguments, so area trimming works
 * exactly as in the base class.
 */
using System.Collections.Generic;
using MSClipperLib;
using SettingsDB.Models;
using Slicer;

namespace EntityFiller.Mask
{
    public class EnforceSupportMask : BaseMask
    {
        public EnforceSupportMask(
            int priority,
            List<List<List<IntPoint>>> allArea,
            SessionSet sessionSet,
            LayerEntity layerEntity)
            : base(priority, allArea, sessionSet, layerEntity)
        {
        }
    }
}

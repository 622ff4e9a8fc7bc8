/*
 * Adds nothing to BaseMask; the constructor only forwards its arguments, so layer and priority
 * trimming are the base class behaviour unchanged.
 */
using System.Collections.Generic;
using MSClipperLib;
using SettingsDB.Models;
using Slicer;

namespace EntityFiller.Mask
{
    /// <summary>
    /// Маска на все слои
    /// </summary>
    public class FullMask : BaseMask
    {
        public FullMask(
            int priority,
            List<List<List<IntPoint>>> allArea,
            SessionSet sessionSet,
            LayerEntity layerEntity)
            : base(priority, allArea, sessionSet, layerEntity)
        {
        }
    }
}

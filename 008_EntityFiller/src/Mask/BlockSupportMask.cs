/*
 * Adds nothing to BaseMask; the constructor only passes priority, area, session settings and layer
 * entity to it.
 */
using System.Collections.Generic;
using MSClipperLib;
using SettingsDB.Models;
using Slicer;

namespace EntityFiller.Mask
{
    public class BlockSupportMask : BaseMask
    {
        public BlockSupportMask(
            int priority,
            List<List<List<IntPoint>>> allArea,
            SessionSet sessionSet,
            LayerEntity layerEntity)
            : base(priority, allArea, sessionSet, layerEntity)
        {
        }
    }
}

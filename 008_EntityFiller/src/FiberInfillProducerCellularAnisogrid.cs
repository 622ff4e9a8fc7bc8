/*
 * Turns a layer's fiber area into anisogrid cellular fiber infill. It gathers the anisogrid
 * settings and the shared cellular settings from the session profile into parameter objects, then
 * passes them to the shared fiber infill helper.
 */
using System.Collections.Generic;
using System.Linq;
using Aura.Engine.Util.GeometryBasics;
using InfillHelper = Aura.Engine.Util.GeometryBasics.InfillHelper;
using LayersStruct;
using MSClipperLib;
using Aura.Models.Enums;
using SettingsDB.Enums;
using SettingsDB.Models;
using SettingsDB.Settings.PrintSettings;
using Slicer;

namespace EntityFiller
{
    public class FiberInfillProducerCellularAnisogrid : FiberInfillProducer
    {
        public FiberInfillProducerCellularAnisogrid(SessionSet sessionSet, ILayerStructFactory factory, UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType) : base(sessionSet, factory, helpers, absoluteZUM, layerIndex, fiberType)
        {
        }
        public override (List<PolygonFiber>, List<Segment>) GetInfills(List<List<List<IntPoint>>> area, SessionSet sessionSet, int macroLayerIndex)
        {
            // A null or empty area returns (null, null) before any settings are read. A density of
            // zero, checked below, gives the same pair.
            if (area == null || !area.Any())
                return (null, null);
            int infillFE = sessionSet.Profile.InfillFCellularEWUM;
            int infillFP = sessionSet.Profile.InfillPCellularEWUM;
            int density = sessionSet.Profile.InfillFAnisogridFillDensity;
            int anisogridFillAngle;
            int anisogridRibsAngle;
            bool ribPlacement;
            int infillFI = sessionSet.Profile.InfillFCellularExtendIntoPerimetersUM;
            if (density == 0)
                return (null, null);
            // The step is the extruder cut distance plus a fixed 5000; for example, a cut distance
            // of 20000 gives a step of 25000.
            int stepXUM = sessionSet.InfillFiberSlot.ExtruderC.CutDistanceUM + 5000;
            InfillHelper.FiberInfillData fiberParams = new InfillHelper.FiberInfillData(infillFE, infillFP, sessionSet.Profile.InfillFCellularMinSegmentLengthUM, stepXUM, infillFI);
            anisogridFillAngle = sessionSet.Profile.InfillFAnisogridFillAngle;
            anisogridRibsAngle = sessionSet.Profile.InfillFAnisogridRibsAngle;
            // This is true only for NEAR_APEX; every other placement value is passed on as false.
            ribPlacement = sessionSet.Profile.InfillFAnisogridRibPlacement == AnisogridRibPlacement.NEAR_APEX;
            InfillHelper.AnisogridFiberInfillData anisogridData = new InfillHelper.AnisogridFiberInfillData(fiberParams, density, anisogridFillAngle, anisogridRibsAngle, ribPlacement);
            // The fiber polygons and segments come back from the helper as one tuple, returned
            // unchanged.
            return _helpers.FiberInfillHelper.GetAnisogridInfill(area, anisogridData);
        }
    }
}

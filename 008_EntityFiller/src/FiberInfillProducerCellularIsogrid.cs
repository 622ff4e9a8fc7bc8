/*
 * Produces isogrid cellular fiber infill for an area, following the same steps as the other
 * cellular producers. Its only pattern settings are a density and one fill angle.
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
using SettingsDB.Settings;
using SettingsDB.Settings.PrintSettings;
using Slicer;

namespace EntityFiller
{
    public class FiberInfillProducerCellularIsogrid : FiberInfillProducer
    {
        public FiberInfillProducerCellularIsogrid(SessionSet sessionSet, ILayerStructFactory factory, UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType) : base(sessionSet, factory, helpers, absoluteZUM, layerIndex, fiberType)
        {
        }
        public override (List<PolygonFiber>, List<Segment>) GetInfills(List<List<List<IntPoint>>> area, SessionSet sessionSet, int macroLayerIndex)
        {
            // A null or empty area gives (null, null), and so does a density of zero.
            if (area == null || !area.Any())
                return (null, null);
            int infillFE = sessionSet.Profile.InfillFCellularEWUM;
            int infillFP = sessionSet.Profile.InfillPCellularEWUM;
            int density = sessionSet.Profile.InfillFIsogridFillDensity;
            int infillFI = sessionSet.Profile.InfillFCellularExtendIntoPerimetersUM;
            if (density == 0)
                return (null, null);
            // Reaches the cut distance by casting the slot's Extruder to ExtruderCSettings, so any
            // other settings type throws InvalidCastException. For example, a cut distance of
            // 15000 gives a step of 20000.
            int stepXUM = ((ExtruderCSettings)sessionSet.InfillFiberSlot.Extruder).CutDistanceUM + 5000;
            InfillHelper.FiberInfillData fiberParams = new InfillHelper.FiberInfillData(infillFE, infillFP, sessionSet.Profile.InfillFCellularMinSegmentLengthUM, stepXUM, infillFI);
            InfillHelper.IsogridFiberInfillData isogridData = new InfillHelper.IsogridFiberInfillData(fiberParams, density, sessionSet.Profile.InfillFIsogridFillAngle);
            // Returns the helper's tuple as is.
            return _helpers.FiberInfillHelper.GetIsogridInfill(area, isogridData);
        }
    }
}

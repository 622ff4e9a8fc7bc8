/*
 * Produces tetragrid cellular fiber infill, the only pattern in these producers whose helper call
 * also takes a height. Besides the shared cellular settings, it reads three tetragrid angles and
 * computes a Z offset from the macro layer index.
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
    public class FiberInfillProducerCellularTetragrid : FiberInfillProducer
    {
        public FiberInfillProducerCellularTetragrid(SessionSet sessionSet, ILayerStructFactory factory, UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType) : base(sessionSet, factory, helpers, absoluteZUM, layerIndex, fiberType)
        {
        }
        public override (List<PolygonFiber>, List<Segment>) GetInfills(List<List<List<IntPoint>>> area, SessionSet sessionSet, int macroLayerIndex)
        {
            // Returns (null, null) for a null or empty area, and after reading the settings, also
            // for a density of zero.
            if (area == null || !area.Any())
                return (null, null);
            int infillFE = sessionSet.Profile.InfillFCellularEWUM;
            int infillFP = sessionSet.Profile.InfillPCellularEWUM;
            int density = sessionSet.Profile.InfillFTetragridFillDensity;
            int tetragridFillAngle;
            int tetragridRibsAngle;
            int tetragridSideAngle;
            int infillFI = sessionSet.Profile.InfillFCellularExtendIntoPerimetersUM;
            if (density == 0)
                return (null, null);
            // Cut distance plus 5000, as in the anisogrid producer.
            int stepXUM = sessionSet.InfillFiberSlot.ExtruderC.CutDistanceUM + 5000;
            InfillHelper.FiberInfillData fiberParams = new InfillHelper.FiberInfillData(infillFE, infillFP, sessionSet.Profile.InfillFCellularMinSegmentLengthUM, stepXUM, infillFI);
            tetragridFillAngle = sessionSet.Profile.InfillFTetragridFillAngle;
            tetragridRibsAngle = sessionSet.Profile.InfillFTetragridRibsAngle;
            tetragridSideAngle = sessionSet.Profile.InfillFTetragridSideAngle;
            InfillHelper.TetragridFiberInfillData tetragridData = new InfillHelper.TetragridFiberInfillData(fiberParams, density, tetragridFillAngle, tetragridRibsAngle, tetragridSideAngle);
            // Offset is macroLayerIndex macro-layer heights above the first-layer thickness. For
            // example, index 3, macro height 500 and first-layer thickness 200 give 1700, while
            // index 0 gives just the first-layer thickness.
            int infillOffsetZUM = macroLayerIndex * sessionSet.Profile.MacroLayerHeightUM + sessionSet.Profile.FLThicknessUM;
            return _helpers.FiberInfillHelper.GetTetragridInfill(area, tetragridData, infillOffsetZUM);
        }
    }
}

/*
 * Forwards entity-filling work to the static EntityFillerHelper, and turns per-layer areas into
 * fiber and plastic infill for print islands. EntityFillerHelperWrapper is an instance front for
 * the helper methods, with injected dependencies, so callers can program against
 * IEntityFillerHelperWrapper. FiberInfillProducer holds one layer's context: session settings,
 * structure factory, helpers, absolute Z and layer index. Its subclasses compute fiber polygons
 * and plastic segments for an area in GetInfills. The caller then hands those results to
 * FillIntoPrintIsland, which wraps them in infill objects made by the factory and attaches them to
 * the island.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using InfillHelper = Aura.Engine.Util.GeometryBasics.InfillHelper;
using LayersStruct;
using LayersStruct.PrintLayer;
using LayersStruct.PrintLayer.ModelPrintLayer;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
using LayersStruct.PrintLayerFirst;
using MSClipperLib;
using Aura.Models.Enums;
using SettingsDB.Enums;
using SettingsDB.Models;
using SettingsDB.Settings;
using SettingsDB.Settings.PrintSettings;
using Slicer;

namespace EntityFiller
{
    /// <summary>
    /// Each method passes its arguments straight through to EntityFillerHelper. Where the helper
    /// needs a dependency, the wrapper adds one it holds.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EntityFillerHelperWrapper : IEntityFillerHelperWrapper
    {
		/// <summary>
		/// Only InfillHelperUtil and PolygonOptimizer are read from this. They go to the infill
		/// generators and to GetSupportIslands.
		/// </summary>
		private readonly UtilHelpers _helpers;
		/// <summary>
		/// Used only by GetSupportIslands, together with the layer structure factory below.
		/// </summary>
		private readonly ISupportHelperWrapper _supportHelperWrapper;
        private readonly ILayerStructFactory _layerStructFactory;

        public EntityFillerHelperWrapper(UtilHelpers helpers, ISupportHelperWrapper supportHelperWrapper, ILayerStructFactory layerStructFactory)
        {
            _helpers = helpers;
            _supportHelperWrapper = supportHelperWrapper;
            _layerStructFactory = layerStructFactory;
        }
		
        /// <summary>
        /// Same as GenerateInfill plus the proximity bounds. The wrapper appends
        /// _helpers.InfillHelperUtil as the last argument.
        /// </summary>
        public List<List<Segment>> GenerateInfillsWithMergeThin(
            List<List<List<IntPoint>>> areas, 
            long ewum, 
            long maxProximityDistance, 
            long minProximityDistance,
            double angle,
            int infillExtendIntoPerimeter)
        {
            return EntityFillerHelper.GenerateInfillsWithMergeThin(areas, ewum, maxProximityDistance, minProximityDistance, angle, infillExtendIntoPerimeter, _helpers.InfillHelperUtil);
        }

        public List<List<Segment>> GenerateInfill(
            List<List<List<IntPoint>>> areasForInfill, 
            long ewum,
            double angle,
            int infillExtendIntoPerimeter)
        {
            return EntityFillerHelper.GenerateInfill(areasForInfill, ewum, angle, infillExtendIntoPerimeter, _helpers.InfillHelperUtil);
        }

        /// <summary>
        /// Unlike the two methods above, this one passes no InfillHelperUtil to the helper.
        /// </summary>
        public List<List<Segment>> GenerateFillThinLines(
            List<List<List<IntPoint>>> areas, 
            long ewum, 
            long maxProximityDistance, 
            long minProximityDistance)
        {
            return EntityFillerHelper.GenerateFillThinLines(areas, ewum, maxProximityDistance, minProximityDistance);
        }

        public void MergeCloseLoops(List<List<List<Segment>>> loops, int ewum)
        {
            EntityFillerHelper.MergeCloseLoops(loops, ewum);
        }

        public void MarkSegmentsAsOverhang(
            List<List<List<Segment>>> segmentPolygonList,
            List<List<List<IntPoint>>> border,
            int speed,
            double perimeterFlowMultiplier)
        {
            EntityFillerHelper.MarkSegmentsAsOverhang(segmentPolygonList, border, speed, perimeterFlowMultiplier);
        }

        /// <summary>
        /// The argument nests one list deeper than the result. The helper reduces that extra level.
        /// </summary>
        public List<List<List<IntPoint>>> GenerateAreaRes(List<List<List<List<IntPoint>>>> areasAfterInset0)
        {
            return EntityFillerHelper.GenerateAreaRes(areasAfterInset0);
        }

        /// <summary>
        /// Returns a named tuple, so callers can take the two area sets by name.
        /// </summary>
        public (List<List<List<IntPoint>>> regularAreas, List<List<List<IntPoint>>> overhangAreas) GetRegularAndOverhangAreas(
            List<List<List<IntPoint>>> areas, 
            IReadOnlyList<List<List<IntPoint>>> prevLayerBorder, 
            long overhangOffset, 
            long selfSupportLength)
        {
            return EntityFillerHelper.GetRegularAndOverhangAreas(areas, prevLayerBorder, overhangOffset, selfSupportLength);
        }

        /// <summary>
        /// Forwards to EntityFillerHelper.GetMacroGroupsForSupports, not to a method named after
        /// models.
        /// </summary>
        public List<List<SupportLayerData>> GetMacroGroupsForModels(List<ISlicedModel> sm, List<int> zUMs)
        {
            return EntityFillerHelper.GetMacroGroupsForSupports(sm, zUMs);
        }

        /// <summary>
        /// Adds three dependencies ahead of the caller's values: the polygon optimizer, the support
        /// helper wrapper and the structure factory.
        /// </summary>
        public List<ISupportIsland> GetSupportIslands(
            SessionSet sessionSet,
            List<List<List<IntPoint>>> supportIslandsInLayer, 
            long absoluteZUM, 
            int layerIndex,
            SupportIslandType supportType)
        {
            return EntityFillerHelper.GetSupportIslands(sessionSet, _helpers.PolygonOptimizer, _supportHelperWrapper, _layerStructFactory, supportIslandsInLayer, absoluteZUM, layerIndex, supportType);
        }

        /// <summary>
        /// The index i and the two layer counts are passed through as given. Range checks on i are
        /// left to the helper.
        /// </summary>
        public EntityFillerHelper.SIAAreasByMacroLayersFP CreateSIA(int i, List<MicroLayer.MicroLayerMacro> macroLayers, int topLayerCount, int bottomLayerCount)
        {
            return EntityFillerHelper.CreateSIA(i, macroLayers, topLayerCount, bottomLayerCount);
        }

        public void SumSIA(int i, List<SlicedModel.SIAreas> sia, List<MicroLayer.MicroLayerMacro> macroLayers, int solidTop, int solidBottom)
        {
            EntityFillerHelper.SumSIA(i, sia, macroLayers, solidTop, solidBottom);
        }

        public void RemoveSpecialSIAFromSIA(int i, List<SlicedModel.SIAreas> siaSpecial, List<SlicedModel.SIAreas> sia)
        {
            EntityFillerHelper.RemoveSpecialSIAFromSIA(i, siaSpecial, sia);
        }

        public Dictionary<MicroLayer.MicroLayerBase, List<List<List<IntPoint>>>> SumAreaOcupies(List<MicroLayer.MicroLayerMacro> macroLayers)
        {
            return EntityFillerHelper.SumAreaOcupies(macroLayers);
        }

        public Dictionary<int, (int count, LayerEntity layer)> GetUniqueZUms(List<ISlicedModel> models)
        {
            return EntityFillerHelper.GetUniqueZUms(models);
        }

        public Dictionary<int, List<IModelPrintLayer>> SplitPrintLayersToFirstAndOther(List<IModelPrintLayer> pls)
        {
            return EntityFillerHelper.SplitPrintLayersToFirstAndOther(pls);
        }

        public List<List<List<IntPoint>>> GetOuterOnFL(IPrintLayer fl, SessionSet sessionSet)
        {
            return EntityFillerHelper.GetOuterOnFL(fl, sessionSet);
        }

        public List<List<List<IntPoint>>> GetFullIslandOnFL(IPrintLayer fl, SessionSet sessionSet)
        {
            return EntityFillerHelper.GetFullIslandOnFL(fl, sessionSet);
        }

        /// <summary>
        /// The createBrim delegate lets the helper build the brim object without knowing its
        /// concrete type. GenerateSkirt below works the same way.
        /// </summary>
        public IModelBrim GenerateBrim(SessionSet sessionSet, Func<IModelBrim> createBrim, List<List<List<IntPoint>>> outers)
        {
            return EntityFillerHelper.GenerateBrim(sessionSet, createBrim, outers);
        }

        public IModelSkirt GenerateSkirt(SessionSet sessionSet, Func<IModelSkirt> createSkirt, List<List<List<IntPoint>>> outers)
        {
            return EntityFillerHelper.GenerateSkirt(sessionSet, createSkirt, outers);
        }
    }
	
    /// <summary>
    /// Stores the layer context once, so GetInfills and FillIntoPrintIsland share it without
    /// passing it on each call.
    /// </summary>
    public abstract class FiberInfillProducer : IFiberInfillProducer
    {
        /// <summary>
        /// The subclasses read extrusion widths and the fiber extruder from this field. Other
        /// profile values come from the sessionSet argument of GetInfills.
        /// </summary>
        protected readonly SessionSet SessionSet;
        protected readonly ILayerStructFactory _factory;
        protected readonly UtilHelpers _helpers;
        /// <summary>
        /// _absoluteZUM and _layerIndex are passed unchanged into every infill object the factory
        /// creates.
        /// </summary>
        protected readonly long _absoluteZUM;
        protected readonly int _layerIndex;
        /// <summary>
        /// Chooses the kind of fiber infill object in FillIntoPrintIsland. It is separate from
        /// which subclass computed the geometry.
        /// </summary>
        protected readonly FiberInfillType _fiberType;

        /// <summary>
        /// Both subclasses return (null, null) when there is nothing to fill. The area's nesting
        /// matches the other area lists in this file: a list of polygon sets.
        /// </summary>
        public abstract (List<PolygonFiber> polygons, List<Segment> segments) GetInfills(List<List<List<IntPoint>>> area, SessionSet sessionSet, int macroLayerIndex);

        public FiberInfillProducer(SessionSet sessionSet, ILayerStructFactory factory, UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType)
        {
            SessionSet = sessionSet;
            _factory = factory;
            _helpers = helpers;
            _absoluteZUM = absoluteZUM;
            _layerIndex = layerIndex;
            _fiberType = fiberType;
        }

        /// <summary>
        /// Fiber and plastic results are handled independently, so an island can receive either,
        /// both or neither. A null island makes the whole call do nothing.
        /// </summary>
        public virtual void FillIntoPrintIsland(IPrintIsland printIsland, List<PolygonFiber> polygonsAndTails, List<List<Segment>> plastic)
        {
            if (printIsland is null) 
                return;

            // FIBER INFILLS:
            if (polygonsAndTails.TrueAny())
            {
                IFiberInfill fiberInfill = null;
                // Only SOLID gives a solid fiber infill. Every other FiberInfillType value falls
                // to the cellular branch.
                if (_fiberType == FiberInfillType.SOLID)
                {
                    fiberInfill = _factory.CreateFiberInfillSolid(SessionSet, _helpers.PolygonOptimizer, _absoluteZUM, _layerIndex);
                }
                else
                {
                    fiberInfill = _factory.CreateFiberInfillCellular(SessionSet, _helpers.PolygonOptimizer, _absoluteZUM, _layerIndex);
                }
                fiberInfill.Polygons.AddRange(polygonsAndTails);
                // Assigns a new single-element list, so any FiberInfill the island held before is
                // replaced, not added to.
                printIsland.FiberInfill = new List<IFiberInfill> { fiberInfill };
            }

            // NON FIBER INFILLS:
            if (plastic.TrueAny())
            {
                // SOLID INFILLS :
                ISolidInfill solidInfill = null;
                // Plastic segments always become a solid infill, whatever the fiber type.
                solidInfill = _factory.CreateSolidInfill(SessionSet, _helpers.PolygonOptimizer, _absoluteZUM, _layerIndex);

                solidInfill.SegmentPolygons.AddRange(plastic);
                // SolidInfills is likewise replaced with a one-element list.
                printIsland.SolidInfills = new List<ISolidInfill> { solidInfill };
            }
        }
    }

    public class FiberInfillProducerSolid : FiberInfillProducer
    {
        public FiberInfillProducerSolid(SessionSet sessionSet, ILayerStructFactory factory, UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType) : base(sessionSet, factory, helpers, absoluteZUM, layerIndex, fiberType) { }

        /// <summary>
        /// Settings are read only after the empty check, so an empty area needs no fiber extruder
        /// slot.
        /// </summary>
        public override (List<PolygonFiber> polygons, List<Segment> segments) GetInfills(List<List<List<IntPoint>>> area, SessionSet sessionSet, int macroLayerIndex)
        {
            if (area is null || area.Any() == false)
                return (null, null);

            // The plastic cellular width becomes ewum and the fiber solid width becomes ewumLocal.
            // FiberInfillData receives them in the order (ewumLocal, ewum).
            int ewum = SessionSet.Profile.InfillPCellularEWUM;
            int ewumLocal = SessionSet.Profile.InfillFSolidEWUM;
            // The cast requires the fiber slot's extruder to be ExtruderCSettings, or it throws
            // InvalidCastException. The distance is the cut distance plus 5000: for example, a cut
            // distance of 20000 gives dd = 25000.
            int dd = ((ExtruderCSettings)SessionSet.InfillFiberSlot.Extruder).CutDistanceUM + 5000;
            int infillFSolidExtendIntoPerimetersUM = sessionSet.Profile.InfillFSolidExtendIntoPerimetersUM;
            // The profile's angle list travels with the fiber data in SolidFiberInfillData.
            var angles = sessionSet.Profile.GetTrueAngles();

            var data = new InfillHelper.FiberInfillData(ewumLocal, ewum, sessionSet.Profile.InfillFSolidMinSegmentLengthUM, dd, infillFSolidExtendIntoPerimetersUM);
            var inData = new InfillHelper.SolidFiberInfillData(data, angles);

            // The solid helper is the only one given macroLayerIndex.
            return _helpers.FiberInfillHelper.GetSolidInfill(area, inData, macroLayerIndex);
        }
    }

    public class FiberInfillProducerCellularRhombic : FiberInfillProducer
	{
		public FiberInfillProducerCellularRhombic(SessionSet sessionSet, ILayerStructFactory factory, UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType) : base(sessionSet, factory, helpers, absoluteZUM, layerIndex, fiberType) { }

		/// <summary>
		/// Follows the same steps as the solid producer, but uses the cellular width, minimum
		/// segment length and extend-into-perimeter settings plus the rhombic grid parameters.
		/// </summary>
		public override (List<PolygonFiber> polygons, List<Segment> segments) GetInfills(List<List<List<IntPoint>>> area, SessionSet sessionSet, int macroLayerIndex)
		{
			if (area is null || area.Any() == false)
				return (null, null);

			int ewum = SessionSet.Profile.InfillPCellularEWUM;
			int ewumLocal = SessionSet.Profile.InfillFCellularEWUM;
			int dd = ((ExtruderCSettings)SessionSet.InfillFiberSlot.Extruder).CutDistanceUM + 5000;
			int infillFCellularExtendIntoPerimetersUM = sessionSet.Profile.InfillFCellularExtendIntoPerimetersUM;

			// Density and the two rib angles are taken as whole numbers from the profile and
			// passed unchanged into RombicGridInfillData.
			int fillDensity = sessionSet.Profile.InfillFRhombicFillDensity;
			int firstLayerAngle = sessionSet.Profile.InfillFRhombicFirstRibAngle;
			int secondLayerAngle = sessionSet.Profile.InfillFRhombicSecondRibAngle;

			// A density of zero gives no infill, returning the same (null, null) as an empty area.
			// The extruder cast above has still run by this point.
			if (fillDensity == 0)
				return (null, null);

			var data = new InfillHelper.FiberInfillData(ewumLocal, ewum, SessionSet.Profile.InfillFCellularMinSegmentLengthUM, dd, infillFCellularExtendIntoPerimetersUM);
			var inData = new InfillHelper.RombicGridInfillData(data, fillDensity, firstLayerAngle, secondLayerAngle);

			// macroLayerIndex is not passed on here. The result depends only on the area and the
			// settings gathered above.
			return _helpers.FiberInfillHelper.GetRombicInfill(area, inData);
		}
	}
}

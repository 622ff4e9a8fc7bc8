/*
 * Turns one slice of a print layer into print entities (outer perimeters, micro-infill, solid,
 * overhang, cellular and fiber infill) and then groups them by island. CreateAllAreas sets
 * AllArea, and AddMask then trims masks to it and, for full masks, removes their area from it, so
 * it has to run after CreateAllAreas. GenerateInset0 leaves AreaAfterInsetP0 and _insetP0Gaps,
 * which GenerateMicroinfill then fills. Each entity list this class fills is created on its first
 * use. GetPrintLayer hands AllArea to SplitByIslands, which gives every island the entity parts
 * found within a widening distance of it. Internal masks bring their own settings and producers
 * and get their own infill passes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using EntityFiller.Mask;
using LayersStruct;
using LayersStruct.PrintLayer.ModelPrintLayer;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using MSClipperLib;
using Aura.Models.Enums;
using SettingsDB.Enums;
using SettingsDB.Models;
using SettingsDB.Settings;
using SettingsDB.Settings.PrintSettings;
using Slicer;

namespace EntityFiller.MicroLayer
{
    public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity
    {
        /// <summary>
        /// Full masks added through AddMask, whose area has already been removed from AllArea; they
        /// are read back as a read-only view or by priority, and emptied by ClearFullMasks.
        /// </summary>
        protected List<FullMask> _fullMasks;

        /// <summary>
        /// Gap areas returned by the inset generator for each island in GenerateInset0.
        /// GenerateMicroinfill appends them to the micro-infill area, so they are filled even when
        /// no area is left inside the perimeters.
        /// </summary>
        protected readonly List<List<List<IntPoint>>> _insetP0Gaps;

        /// <summary>
        /// Gap Limit Between Lines as a multiple of nozzle diameter. Upper Limit
        /// </summary>
        protected const double MAX_GAP_WIDTH_COEFF = 1.6;

        /// <summary>
        /// Gap Limit Between Lines as a multiple of nozzle diameter. Lower Limit
        /// </summary>
        protected const double MIN_GAP_WIDTH_COEFF = 0.2;
        /// <summary>
        /// Constant: SPLIT_ISLAND_MIN_DISTANCE
        /// </summary>
        protected const int SPLIT_ISLAND_MIN_DISTANCE = 10;
        /// <summary>
        /// Constant: SPLIT_ISLAND_MAX_DISTANCE
        /// </summary>
        protected const int SPLIT_ISLAND_MAX_DISTANCE = 1000;
        /// <summary>
        /// Constant: SPLIT_ISLAND_DISTANCE_STEP_FIRST_STAGE
        /// </summary>
        protected const int SPLIT_ISLAND_DISTANCE_STEP_FIRST_STAGE = 20;
        /// <summary>
        /// Constant: SPLIT_ISLAND_DISTANCE_STEP_SECOND_STAGE
        /// </summary>
        protected const int SPLIT_ISLAND_DISTANCE_STEP_SECOND_STAGE = 100;
        /// <summary>
        /// Constant: SPLIT_ISLAND_SECOND_STAGE_MIN
        /// </summary>
        protected const int SPLIT_ISLAND_SECOND_STAGE_MIN = 100;

        /// <summary>
        /// Created empty in the constructor and exposed to subclasses through AreaInsetGaps;
        /// nothing in this class adds to it.
        /// </summary>
        private readonly List<List<List<IntPoint>>> _areaInsetGaps;

        /// <summary>
        /// Builds every entity made here, from the print layer to each inset and infill, and each
        /// one gets this layer's settings, polygon optimizer, Z position and layer index.
        /// </summary>
        protected readonly ILayerStructFactory _layerStructFactory;

        /// <summary>
        /// Supplies the inset generator used by GenerateInset0, the plastic infill helper handed to
        /// the cellular producer, and the polygon optimizer given to every entity.
        /// </summary>
        protected readonly UtilHelpers _helpers;

        /// <summary>
        /// Produces the infill lines, the fill-thin-lines result and the split of an area into
        /// overhang and regular parts that the generation methods below rely on.
        /// </summary>
        protected readonly IEntityFillerHelperWrapper _entityFillerHelper;

        /// <summary>
        /// Used in the constructor to build the cellular and fiber producers, and handed on to
        /// every internal mask created in AddMask.
        /// </summary>
        protected readonly IEntityFillerFactory _entityFillerFactory;

        /// <summary>
        /// Set by SetInfillAngles and 0 until then; the solid angle drives plain solid infill,
        /// unless the overhang angle replaces it.
        /// </summary>
        protected double _solidInfillAngle;

        /// <summary>
        /// The micro angle drives micro, solid micro and cellular micro infill for this layer's own
        /// area; internal masks use their own MicroInfillAngle.
        /// </summary>
        protected double _microInfillAngle;

        /// <summary>
        /// Used only for this layer's own entry in the GenerateInfill task list; each internal mask
        /// brings its own cellular angle.
        /// </summary>
        protected double _cellularInfillAngle;

        /// <summary>
        /// Area taken by the macro layer, stored by SetAreaMacroLayer. GenerateMicroinfill
        /// subtracts it from the area left after the perimeters, and when it is empty while fiber
        /// infill is on, cellular micro-infill is skipped.
        /// </summary>
        protected List<List<List<IntPoint>>> _areaMacroLayer;

        protected List<List<List<IntPoint>>> AreaInsetGaps => _areaInsetGaps;
        /// <summary>Проверить пустая ли область _areaMacroLayer</summary>
        private bool IsEmptyAreaMacroLayer => !_areaMacroLayer.TrueAny();

        /// <summary>
        /// Flags for which entity kinds this layer produces; GenerateInset0 tests INSET0 here, and
        /// GenerateInfill passes these flags for this layer's own entry.
        /// </summary>
        private readonly LayerEntity _layerEntity;

        /// <inheritdoc />
        public LayerEntity LayerEntity => _layerEntity;

        /// <summary>
        /// Internal masks in the order they were added. The order matters: GetAreaResWithoutMasks
        /// subtracts their areas in this order, and GenerateMicroinfill lets the first matching
        /// mask claim an overlap.
        /// </summary>
        private List<InternalMask> _internalMasks;

        /// <inheritdoc />
        public List<InternalMask> InternalMasks
        {
            get => _internalMasks;
            private set => _internalMasks = value;
        }

        /// <summary>
        /// Support blocker masks are only collected here; nothing in this class reads them back.
        /// </summary>
        private List<BlockSupportMask> _supportBlockMasks;

        /// <inheritdoc />
        public List<BlockSupportMask> SupportBlockMasks
        {
            get => _supportBlockMasks;
            private set => _supportBlockMasks = value;
        }
        /// <summary>
        /// Support enforcer masks are likewise only collected by AddMask.
        /// </summary>
        private List<EnforceSupportMask> _supportEnforceMasks;

        /// <inheritdoc />
        public List<EnforceSupportMask> SupportEnforceMasks
        {
            get => _supportEnforceMasks;
            private set => _supportEnforceMasks = value;
        }

        /// <inheritdoc />
        public List<List<List<IntPoint>>> AreaRes { get; protected set; }
        /// <inheritdoc />
        public void ChangeAreaRes(IEnumerable<List<List<IntPoint>>> areaRes)
        {
            // An existing list instance is kept and only its contents are replaced, so any holder
            // of the AreaRes reference sees the new areas.
            if (AreaRes == null) AreaRes = new List<List<List<IntPoint>>>();
            else AreaRes.Clear();

            AreaRes.AddRange(areaRes);
        }
        /// <inheritdoc />
        public void SetAreaMacroLayer(List<List<List<IntPoint>>> areaMacroLayer)
        {
            // Stores the value returned by PolygonHelper.Clone rather than the caller's list.
            _areaMacroLayer = PolygonHelper.Clone(areaMacroLayer);
        }

        /// <summary>
        /// Area for solid micro-infill, used by GenerateSolidInfill when the layer flags include
        /// INSET0; it is assigned from outside this class.
        /// </summary>
        private List<List<List<IntPoint>>> _siaForMicro;
        /// <inheritdoc />
        public List<List<List<IntPoint>>> SIAForMicro
        {
            get => _siaForMicro;
            set => _siaForMicro = value;
        }

        /// <summary>
        /// Area for plain solid infill, used by GenerateSolidInfill when the layer flags include
        /// INFILL_P; it is also assigned from outside.
        /// </summary>
        private List<List<List<IntPoint>>> _sia;
        /// <inheritdoc />
        public List<List<List<IntPoint>>> SIA
        {
            get => _sia;
            set => _sia = value;
        }

        /// <inheritdoc />
        public virtual List<List<List<IntPoint>>> AreaForSolid => _areaMacroLayer;

        /// <summary>
        /// Picks the per-layer extrusion widths, is passed to every entity, and is compared with
        /// the first-layer indexes in GenerateSolidInfill to decide on an overhang split.
        /// </summary>
        private readonly int _layerIndex;
        /// <inheritdoc />
        public int LayerIndex => _layerIndex;
        /// <summary>
        /// Stored and exposed only; GenerateInfill takes its macro layer index as a separate
        /// argument.
        /// </summary>
        private readonly int _macroLayerIndex;
        /// <inheritdoc />
        public int MacroLayerIndex => _macroLayerIndex;

        /// <summary>
        /// Absolute z-position of model with calculated layer height in MikroMeters
        /// </summary>
        private readonly int _absoluteZUM;

        /// <inheritdoc />
        public int AbsoluteZUM => _absoluteZUM;
        /// <summary>
        /// результат расчётов сегментации после InsetP0
        /// </summary>
        private List<List<List<IntPoint>>> _areaAfterInsetP0;


        /// <inheritdoc />
        public List<List<List<IntPoint>>> AreaAfterInsetP0
        {
            // Area left inside the outer perimeters. GenerateInset0 sets it and
            // GenerateMicroinfill reads it, so the two must run in that order.
            get => _areaAfterInsetP0;
            private set => _areaAfterInsetP0 = value;
        }

        /// <summary>
        /// Created in the constructor for every layer, from the profile's cellular fill type.
        /// </summary>
        private readonly ICellularInfillProducer _cellularInfillProducer;
        /// <inheritdoc />
        public ICellularInfillProducer CellularInfillProducer => _cellularInfillProducer;

        /// <summary>
        /// Created only when the profile enables fiber infill and null otherwise; GenerateInfill
        /// reaches the fiber pass only when that same profile flag is set.
        /// </summary>
        private readonly IFiberInfillProducer _fiberInfillProducer;
        /// <inheritdoc />
        public IFiberInfillProducer FiberInfillProducer => _fiberInfillProducer;



        /// <summary>
        /// All islands of the layer, one outer list per island. SplitByIslands reads the first
        /// contour of each island separately, and full masks shrink this area in AddMask.
        /// </summary>
        private List<List<List<IntPoint>>> _allArea;
        /// <inheritdoc />
        public List<List<List<IntPoint>>> AllArea
        {
            get => _allArea;
            private set => _allArea = value;
        }
        /// <summary>
        /// Band covering the outer perimeters, built in GenerateInset0 from their first outer and
        /// inner contour sets widened by half a path width.
        /// </summary>
        private List<List<List<IntPoint>>> _borderInset0;
        /// <inheritdoc />
        public List<List<List<IntPoint>>> BorderInset0
        {
            get => _borderInset0;
            private set => _borderInset0 = value;
        }

        /// <summary>
        /// Settings for this layer: the profile supplies widths, counts and flags, and the Inset0
        /// and solid infill slots supply nozzle diameters.
        /// </summary>
        private SessionSet _sessionSet;
        /// <inheritdoc />
        public SessionSet SessionSet
        {
            get => _sessionSet;
            private set => _sessionSet = value;
        }

        /// <summary>
        /// Outer-perimeter entities, one per island in GenerateInset0 that produced at least one
        /// non-empty outer loop.
        /// </summary>
        protected List<IInset0Plastic> _insets0Plastic;

        /// <summary>
        /// Inner plastic perimeters, assigned outside this class; the overhang tasks and
        /// SplitByIslands read them.
        /// </summary>
        protected internal List<IInsetXPlastic> _insetsXPlastic;

        /// <summary>
        /// Inner fiber perimeters, assigned outside this class; they are read in the same places as
        /// the plastic ones.
        /// </summary>
        protected internal List<IInsetXFiber> _insetsXFiber;

        /// <summary>
        /// Solid infill entities built from SIA by GenerateSolidInfill, with no occupied area
        /// recorded.
        /// </summary>
        protected List<ISolidInfill> _solidInfills;

        /// <summary>
        /// Fiber infill entities, solid or cellular depending on the profile's fiber infill type.
        /// </summary>
        protected internal List<IFiberInfill> _fiberInfill;

        /// <summary>
        /// Shared by several paths: regular solid micro-infill, regular fill gaps and cellular
        /// micro-infill all append here.
        /// </summary>
        protected List<IMicroInfill> _microInfill;

        /// <summary>
        /// Filled by the overhang micro-infill pass, overhang fill gaps and overhang solid
        /// micro-infill.
        /// </summary>
        protected List<IOverhangMicroInfill> _overhangMicroInfill;

        /// <summary>
        /// Overhang part of first-layer solid infill, made only when overhang infill is on.
        /// </summary>
        protected List<IOverhangSolidInfill> _overhangSolidInfill;

        /// <summary>
        /// Solid micro-infill from SIAForMicro, kept apart from _microInfill so that each print
        /// island gets it in a separate list.
        /// </summary>
        protected List<IMicroInfill> _solidMicroInfills;

        /// <summary>
        /// Cellular infill for the INFILL_P area, made only when fiber infill is off in the
        /// profile.
        /// </summary>
        protected internal List<ICellularInfill> _cellularInfills;

        /// <summary>
        /// Cellular entities made from the segments the fiber producer leaves over; SplitByIslands
        /// merges them into each island's CellularInfills.
        /// </summary>
        protected internal List<ICellularInfill> _cellularInfillsInFiber;

        protected MicroLayerBase(int absoluteZUM, int layerIndex, int macroLayerIndex, LayerEntity layerEntity, ILayerStructFactory geometryFact
        , SessionSet sessionSet, UtilHelpers helpers, IEntityFillerHelperWrapper entityFillerHelper, IEntityFillerFactory eff
            )
        {
            _absoluteZUM = absoluteZUM;
            _helpers = helpers;
            _insetP0Gaps = new List<List<List<IntPoint>>>();
            _layerIndex = layerIndex;
            SupportBlockMasks = new List<BlockSupportMask>();
            SessionSet = sessionSet;
            _entityFillerFactory = eff;
            _layerStructFactory = geometryFact;
            _fullMasks = new List<FullMask>();
            _entityFillerHelper = entityFillerHelper;
            // SessionSet must be assigned above this call, because the cellular producer needs the
            // profile's cellular fill type; it is built for every layer, unlike the fiber
            // producer.
            _cellularInfillProducer = _entityFillerFactory.CreateCellularInfillProducer(
                _helpers.InfillHelperPlastic, SessionSet.Profile.InfillPCellularFillType);

            _layerEntity = layerEntity;
            // These start as empty lists, so later steps can append without null checks;
            // BorderInset0 in particular is added to by GenerateInset0.
            AreaAfterInsetP0 = new List<List<List<IntPoint>>>();
            BorderInset0 = new List<List<List<IntPoint>>>();
            SupportEnforceMasks = new List<EnforceSupportMask>();
            AreaRes = new List<List<List<IntPoint>>>();
            _macroLayerIndex = macroLayerIndex;
            _areaInsetGaps = new List<List<List<IntPoint>>>();
            InternalMasks = new List<InternalMask>();
            if (SessionSet.Profile.GenerateFiberInfill)
            {
                // The fiber producer is bound to this layer's Z and index, so it is usable only
                // for this layer.
                _fiberInfillProducer = _entityFillerFactory.CreateFiberInfillProducer(SessionSet, _entityFillerFactory, _layerStructFactory, helpers, AbsoluteZUM, LayerIndex);
            }
        }

        /// <inheritdoc />
        public void CreateAllAreas(IEnumerable<List<List<IntPoint>>> islands)
        {
            var islands_pr = new List<List<List<IntPoint>>>();
            var islands_no_pr = new List<List<IntPoint>>();
            foreach (var island in islands)
            {
                // First throws InvalidOperationException when an island has no contours, so every
                // island must hold at least one contour.
                var island_pr = island.First();
                islands_pr.Add(island);
                islands_no_pr.Add(island_pr);
            }

            // AllArea becomes a new outer list, but the island lists inside it are the caller's
            // own.
            AllArea = islands_pr;
        }

        /// <inheritdoc />
        public IModelPrintLayer GetPrintLayer()
        {
            var printLayer = _layerStructFactory.CreatePrintLayer(AbsoluteZUM);
            // Entities must already be generated, because SplitByIslands builds islands only from
            // what the entity lists hold at this moment.
            var islands = SplitByIslands(AllArea);
            printLayer.Islands.AddRange(islands);
            return printLayer;
        }

        /// <inheritdoc />
        public void SetInfillAngles(double solidInfillAngle, double microInfillAngle, double cellularInfillAngle)
        {
            _solidInfillAngle = solidInfillAngle;
            _microInfillAngle = microInfillAngle;
            _cellularInfillAngle = cellularInfillAngle;
        }

        /// <summary>
        /// Производит операции заполнения слоем нулевого инсета
        /// </summary>
        public void GenerateInset0()
        {
            // Without INSET0 the method returns at once and leaves AreaAfterInsetP0 and
            // BorderInset0 as they are.
            if (!LayerEntity.HasFlag(LayerEntity.INSET0)) return;
            if (!AllArea.TrueAny())
            {
                // An empty layer passes the same list reference on as the remaining area.
                AreaAfterInsetP0 = AllArea;
                return;
            }

            var pathWidthMicroMeters = SessionSet.Profile.GetEWUMInset0(LayerIndex);
            // With zero perimeters no inset entity is made, and the area for micro-infill is
            // AllArea shrunk by one path width through GetInsetOuter.
            if (SessionSet.Profile.Inset0Count == 0)
            {
                BorderInset0 = AreaAfterInsetP0;
                AreaAfterInsetP0 = PolygonHelper.Clone(EntityFillerHelper.GetInsetOuter(AllArea, pathWidthMicroMeters, SPLIT_ISLAND_MIN_DISTANCE));
                return;
            }

            var newAreaAfterInsetP0 = new List<List<List<IntPoint>>>();
            var inset0Count = SessionSet.Profile.Inset0Count;

            foreach (var l in AllArea)
            {
                // Each island goes through the inset generator on its own with the configured
                // count; it returns the area left inside, the outer and inner loop sets, and gap
                // areas.
                var (areaAfterInsets, outers, inners, gaps) =
                    _helpers.InsetPlasticHelper.GenerateInsets(pathWidthMicroMeters, inset0Count, l, false, true, false);
                if (areaAfterInsets.TrueAny())
                {
                    newAreaAfterInsetP0.AddRange(areaAfterInsets);
                }

                if (gaps.TrueAny())
                {
                    _insetP0Gaps.AddRange(gaps);
                }

                if (outers.TrueAny())
                {
                    // Only islands with at least one non-empty outer set get an entity, and empty
                    // sets are filtered out when outers and inners are copied in.
                    if (outers.Count(o => o.TrueAny()) > 0)
                    {
                        var n = _layerStructFactory.CreateInset0Plastic(SessionSet, _helpers.PolygonOptimizer, AbsoluteZUM, LayerIndex);
                        if (outers.Any())
                        {
                            n.Outers.AddRange(outers.Where(o => o.TrueAny()));
                        }

                        if (inners.Any())
                        {
                            n.Inners.AddRange(inners.Where(o => o.TrueAny()));
                        }

                        // The border comes only from the first outer and the first inner set.
                        // Empty segment lists are dropped and each remaining one is turned into a
                        // point contour.
                        var q = new List<List<IntPoint>>();
                        if (n.Outers.TrueAny())
                        {
                            q.AddRange(n.Outers.First().Where(s => s.Count != 0).Select(PolygonHelper.SegmentsToPoints).ToList());
                        }

                        if (n.Inners.TrueAny())
                        {
                            q.AddRange(n.Inners.First().Where(s => s.Count != 0).Select(PolygonHelper.SegmentsToPoints).ToList());
                        }

                        if (q.TrueAny())
                        {
                            // The contours are regrouped into islands and grown by half a path
                            // width, so a 450 µm width gives a 225 µm offset and the band covers
                            // the printed loops.
                            BorderInset0.AddRange(PolygonHelper.Offset(PolygonHelper.ProcessIntoSeparateIsland(q),
                                pathWidthMicroMeters / 2, SPLIT_ISLAND_MIN_DISTANCE, false));
                        }

                        if (_insets0Plastic == null)
                        {
                            _insets0Plastic = new List<IInset0Plastic>();
                        }

                        _insets0Plastic.Add(n);
                    }
                }
            }

            // The remaining area of every island replaces AreaAfterInsetP0 in a single assignment
            // once all islands are done.
            AreaAfterInsetP0 = newAreaAfterInsetP0;
        }

        /// <summary>
        /// Произвести заполнение микро-инфилом области, оставшейся после нулевого инсета
        /// </summary>
        public void GenerateMicroinfill(IReadOnlyList<List<List<IntPoint>>> prevBorder)
        {
            // Returns only when both the remaining area and the perimeter gaps are empty; either
            // one alone is enough to continue.
            if (!AreaAfterInsetP0.TrueAny() && !_insetP0Gaps.TrueAny()) return;
            var areaForMicroInfill = new List<List<List<IntPoint>>>();
            if (AreaAfterInsetP0.TrueAny())
            {
                // The macro-layer area is cut out of what is left inside the perimeters, so
                // micro-infill covers only the part the macro layer does not.
                var temp1 = AreaAfterInsetP0
                    .Flatten()
                    .Difference(_areaMacroLayer.Flatten(), SPLIT_ISLAND_MIN_DISTANCE, false, true);
                areaForMicroInfill = temp1;
            }

            if (_insetP0Gaps.TrueAny())
            {
                // Gaps are appended after the subtraction, so the macro-layer area does not reduce
                // them.
                areaForMicroInfill.AddRange(_insetP0Gaps);
            }

            // The combined area is cleaned with fixed parameters, and if nothing survives no
            // micro-infill is made.
            areaForMicroInfill = PolygonHelper.CleanPolygons(areaForMicroInfill, 50, false, 8000, 150000);
            if (!areaForMicroInfill.TrueAny()) return;
            var (genMicroinfillArea, genFillGapsArea) =
                SplitOffNarrowGaps(areaForMicroInfill);
            // Any top or bottom solid layer in the profile (for example 3 + 0 = 3 > 0) makes the
            // whole area solid: wide parts become solid micro-infill, narrow parts become fill
            // gaps, and the cellular branch is skipped.
            if (this.SessionSet.Profile.InfillSTopLayerCount + this.SessionSet.Profile.InfillSBottomLayerCount > 0)
            {
                this.GenerateSolidMicroInfill(genMicroinfillArea,
                    prevBorder, this.SessionSet);
                this.GenerateFillGaps(genFillGapsArea, prevBorder, this.SessionSet);
                return;
            }

            // Otherwise the wide part gets cellular micro-infill, and each internal mask claims
            // its overlap with it first.
            var basicArea = genMicroinfillArea;

            foreach (var n in this.InternalMasks)
            {
                // The overlap is removed from basicArea before the next mask is tested, so an area
                // under two masks goes only to the earlier mask in list order.
                var intersect = PolygonHelper.Intersect(basicArea, n.AllArea);
                basicArea = basicArea.Difference(intersect, SPLIT_ISLAND_MIN_DISTANCE, true);
                // The overlap uses the mask's settings, producer and micro angle, and is skipped
                // only when the mask's profile uses fiber infill and the macro area is empty.
                if (!n.SessionSet.Profile.GenerateFiberInfill || !this.IsEmptyAreaMacroLayer)
                {
                    this.GenerateCellularInfillMicro(intersect,
                        n.SessionSet, n.CellularInfillProducer,
                        n.MicroInfillAngle);
                }
            }

            // Whatever no mask claimed is filled with this layer's own settings, cellular producer
            // and micro angle, under the same fiber and macro-area condition.
            if (!this.SessionSet.Profile.GenerateFiberInfill || !this.IsEmptyAreaMacroLayer)
            {
                this.GenerateCellularInfillMicro(basicArea,
                    this.SessionSet, this.CellularInfillProducer, this._microInfillAngle);
            }
        }

        /// <summary>
        /// Сгенерировать solid microinfill с разделением на нависающую и обычную области
        /// </summary>
        protected virtual void GenerateSolidMicroInfill(
            List<List<List<IntPoint>>> area,
            IReadOnlyList<List<List<IntPoint>>> prevBorder, SessionSet sessionSet)
        {
            if (sessionSet.Profile.GenerateOverhangInfill)
            {
                // Width of the first layer is perimeter count times per-layer perimeter width, for
                // example 2 × 450 = 900 µm; with prevBorder and the self-support distance, the
                // helper uses it to split the area into overhang and regular parts.
                var widthOfFirstLayer = sessionSet.Profile.Inset0Count *
                                        sessionSet.Profile.GetEWUMInset0(LayerIndex);
                var (overhangArea, regularAreaForMicroinfill) =
                    this._entityFillerHelper.GetRegularAndOverhangAreas(area, prevBorder,
                        widthOfFirstLayer, sessionSet.Profile.SelfSupportDistanceUM);
                // The regular part is filled before the overhang part, and each one goes into its
                // own entity list.
                this.GenerateSolidMicroInfill(regularAreaForMicroinfill, sessionSet);
                this.GenerateOverhangMicroInfill(overhangArea, sessionSet);
                return;
            }

            this.GenerateSolidMicroInfill(area, sessionSet);
        }

        /// <summary>
        /// Fills the area with straight lines at the micro angle using the per-layer perimeter
        /// width, and records the area next to the lines as the space the entity occupies.
        /// </summary>
        protected void GenerateSolidMicroInfill(List<List<List<IntPoint>>> areaForMicroInfill,
            SessionSet sessionSet)
        {
            if (!areaForMicroInfill.TrueAny()) return;
            var pathWidthMicroMeters =
                sessionSet.Profile.GetEWUMInset0(this.LayerIndex);
            var infillExtendIntoPerimeterUM = sessionSet.Profile.InfillExtendIntoPerimeterUM;
            var area = this._entityFillerHelper.GenerateInfill(areaForMicroInfill, pathWidthMicroMeters,
                this._microInfillAngle, infillExtendIntoPerimeterUM);
            // An empty line set adds no entity.
            if (area.Any())
            {
                var microinfill = this._layerStructFactory.CreateMicroInfill(sessionSet,
                    this._helpers.PolygonOptimizer,
                    this.AbsoluteZUM, this.LayerIndex);

                microinfill.SegmentPolygons.AddRange(area);
                microinfill.AreaOccupied.AddRange(areaForMicroInfill);

                // The list is created on first use with this entity as its only element, and the
                // return skips the AddRange below.
                if (this._microInfill == null)
                {
                    this._microInfill = new List<IMicroInfill> {microinfill};
                    return;
                }

                this._microInfill.AddRange(new List<IMicroInfill> {microinfill});
            }
        }

        /// <summary>
        /// Сгенерировать микро-инфилл для нависающей области
        /// </summary>
        private void GenerateOverhangMicroInfill(List<List<List<IntPoint>>> area, SessionSet sessionSet)
        {
            if (!area.TrueAny()) return;
            // Uses the profile's Inset0EWUM, not the per-layer width that regular micro-infill
            // uses.
            var pathWidthMicroMeters = sessionSet.Profile.Inset0EWUM;
            var infillExtendIntoPerimeterUM = sessionSet.Profile.InfillExtendIntoPerimeterUM;
            var angle = this._microInfillAngle;
            // When supports are on, the lines follow the profile's overhang angle instead of the
            // micro angle.
            if (sessionSet.Profile.GenerateSupport)
            {
                angle = SessionSet.Profile.GetOverhangInfillAngle();
            }

            var segments = this._entityFillerHelper.GenerateInfill(area,
                pathWidthMicroMeters, angle, infillExtendIntoPerimeterUM);
            if (segments.TrueAny())
            {
                var microinfill = this._layerStructFactory.CreateOverhangMicroInfill(sessionSet,
                    this._helpers.PolygonOptimizer,
                    this.AbsoluteZUM, this.LayerIndex);
                microinfill.AreaOccupied.AddRange(area);
                microinfill.SegmentPolygons.AddRange(segments);

                // A list that is null or holds no entries is replaced by a new list containing
                // only this entity.
                if (!this._overhangMicroInfill.TrueAny())
                {
                    this._overhangMicroInfill = new List<IOverhangMicroInfill> {microinfill};
                    return;
                }

                this._overhangMicroInfill.AddRange(new List<IOverhangMicroInfill> {microinfill}
                );
            }
        }

        /// <summary>
        /// Отделяет от области узкие зазоры, в которые не помещается микро-инфилл
        /// </summary>
        /// <param name="areaForMicroInfill">область для микро-инфилла</param>
        /// <returns>область для микро-инфилла без зазоров и сами зазоры</returns>
        private (List<List<List<IntPoint>>> microinfillArea, List<List<List<IntPoint>>> fillGapsArea)
            SplitOffNarrowGaps(List<List<List<IntPoint>>> areaForMicroInfill)
        {
            // The opening below runs on the clone, while the final difference runs on the argument
            // list itself.
            var clone = PolygonHelper.Clone(areaForMicroInfill);
            // The direct casts throw InvalidCastException if the Inset0 slot or its extruder is of
            // another type.
            long nozzleDiameterUM = ((ExtruderPSettings) ((ISEMPP) SessionSet.Inset0Slot).Extruder).NozzleDiameterUM;
            var narrowParts = new List<List<List<IntPoint>>>();

            if (areaForMicroInfill != null)
            {
                foreach (var polygon in clone)
                {
                    // Shrinking each polygon by half of 1.6 nozzle widths and growing it back
                    // removes the parts narrower than that width; for a 400 µm nozzle the offsets
                    // are −320 and +320 µm, so strips under 640 µm disappear.
                    var opened = PolygonHelper.Offset(polygon, (long) (-nozzleDiameterUM * MAX_GAP_WIDTH_COEFF) / 2L,
                        100d, SPLIT_ISLAND_MIN_DISTANCE, true);
                    opened = PolygonHelper.Offset(opened, (long) (nozzleDiameterUM * MAX_GAP_WIDTH_COEFF) / 2L,
                        100d, SPLIT_ISLAND_MIN_DISTANCE, true);
                    // What the opening removed is the narrow part, and each piece is grown by 10
                    // µm so that it reaches into the wide area next to it.
                    var gaps = PolygonHelper.Difference(polygon, opened, SPLIT_ISLAND_MIN_DISTANCE, false, true)
                        .Select(g => PolygonHelper.Offset(g, 10L, SPLIT_ISLAND_MIN_DISTANCE, false))
                        .ToList();
                    narrowParts.AddRange(gaps);
                }
            }

            // If no narrow part survives cleaning, the wide area is the whole clone and the gap
            // list is empty.
            narrowParts = PolygonHelper.CleanPolygons(narrowParts, 50, false, 8000, 150000);
            if (!narrowParts.TrueAny())
            {
                return (clone, new List<List<List<IntPoint>>>());
            }

            // Otherwise the grown gaps are cut out of the area, so the wide area returned and the
            // gaps returned do not overlap.
            return (PolygonHelper.Difference(areaForMicroInfill, narrowParts, SPLIT_ISLAND_MIN_DISTANCE, true, false),
                narrowParts);
        }

        /// <summary>
        /// Используется при генерации коррекции повисания для [Fill-]Gaps
        /// </summary>
        /// <param name="areaDiff">область зазоров</param>
        /// <param name="isOverhang">повисает ли [область]?</param>
        protected void GenerateFillGaps(List<List<List<IntPoint>>> areaDiff, bool isOverhang)
        {
            // Empty input returns at once, before any settings are read.
            if (!areaDiff.TrueAny()) return;

            var pathWidthMicroMeters = SessionSet.Profile.GetEWUMInset0(LayerIndex);
            var nozzleDiameterUM = ((ExtruderPSettings) ((ISEMPP) SessionSet.Inset0Slot).Extruder).NozzleDiameterUM;
            // These bound the width of the lines the helper may lay in the gaps: for a 400 µm
            // nozzle, at most 640 µm and at least 80 µm.
            var gapMaxWidthUm = (int) (nozzleDiameterUM * MAX_GAP_WIDTH_COEFF);
            var gapMinWidthUm = (int) (nozzleDiameterUM * MIN_GAP_WIDTH_COEFF);

            var area = _entityFillerHelper.GenerateFillThinLines(areaDiff, pathWidthMicroMeters, gapMaxWidthUm,
                gapMinWidthUm);
            if (area.TrueAny())
            {
                // Overhanging gaps become an overhang micro-infill entity and the others a regular
                // micro-infill entity; both record the gap area as occupied.
                if (isOverhang)
                {
                    if (_overhangMicroInfill == null)
                    {
                        _overhangMicroInfill = new List<IOverhangMicroInfill>();
                    }

                    var ohInfill = _layerStructFactory.CreateOverhangMicroInfill(SessionSet, _helpers.PolygonOptimizer,
                        AbsoluteZUM, LayerIndex);
                    ohInfill.AreaOccupied.AddRange(areaDiff);
                    ohInfill.SegmentPolygons.AddRange(area);
                    _overhangMicroInfill.AddRange(new List<IOverhangMicroInfill> { ohInfill }
                    );
                }
                else
                {
                    var microInfillF = _layerStructFactory.CreateMicroInfill(SessionSet, _helpers.PolygonOptimizer,
                        AbsoluteZUM, LayerIndex);
                    if (_microInfill == null)
                    {
                        _microInfill = new List<IMicroInfill>();
                    }

                    microInfillF.AreaOccupied.AddRange(areaDiff);
                    microInfillF.SegmentPolygons.AddRange(area);
                    _microInfill.Add(microInfillF);
                }
            }
        }

        /// <summary>
        /// With overhang infill on, the gaps are split like solid micro-infill, but with the
        /// profile's Inset0EWUM instead of the per-layer width, and the overhang part is handled
        /// first.
        /// </summary>
        protected virtual void GenerateFillGaps(List<List<List<IntPoint>>> areaDiff, IReadOnlyList<List<List<IntPoint>>> prevBorder, SessionSet sessionSet)
        {
            if (sessionSet.Profile.GenerateOverhangInfill)
            {
                var widthOfFirstLayer = sessionSet.Profile.Inset0Count * sessionSet.Profile.Inset0EWUM;
                var (overhangArea, regularAreaForGaps) =
                    this._entityFillerHelper.GetRegularAndOverhangAreas(areaDiff, prevBorder,
                        widthOfFirstLayer, sessionSet.Profile.SelfSupportDistanceUM);
                this.GenerateFillGaps(overhangArea, true);
                this.GenerateFillGaps(regularAreaForGaps, false);
                return;
            }
            this.GenerateFillGaps(areaDiff, false);
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        public void GenerateSolidInfill(IReadOnlyList<List<List<IntPoint>>> prevBorder,
            int firstInset0Index, int firstInfillPIndex, SessionSet sessionSet, LayerEntity layer)
        {
            // The full perimeter width is computed only when overhang infill is on, for example 2
            // × 450 + 3 × 500 = 2400 µm; with fiber perimeters, the count of plastic perimeters
            // outside the fiber is used instead.
            var currWidth = 0;
            if (sessionSet.Profile.GenerateOverhangInfill)
            {
                var inset0Count = sessionSet.Profile.Inset0Count;
                var insetXpCount = sessionSet.Profile.GenerateFiberPerimeters
                    ? sessionSet.Profile.InsetXPOuterWithFiberCount
                    : sessionSet.Profile.InsetXPCount;
                currWidth = inset0Count * sessionSet.Profile.Inset0EWUM + insetXpCount * sessionSet.Profile.InsetXPEWUM;
            }

            // The flags come from the layer argument, not from this object's LayerEntity.
            if (layer.HasFlag(LayerEntity.INFILL_P))
            {
                // The overhang split happens only on the first layer with plastic infill and never
                // on layer 0. For example, with firstInfillPIndex 7 only layer 7 is split, and
                // every other layer fills all of SIA.
                if (LayerIndex != 0 && LayerIndex == firstInfillPIndex) // Если это первый слой 
                {
                    if (sessionSet.Profile.GenerateOverhangInfill)
                    {
                        var (overhang, reg) =
                            EntityFillerHelper.GetRegularAndOverhangAreas(this.SIA, prevBorder,
                                currWidth, sessionSet.Profile.SelfSupportDistanceUM);
                        // The overhang part goes to _overhangSolidInfill and the regular part to
                        // _solidInfills, so the order of these two calls only changes which list
                        // is appended first.
                        this.GenerateOverhangSolidInfill(overhang, sessionSet);
                        this.GenerateSolidInfill(reg, sessionSet);
                    }
                    else this.GenerateSolidInfill(this.SIA, sessionSet);
                }
                else this.GenerateSolidInfill(this.SIA, sessionSet);
            }

            if (layer.HasFlag(LayerEntity.INSET0))
            {
                // Same rule for solid micro-infill, with the first Inset0 layer index and
                // SIAForMicro.
                if (LayerIndex != 0 && LayerIndex == firstInset0Index) // Если это первый слой 
                {
                    if (sessionSet.Profile.GenerateOverhangInfill)
                    {
                        var (overhang, reg) =
                            EntityFillerHelper.GetRegularAndOverhangAreas(this.SIAForMicro, prevBorder,
                                currWidth, sessionSet.Profile.SelfSupportDistanceUM);
                        this.GenerateSolidMicroInfills(reg, sessionSet);
                        this.GenerateOverhangSolidMicroInfill(overhang, sessionSet);
                    }
                    else this.GenerateSolidMicroInfills(this.SIAForMicro, sessionSet);
                }
                else this.GenerateSolidMicroInfills(this.SIAForMicro, sessionSet);
            }
        }

        /// <summary>
        /// Сгенерировать сплошной инфилл с объединением тонких линий
        /// </summary>
        private void GenerateSolidInfill(List<List<List<IntPoint>>> area, SessionSet sessionSet)
        {
            // Plain solid infill uses the per-layer solid width and the solid slot's nozzle for
            // the thin-line bounds, which GenerateInfillsWithMergeThin receives together with the
            // solid angle.
            if (!area.TrueAny()) return;
            var pathWidthMicroMeters = sessionSet.Profile.GetInfillPSolidEWUM(LayerIndex);
            var nozzleDiameterUM = ((ExtruderPSettings) ((ISEMPP) sessionSet.InfillSolidSlot).Extruder).NozzleDiameterUM;
            var gapMaxWidthUm = (int) (nozzleDiameterUM * MAX_GAP_WIDTH_COEFF);
            var gapMinWidthUm = (int) (nozzleDiameterUM * MIN_GAP_WIDTH_COEFF);
            var infillExtendIntoPerimeterUM = sessionSet.Profile.InfillExtendIntoPerimeterUM;
            var segments = _entityFillerHelper.GenerateInfillsWithMergeThin(area, pathWidthMicroMeters, gapMaxWidthUm,
                gapMinWidthUm, _solidInfillAngle, infillExtendIntoPerimeterUM);
            if (segments.Any())
            {
                if (_solidInfills == null)
                {
                    _solidInfills = new List<ISolidInfill>();
                }

                // Unlike the micro-infill entities, no occupied area is recorded for solid infill.
                var solidInfill = _layerStructFactory.CreateSolidInfill(sessionSet, _helpers.PolygonOptimizer,
                    AbsoluteZUM, LayerIndex);
                solidInfill.SegmentPolygons.AddRange(segments);
                _solidInfills.Add(solidInfill);
            }
        }

        /// <summary>
        /// Сгенерировать сплошной микро-инфилл с объединением тонких линий
        /// </summary>
        private void GenerateSolidMicroInfills(List<List<List<IntPoint>>> area, SessionSet sessionSet)
        {
            if (!area.TrueAny()) return;
            // Solid micro-infill takes its width and nozzle from the Inset0 settings and slot, and
            // its angle from the micro angle.
            var pathWidthMicroMeters = sessionSet.Profile.GetEWUMInset0(LayerIndex);
            var nozzleDiameterUM = ((ExtruderPSettings) ((ISEMPP) sessionSet.Inset0Slot).Extruder).NozzleDiameterUM;
            var gapMaxWidthUm = (int) (nozzleDiameterUM * MAX_GAP_WIDTH_COEFF);
            var gapMinWidthUm = (int) (nozzleDiameterUM * MIN_GAP_WIDTH_COEFF);
            var infillExtendIntoPerimeterUM = sessionSet.Profile.InfillExtendIntoPerimeterUM;
            var segments = _entityFillerHelper.GenerateInfillsWithMergeThin(area, pathWidthMicroMeters, gapMaxWidthUm,
                gapMinWidthUm, _microInfillAngle, infillExtendIntoPerimeterUM);
            if (segments.Any())
            {
                if (_solidMicroInfills == null)
                {
                    _solidMicroInfills = new List<IMicroInfill>();
                }

                var solidMicroInfill = _layerStructFactory.CreateMicroInfill(sessionSet, _helpers.PolygonOptimizer,
                    AbsoluteZUM, LayerIndex);
                solidMicroInfill.SegmentPolygons.AddRange(segments);
                solidMicroInfill.AreaOccupied.AddRange(area);
                _solidMicroInfills.Add(solidMicroInfill);
            }
        }

        /// <summary>
        /// Сгенерировать сплошной инфилл для нависающей области
        /// </summary>
        private void GenerateOverhangSolidInfill(List<List<List<IntPoint>>> area, SessionSet sessionSet)
        {
            if (!area.TrueAny()) return;
            // Overhang solid infill uses the profile's fixed solid width, not the per-layer one.
            var pathWidthMicroMeters = sessionSet.Profile.InfillPSolidEWUM;
            var nozzleDiameterUM = ((ExtruderPSettings) ((ISEMPP) sessionSet.InfillSolidSlot).Extruder).NozzleDiameterUM;
            var gapMaxWidthUm = (int) (nozzleDiameterUM * MAX_GAP_WIDTH_COEFF);
            var gapMinWidthUm = (int) (nozzleDiameterUM * MIN_GAP_WIDTH_COEFF);
            var infillExtendIntoPerimeterUM = sessionSet.Profile.InfillExtendIntoPerimeterUM;
            var angle = _solidInfillAngle;
            if (sessionSet.Profile.GenerateSupport)
            {
                angle = sessionSet.Profile.GetOverhangInfillAngle();
            }

            var segments = _entityFillerHelper.GenerateInfillsWithMergeThin(area, pathWidthMicroMeters, gapMaxWidthUm,
                gapMinWidthUm, angle, infillExtendIntoPerimeterUM);
            if (segments.TrueAny())
            {
                if (_overhangSolidInfill == null)
                {
                    _overhangSolidInfill = new List<IOverhangSolidInfill>();
                }

                var ohInfill = _layerStructFactory.CreateOverhangSolidInfill(sessionSet, _helpers.PolygonOptimizer,
                    AbsoluteZUM, LayerIndex);
                ohInfill.SegmentPolygons.AddRange(segments);
                _overhangSolidInfill.Add(ohInfill);
            }
        }

        /// <summary>
        /// Сгенерировать сплошной микро-инфилл для нависающей области
        /// </summary>
        private void GenerateOverhangSolidMicroInfill(List<List<List<IntPoint>>> area, SessionSet sessionSet)
        {
            if (!area.TrueAny()) return;
            // Overhang solid micro-infill uses the profile's fixed Inset0 width and the Inset0
            // slot's nozzle.
            var pathWidthMicroMeters = sessionSet.Profile.Inset0EWUM;
            var nozzleDiameterUM = ((ExtruderPSettings) ((ISEMPP) sessionSet.Inset0Slot).Extruder).NozzleDiameterUM;
            var gapMaxWidthUm = (int) (nozzleDiameterUM * MAX_GAP_WIDTH_COEFF);
            var gapMinWidthUm = (int) (nozzleDiameterUM * MIN_GAP_WIDTH_COEFF);
            var infillExtendIntoPerimeterUM = sessionSet.Profile.InfillExtendIntoPerimeterUM;
            var angle = _microInfillAngle;
            if (sessionSet.Profile.GenerateSupport)
            {
                angle = sessionSet.Profile.GetOverhangInfillAngle();
            }

            var segments = _entityFillerHelper.GenerateInfillsWithMergeThin(area, pathWidthMicroMeters, gapMaxWidthUm,
                gapMinWidthUm, angle, infillExtendIntoPerimeterUM);
            if (segments.TrueAny())
            {
                if (_overhangMicroInfill == null)
                {
                    _overhangMicroInfill = new List<IOverhangMicroInfill>();
                }

                var ohInfill = _layerStructFactory.CreateOverhangMicroInfill(sessionSet, _helpers.PolygonOptimizer,
                    AbsoluteZUM, LayerIndex);
                ohInfill.SegmentPolygons.AddRange(segments);
                ohInfill.AreaOccupied.AddRange(area);
                _overhangMicroInfill.Add(ohInfill);
            }
        }

        /// <inheritdoc />
        public void GenerateInfill(int macroLayerIndex)
        {
            // This layer's area minus every internal mask's area, computed from the masks' areas
            // as they stand before the update below.
            var areaRes = this.GetAreaResWithoutMasks();

            areaRes = PolygonHelper.CleanPolygons(areaRes, 50, false, 8000, 150000);
            // Each mask is corrected against this layer's AreaRes before its AreaRes is read into
            // the task list.
            this.UpdateInternalMasksAreaRes();
            // This layer's own entry comes first, followed by one entry per internal mask carrying
            // that mask's area, settings, flags, producers and cellular angle; every entry goes
            // through the same protected overload.
            var tasks = new List<(List<List<List<IntPoint>>> areaRes, SessionSet sessionSet,
                Slicer.LayerEntity layer, IFiberInfillProducer fiberInfillProducer,
                ICellularInfillProducer cellularInfillProducer,
                double cellularInfillAngle
                )>
            {
                (areaRes, this.SessionSet, this.LayerEntity, this.FiberInfillProducer, this.CellularInfillProducer, this._cellularInfillAngle)
            };
            tasks.AddRange(this.InternalMasks.Select(n => (n.AreaRes, n.SessionSet, n.LayerEntity,
                n.FiberInfillProducer, n.CellularInfillProducer, n.CellularInfillAngle)));
            // List.ForEach runs the entries one after another on the calling thread.
            tasks.ForEach(n =>
            {
                this.GenerateInfill(n.areaRes, macroLayerIndex, n.sessionSet, n.layer,
                    n.fiberInfillProducer,
                    n.cellularInfillProducer,
                    n.cellularInfillAngle);
            });
        }

        protected void GenerateInfill(List<List<List<IntPoint>>> areaRes, int macroLayerIndex, SessionSet sessionSet,
            LayerEntity layerEntity, IFiberInfillProducer fiberInfillProducer,
            ICellularInfillProducer cellularInfillProducer, double cellularInfillAngle
        )
        {
            // Layers flagged FIBER get only fiber infill when the profile enables it. Plastic
            // infill needs INFILL_P and fiber off, so a fiber-profile layer without the FIBER flag
            // gets no infill here.
            var fiberInfill = sessionSet.Profile.GenerateFiberInfill;
            if (fiberInfill && layerEntity.HasFlag(LayerEntity.FIBER))
            {
                this.GenerateFiberInfill(areaRes, macroLayerIndex, sessionSet,
                    fiberInfillProducer);
                return;
            }

            if (!layerEntity.HasFlag(LayerEntity.INFILL_P)) return;
            if (!fiberInfill)
            {
                this.GenerateCellularInfill(areaRes, sessionSet, layerEntity, cellularInfillProducer,
                    cellularInfillAngle);
            }
        }

        private void GenerateFiberInfill(List<List<List<IntPoint>>> areaRes, int macroLayerIndex,
            SessionSet sessionSet,
            IFiberInfillProducer fiberInfillProducer
        )
        {
            if (!areaRes.TrueAny()) return;

            // The producer returns a set of fiber polygons and a list of leftover segments; either
            // one may be empty.
            var (fiberInfillGrid1, fiberDiff2) = fiberInfillProducer.GetInfills(areaRes, sessionSet, macroLayerIndex);
            if (fiberInfillGrid1 != null && fiberInfillGrid1.Any())
            {
                // The SOLID fiber type gives a solid fiber entity, and any other type gives a
                // cellular fiber entity.
                var fiberInfill =
                    sessionSet.Profile.InfillFType == FiberInfillType.SOLID
                        ? _layerStructFactory.CreateFiberInfillSolid(sessionSet, _helpers.PolygonOptimizer, AbsoluteZUM,
                            LayerIndex)
                        : _layerStructFactory.CreateFiberInfillCellular(sessionSet, _helpers.PolygonOptimizer, AbsoluteZUM,
                            LayerIndex);
                fiberInfill.Polygons.AddRange(fiberInfillGrid1);
                if (_fiberInfill == null)
                {
                    _fiberInfill = new List<IFiberInfill>();
                }

                _fiberInfill.Add(fiberInfill);
            }

            if (fiberDiff2.TrueAny())
            {
                if (_cellularInfillsInFiber == null)
                {
                    _cellularInfillsInFiber = new List<ICellularInfill>();
                }

                var cellularInfillInFiber = _layerStructFactory.CreateCellularInfill(sessionSet,
                    _helpers.PolygonOptimizer,
                    AbsoluteZUM, LayerIndex);
                // Each leftover segment becomes its own one-segment polygon in a cellular entity,
                // stored in _cellularInfillsInFiber rather than _cellularInfills.
                cellularInfillInFiber.SegmentPolygons.AddRange(fiberDiff2.Select(i => new List<Segment> { i }));
                _cellularInfillsInFiber.Add(cellularInfillInFiber);
            }
        }

        private void GenerateCellularInfill(List<List<List<IntPoint>>> areaRes, SessionSet sessionSet,
            LayerEntity layerEntity,
            ICellularInfillProducer cellularInfillProducer, double cellularInfillAngle
        )
        {
            // A fill density of 0 turns cellular infill off completely, just as a missing INFILL_P
            // flag or an empty area does.
            if (!layerEntity.HasFlag(LayerEntity.INFILL_P) ||
                !areaRes.TrueAny() || sessionSet.Profile.InfillPCellularFillDensity == 0) return;
            var infillPCellularEwum = sessionSet.Profile.InfillPCellularEWUM;
            var infillPCellularFillDensity = sessionSet.Profile.InfillPCellularFillDensity;
            var infillExtendIntoPerimeterUM = sessionSet.Profile.InfillExtendIntoPerimeterUM;
            // The producer gets the cellular width, density, angle and perimeter overlap, and
            // returns segment polygons.
            var cellularInfill = cellularInfillProducer.GetInfills(areaRes,
                infillPCellularEwum, infillPCellularFillDensity,
                cellularInfillAngle, infillExtendIntoPerimeterUM);
            if (cellularInfill.Any())
            {
                if (this._cellularInfills == null)
                    this._cellularInfills = new List<ICellularInfill>();
                var cellularInfillData = _layerStructFactory.CreateCellularInfill(sessionSet,
                    _helpers.PolygonOptimizer,
                    AbsoluteZUM, LayerIndex);
                cellularInfillData.SegmentPolygons.AddRange(cellularInfill);
                _cellularInfills.Add(cellularInfillData);
            }
        }

        /// <summary>
        /// Works like GenerateCellularInfill without the INFILL_P check, but the lines become a
        /// micro-infill entity that also records its occupied area.
        /// </summary>
        private void GenerateCellularInfillMicro(List<List<List<IntPoint>>> areaRes, SessionSet sessionSet,
            ICellularInfillProducer cellularInfillProducer, double cellularInfillAngle)
        {
            if (!areaRes.TrueAny() ||
                sessionSet.Profile.InfillPCellularFillDensity == 0)
                return;
            var infillPCellularEwum = sessionSet.Profile.InfillPCellularEWUM;
            var infillPCellularFillDensity = sessionSet.Profile.InfillPCellularFillDensity;
            var infillExtendIntoPerimeterUM = sessionSet.Profile.InfillExtendIntoPerimeterUM;
            var cellularInfill = cellularInfillProducer.GetInfills(areaRes,
                infillPCellularEwum, infillPCellularFillDensity,
                cellularInfillAngle, infillExtendIntoPerimeterUM);
            if (cellularInfill.Any())
            {
                var microInfill = this._layerStructFactory.CreateMicroInfill(sessionSet,
                    this
                        ._helpers.PolygonOptimizer,
                    this.AbsoluteZUM, this.LayerIndex);
                microInfill.SegmentPolygons.AddRange(cellularInfill);
                microInfill.AreaOccupied.AddRange(areaRes);
                // The micro-infill entity is appended, so entities from earlier calls stay in
                // _microInfill.
                if (this._microInfill == null)
                    this._microInfill = new List<IMicroInfill>();
                this._microInfill.Add(microInfill);
            }
        }

        /// <inheritdoc />
        public List<Task> GetTasksForMarkSegmentsAsOverhangInset0(List<List<List<IntPoint>>> prevBorder, CancellationToken token = default)
        {
            // Returns an empty list when no perimeter entities were made.
            var tasks = new List<Task>();
            if (this._insets0Plastic != null)
            {
                foreach (var l in this._insets0Plastic)
                {
                    // Each pair of tasks captures its own entity through this local.
                    var l1 = l;

                    void A1() => this.MarkSegmentsAsOverhang(l1.Outers, prevBorder);

                    void A2() => this.MarkSegmentsAsOverhang(l1.Inners, prevBorder);

                    // The tasks start at once, two per perimeter entity (outers and inners), and
                    // may run at the same time; the caller has to wait on the returned list.
                    tasks.Add(Task.Run(A1, token));
                    tasks.Add(Task.Run(A2, token));
                }
            }

            return tasks;
        }

        /// <inheritdoc />
        public List<Task> GetTasksForMarkSegmentsAsOverhangInsetXP(List<List<List<IntPoint>>> prevBorder, CancellationToken token = default)
        {
            // Always returns two tasks, already started, one for plastic and one for fiber inner
            // perimeters, whether or not those lists were set.
            return new List<Task>
            {
                Task.Run(() => this.MarkSegmentsAsOverhang(this._insetsXPlastic, prevBorder), token),
                Task.Run(() => this.MarkSegmentsAsOverhang(this._insetsXFiber, prevBorder), token)
            };
        }

        /// <inheritdoc />
        public void AddMask(MaskType maskType, List<List<List<IntPoint>>> maskArea, SessionSet sessionSet,
            LayerEntity layerEntity, int priority)
        {
            // A mask with no polygons is ignored whatever its type.
            if (maskArea.Count == 0) return;

            switch (maskType)
            {
                case MaskType.SUPPORT_BLOCKER:
                    var supportMask = new BlockSupportMask(priority, maskArea, sessionSet, layerEntity);

                    SupportBlockMasks.Add(supportMask);

                    break;

                case MaskType.SUPPORT_ENFORCER:
                    var supportMask1 = new EnforceSupportMask(priority, maskArea, sessionSet, layerEntity);

                    SupportEnforceMasks.Add(supportMask1);


                    break;


                case MaskType.INTERNAL_MASK:

                    // An internal mask gets this layer, the factories and the helpers, so it can
                    // generate its own entities.
                    var supportMask2 = new InternalMask(priority, maskArea, sessionSet, layerEntity, this, _entityFillerFactory
                     , _helpers, _layerStructFactory
                        );


                    // Before the new mask is added, each existing mask flagged with both INFILL_P
                    // and INSET0 is corrected with the new mask's area minus the new mask's
                    // AreaRes.
                    foreach (var m in InternalMasks)
                    {
                        if (m.LayerEntity.HasFlag(LayerEntity.INFILL_P) &&
                            m.LayerEntity.HasFlag(LayerEntity.INSET0))
                        {
                            m.CorrectAreaRes(
                                maskArea.Difference(supportMask2.AreaRes, SPLIT_ISLAND_MIN_DISTANCE, true));
                        }
                        else if (m.LayerEntity.HasFlag(LayerEntity.INFILL_P) &&
                                 m.LayerEntity.HasFlag(LayerEntity.INSET0))
                        {
                            m.CorrectAreaRes(
                                maskArea.Difference(supportMask2.AreaRes, SPLIT_ISLAND_MIN_DISTANCE, true));
                        }
                    }

                    // The mask is added after that loop, so it is never corrected against itself,
                    // and it is then clipped to AllArea.
                    InternalMasks.Add(supportMask2);
                    supportMask2.TrimByLayerArea(AllArea);

                    break;


                case MaskType.FULL_MASK:
                    var supportMask3 = new FullMask(priority, maskArea, sessionSet, layerEntity);

                    foreach (var l in InternalMasks)
                    {
                        if (l.LayerEntity.HasFlag(LayerEntity.INFILL_P) &&
                            l.LayerEntity.HasFlag(LayerEntity.INSET0))
                        {
                            // Both branches subtract the full mask's area.
                            l.CorrectAreaRes(maskArea.Difference(supportMask3.AllArea,
                                SPLIT_ISLAND_MIN_DISTANCE,
                                true));
                        }
                        else if (l.LayerEntity.HasFlag(LayerEntity.INFILL_P) &&
                                 l.LayerEntity.HasFlag(LayerEntity.INSET0))
                        {
                            l.CorrectAreaRes(
                                maskArea.Difference(supportMask3.AllArea, SPLIT_ISLAND_MIN_DISTANCE, true));
                        }
                    }

                    // The mask is clipped to the layer area before its area is removed from the
                    // layer area.
                    supportMask3.TrimByLayerArea(AllArea);
                    // AllArea loses the mask area, so GenerateInset0 and SplitByIslands work on
                    // the reduced area when masks are added before them.
                    AllArea = AllArea.Difference(supportMask3.AllArea, SPLIT_ISLAND_MIN_DISTANCE, true);


                    _fullMasks.Add(supportMask3);
                    break;


                default:
                    // Any mask type without a case throws ArgumentOutOfRangeException.
                    throw new ArgumentOutOfRangeException(nameof(maskType), maskType, null);
            }
        }

        /// <inheritdoc />
        public void UpdateInternalMasksAreaRes()
        {
            // Each mask receives this layer's AreaRes through CorrectAreaRes.
            InternalMasks.ForEach(UpdateInternalMasksAreaRes);
        }

        /// <inheritdoc />
        public List<List<List<IntPoint>>> GetAreaResWithoutMasks()
        {
            // The mask areas are subtracted in list order; with no masks the result is the clone
            // of AreaRes.
            var areaRes = PolygonHelper.Clone(AreaRes);

            foreach (var mask1 in InternalMasks)
            {
                areaRes = areaRes.Difference(mask1.AreaRes, SPLIT_ISLAND_MIN_DISTANCE, true);
            }

            return areaRes;
        }

        /// <inheritdoc />
        public IReadOnlyList<FullMask> GetFullMasks()
        {
            // AsReadOnly wraps the live list, so later additions and ClearFullMasks show through
            // the returned view.
            return _fullMasks.AsReadOnly();
        }

        /// <inheritdoc />
        public FullMask GetFullMaskByPriority(int priority)
        {
            // Returns the earliest added mask with that priority, or null when none matches.
            return _fullMasks.FirstOrDefault(i => i.Priority == priority);
        }

        /// <inheritdoc />
        public void ClearFullMasks()
        {
            _fullMasks.Clear();
        }

        /// <summary>
        /// Распределяет сгенерированные сущности по островам, постепенно расширяя область захвата острова
        /// </summary>
        /// <param name="area">острова слоя</param>
        /// <returns>непустые острова печати</returns>
        public List<IPrintIsland> SplitByIslands(List<List<List<IntPoint>>> area)
        {
            var resultPrintIslands = new List<IPrintIsland>();
            // Distances are in micrometres; the step grows from 20 to 100 once the distance is
            // past the first stage.
            var infillExtendDistanceStepUm = SPLIT_ISLAND_DISTANCE_STEP_FIRST_STAGE;
            var infillExtendDistanceUm = SPLIT_ISLAND_MIN_DISTANCE;

            // Stops when no list has lines left or the distance reaches 1000 µm. Starting at 10,
            // the passes run at 10, 30, 50, 70, 90, 110, 130 and then 230 through 930, so there
            // are at most 15.
            while (infillExtendDistanceUm < SPLIT_ISLAND_MAX_DISTANCE && !AreAllEntitiesDistributed())
            {
                foreach (var k in area)
                {
                    // Each island is grown by the current distance, and the entity parts inside
                    // the grown outline are taken for it.
                    var extendedIsland = PolygonHelper.Offset(k, infillExtendDistanceUm, SPLIT_ISLAND_MIN_DISTANCE, true);
                    // A new print island is made on every pass, so one layer island can produce
                    // several print islands, one for each pass that finds something.
                    var newPrintIs = new PrintIsland(new List<List<IntPoint>> {k.First()}, k);

                    if (_insets0Plastic != null)
                    {
                        // Only taken parts that still hold lines are kept for the island.
                        newPrintIs.Insets0Plastic = _insets0Plastic
                            .Select(a => a.TakeInset0ByArea(extendedIsland))
                            .Where(i => i.Outers.Count > 0 || i.Inners.Count > 0).ToList();
                    }

                    if (_insetsXPlastic != null)
                    {
                        newPrintIs.InsetsXPlastic = _insetsXPlastic
                            .Select(a => a.TakeInsetXPByArea(extendedIsland))
                            .Where(i => i.Outers.Count > 0 || i.Inners.Count > 0).ToList();
                    }

                    if (_insetsXFiber != null)
                    {
                        newPrintIs.InsetsXFiber = _insetsXFiber
                            .Select(a => a.TakeInsetXFByArea(extendedIsland)).Where(i => i.Polygons.Count > 0).ToList();
                    }

                    if (_solidInfills != null)
                    {
                        newPrintIs.SolidInfills = _solidInfills.Select(i => i.TakeSolidInfillByArea(extendedIsland))
                            .Where(i => i.SegmentPolygons.Count > 0).ToList();
                    }

                    if (_fiberInfill != null)
                    {
                        newPrintIs.FiberInfill = _fiberInfill.Select(i => i.TakeFiberInfillByArea(extendedIsland))
                            .Where(i => i.Polygons.Count > 0).ToList();
                    }

                    if (_microInfill != null)
                    {
                        newPrintIs.MicroInfill = _microInfill.Select(i => i.TakeMicroInfillByArea(extendedIsland))
                            .Where(i => i.SegmentPolygons.Count > 0).ToList();
                    }

                    if (_overhangMicroInfill != null)
                    {
                        newPrintIs.OverhangMicroInfill = _overhangMicroInfill.Select(i => i.TakeOverhangMicroInfillByArea(extendedIsland))
                            .Where(i => i.SegmentPolygons.Count > 0).ToList();
                    }

                    if (_overhangSolidInfill != null)
                    {
                        newPrintIs.OverhangSolidInfill = _overhangSolidInfill.Select(i => i.TakeOverhangSolidInfillByArea(extendedIsland))
                            .Where(i => i.SegmentPolygons.Count > 0).ToList();
                    }

                    if (_solidMicroInfills != null)
                    {
                        newPrintIs.SolidMicroInfills = _solidMicroInfills.Select(i => i.TakeMicroInfillByArea(extendedIsland))
                            .Where(i => i.SegmentPolygons.Count > 0).ToList();
                    }

                    if (_cellularInfills != null)
                    {
                        newPrintIs.CellularInfills = _cellularInfills.Select(i => i.TakeCellularInfillByArea(extendedIsland))
                            .Where(i => i.SegmentPolygons.Count > 0).ToList();
                    }

                    // Leftover fiber-area cellular parts join the island's CellularInfills,
                    // creating that list if the plain cellular step did not.
                    if (_cellularInfillsInFiber != null)
                    {
                        var cellularInfillsInFiber = _cellularInfillsInFiber
                            .Select(i => i.TakeCellularInfillByArea(extendedIsland)).Where(i => i.SegmentPolygons.Count > 0)
                            .ToList();
                        if (newPrintIs.CellularInfills == null)
                            newPrintIs.CellularInfills = cellularInfillsInFiber;
                        else newPrintIs.CellularInfills.AddRange(cellularInfillsInFiber);
                    }

                    // Passes that find nothing for an island add no print island.
                    if (!newPrintIs.IsEmpty()) resultPrintIslands.Add(newPrintIs);
                }

                // После первых шагов расширяем область захвата крупнее
                if (infillExtendDistanceUm - SPLIT_ISLAND_MIN_DISTANCE > SPLIT_ISLAND_SECOND_STAGE_MIN)
                {
                    // Starting from 10 µm, this switches after the pass at 130 µm, since 130 − 10
                    // = 120 > 100, while 110 − 10 = 100 does not switch.
                    infillExtendDistanceStepUm = SPLIT_ISLAND_DISTANCE_STEP_SECOND_STAGE;
                }

                infillExtendDistanceUm += infillExtendDistanceStepUm;
            }

            return resultPrintIslands;
        }

        /// <summary>
        /// Проверить, что все сущности слоя уже распределены по островам
        /// </summary>
        /// <returns>true, если ни в одной сущности не осталось линий</returns>
        private bool AreAllEntitiesDistributed()
        {
            // Returns false as soon as any existing list still holds an entity with lines, and
            // null lists count as empty. With nothing generated, SplitByIslands makes no pass and
            // returns an empty list.
            if (this._insets0Plastic != null)
            {
                if (this._insets0Plastic.Any(i => i.Outers.Count > 0 || i.Inners.Count > 0))
                    return false;
            }

            if (this._insetsXPlastic != null)
            {
                if (this._insetsXPlastic.Any(i => i.Outers.Count > 0 || i.Inners.Count > 0))
                    return false;
            }

            if (this._insetsXFiber != null)
            {
                if (this._insetsXFiber.Any(i => i.Polygons.Count > 0))
                    return false;
            }

            if (this._solidInfills != null)
            {
                if (this._solidInfills.Any(i => i.SegmentPolygons.Count > 0))
                    return false;
            }

            if (this._fiberInfill != null)
            {
                if (this._fiberInfill.Any(i => i.Polygons.Count > 0))
                    return false;
            }

            if (this._microInfill != null)
            {
                if (this._microInfill.Any(i => i.SegmentPolygons.Count > 0))
                    return false;
            }

            if (this._overhangMicroInfill != null)
            {
                if (this._overhangMicroInfill.Any(i => i.SegmentPolygons.Count > 0))
                    return false;
            }

            if (this._overhangSolidInfill != null)
            {
                if (this._overhangSolidInfill.Any(i => i.SegmentPolygons.Count > 0))
                    return false;
            }

            if (this._solidMicroInfills != null)
            {
                if (this._solidMicroInfills.Any(i => i.SegmentPolygons.Count > 0))
                    return false;
            }

            if (this._cellularInfills != null)
            {
                if (this._cellularInfills.Any(i => i.SegmentPolygons.Count > 0))
                    return false;
            }

            if (this._cellularInfillsInFiber != null)
            {
                if (this._cellularInfillsInFiber.Any(i => i.SegmentPolygons.Count > 0))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Passes this layer's current AreaRes to the mask so it can correct its own area.
        /// </summary>
        private void UpdateInternalMasksAreaRes(InternalMask internalMask)
        {
            internalMask.CorrectAreaRes(AreaRes);
        }
    }
}

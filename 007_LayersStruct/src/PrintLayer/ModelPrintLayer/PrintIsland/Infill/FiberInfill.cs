/*
 * Base for fiber infill on one layer, holding fiber paths each paired with a tail as PolygonFiber
 * items. Prepare orders them by start point from the previous tool position, stamps polygon and
 * tail with the layer height and returns the print time. Subclasses emit the prepared list in
 * GenerateBlocksToCollection using the plastic and fiber rates they assign to
 * _filamentPlasticPerMM and _fiberPerMM. TakeFiberInfillByArea moves paths into a new instance of
 * the same concrete type, and the copy constructor duplicates them for another height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.Services;
using LayersStruct.PPBlocksCollection;
using MSClipperLib;
using SettingsDB.Models;
using SettingsDB.Settings.PrintSettings;
using PolygonOptimizerWrapper = Aura.Engine.Util.PolygonOptimizer.PolygonOptimizer;

namespace LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public abstract class FiberInfill : IFiberInfill, IGenerateBlocks
    {
        protected readonly SessionSet SessionSet;
        protected readonly PolygonOptimizerWrapper _polygonOptimizerWrapper;
        /// <summary>
        /// Composite slot read from the session at construction; subclasses pass it to the builder.
        /// </summary>
        protected readonly ISEMPPComposite _slotC;
        /// <summary>
        /// Left at zero here; each subclass constructor assigns both rates.
        /// </summary>
        protected double _filamentPlasticPerMM;
        protected double _fiberPerMM;

        public long AbsoluteZUM { get; private set; }
        public int LayerIndex { get; private set; }

        protected List<PolygonFiber> _preparedPolygons;
        private readonly List<PolygonFiber> _polygons;

        public List<PolygonFiber> Polygons => _polygons;

        public FiberInfill(SessionSet sessionSet, PolygonOptimizerWrapper polygonOptimizerWrapper, long absoluteZUM,
            int layerIndex)
        {
            SessionSet = sessionSet;
            AbsoluteZUM = absoluteZUM;
            _polygonOptimizerWrapper = polygonOptimizerWrapper;
            LayerIndex = layerIndex;
            _polygons = new List<PolygonFiber>();
            _slotC = SessionSet.InfillFiberSlot;
        }

        public abstract void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder,
            double timeCoefficient = 1, GenerationService generationData = null,
            CancellationToken token = new CancellationToken());

        public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref IntPoint lastPointRef,
            CancellationToken cancellationToken = new CancellationToken())
        {
            if (!Polygons.TrueAny()) return 0;

            var speed = SessionSet.Profile.FiberNormalMaxSpeed;
            // ToList gives the optimizer a new list, so its ordering does not reorder Polygons;
            // lastPointRef is passed by ref so the optimizer may update it.
            _preparedPolygons = _polygonOptimizerWrapper.OptimizeByStartPoint(Polygons.ToList(), ref lastPointRef);
            _preparedPolygons.ForEach(p => p.Polygon.SetZ(AbsoluteZUM));
            // Tails get the same Z as their polygons, so both are printed on this layer.
            _preparedPolygons.ForEach(p => p.Tail.SetZ(AbsoluteZUM));

            // Only the polygons count toward the time, not the tails, and at FiberNormalMaxSpeed
            // on every layer.
            return collectionBuilder.GetTimeForSegments(
                _preparedPolygons.Select(p => p.Polygon).ToList(),
                speed);
        }

        public IntPoint GetClosestStartPoint(IntPoint lastPoint,
            CancellationToken token = default(CancellationToken))
        {
            return _polygonOptimizerWrapper.GetClosestPointByStartPoint(Polygons, lastPoint);
        }

        public void SetPrepared(List<PolygonFiber> prepared)
        {
            _preparedPolygons = prepared;
        }

        /// <summary>
        /// Each source polygon and tail is cloned into a new PolygonFiber for the copy; prepared
        /// paths are not carried over.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public FiberInfill(FiberInfill other, long absoluteZUM, int layerIndex)
            : this(other.SessionSet, other._polygonOptimizerWrapper, absoluteZUM, layerIndex)
        {
            if (other.Polygons.TrueAny())
            {
                var polygons = new List<PolygonFiber>();
                foreach (var p in other.Polygons)
                {
                    polygons.Add(new PolygonFiber(p.Polygon.Clone(), p.Tail.Clone()));
                }

                _polygons = new List<PolygonFiber>(polygons);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public abstract IFiberInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex);

        public bool NeedOverrideFanSpeed()
        {
            return false;
        }

        public int GetFanSpeed()
        {
            return 0;
        }

        public IFiberInfill TakeFiberInfillByArea(List<List<IntPoint>> area)
        {
            IFiberInfill newInfill;
            // Exact type comparison, so only these two classes are handled; any other subclass,
            // including one derived from either, throws.
            if (this.GetType() == typeof(FiberInfillCellular))
            {
                newInfill = new FiberInfillCellular(SessionSet, _polygonOptimizerWrapper, AbsoluteZUM, LayerIndex);
            }
            else if (this.GetType() == typeof(FiberInfillSolid))
            {
                newInfill = new FiberInfillSolid(SessionSet, _polygonOptimizerWrapper, AbsoluteZUM, LayerIndex);
            }
            else
            {
                throw new Exception("unsupported");
            }

            if (Polygons.TrueAny())
            {
                // Reverse loop so RemoveAt does not skip entries; moved items keep their identity
                // and arrive in reverse order, and only the first segment's midpoint decides
                // membership.
                for (int i = Polygons.Count - 1; i >= 0; i--)
                {
                    var point = Polygons[i].Polygon.First();
                    if (!(((point.StartPoint + point.EndPoint) / 2L).IsInside(area))) continue;
                    newInfill.Polygons.Add(Polygons[i]);
                    Polygons.RemoveAt(i);
                }
            }

            return newInfill;
        }
    }
}

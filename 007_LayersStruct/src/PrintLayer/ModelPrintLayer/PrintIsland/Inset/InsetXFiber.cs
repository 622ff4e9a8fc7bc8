/*
 * Holds the fiber inset paths of one print layer and turns them into print moves. Callers fill
 * Polygons. Prepare orders them by nearest start point from the previous position, stamps the
 * layer's absolute Z onto each path and its tail, and returns a time estimate. SetPrepared can
 * supply an already ordered list instead. GenerateBlocksToCollection emits only that prepared
 * list, so one of those two must run first. Copies made for other layers deep clone the paths, and
 * TakeInsetXFByArea moves paths out by region.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.PolygonOptimizer;
using Aura.Engine.Util.Services;
using LayersStruct.PPBlocksCollection;
using MSClipperLib;
using SettingsDB.Models;
using SettingsDB.Settings.PrintSettings;
using static Aura.Engine.Util.SafeListExtension;

namespace LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset
{
    public class InsetXFiber : IInsetXFiber, IGenerateBlocks
    {
        readonly SessionSet _sessionSet;
        readonly ISEMPPComposite _printSettings;
        readonly PolygonOptimizer _polygonOptimizerWrapper;
        /// <summary>
        /// Ordered result of Prepare or SetPrepared. It is the only list GenerateBlocksToCollection
        /// reads, and the copy constructor does not carry it over.
        /// </summary>
        List<PolygonFiber> _optimizedPolygons;
        long _absoluteZUM;
        int _layerIndex;
        readonly List<PolygonFiber> _polygons;
        List<List<List<IntPoint>>> _areaOccupied;

        public long AbsoluteZUM
        {
            get => _absoluteZUM;
            private set => _absoluteZUM = value;
        }

        public int LayerIndex
        {
            get => _layerIndex;
            private set => _layerIndex = value;
        }

        [ExcludeFromCodeCoverage]
        public List<PolygonFiber> Polygons => _polygons;

        [ExcludeFromCodeCoverage]
        public List<List<List<IntPoint>>> AreaOccupied
        {
            get => _areaOccupied;
            set => _areaOccupied = value;
        }

        public InsetXFiber(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM,
            int layerIndex)
        {
            _sessionSet = sessionSet;
            AbsoluteZUM = absoluteZUM;
            _polygonOptimizerWrapper = polygonOptimizerWrapper;
            // Every move this object emits uses the inset fiber slot's print settings.
            _printSettings = _sessionSet.InsetFiberSlot;
            AreaOccupied = new List<List<List<IntPoint>>>();
            _polygons = new List<PolygonFiber>();
            LayerIndex = layerIndex;
        }

        public void GenerateBlocksToCollection(
            ref IPPBlocksCollectionBuilder collectionBuilder, double timeCoefficient = 1.0,
            GenerationService generationData = null, CancellationToken token = default)
        {
            // Returns without adding blocks when TrueAny reports no prepared polygons, for example
            // when neither Prepare nor SetPrepared has stored any.
            if (!_optimizedPolygons.TrueAny()) return;

            double extrusionFilament;
            double extrusionFiber;
            // Layer 0 takes the first-layer filament rate. The fiber rate is the same profile
            // value on both branches.
            if (collectionBuilder.CurrentLayer == 0)
            {
                extrusionFilament = _sessionSet.Profile.InsetXFExtrusionFilamentPerMMFL;
                extrusionFiber = _sessionSet.Profile.InsetXFExtrusionFiberPerMM;
            }
            else
            {
                extrusionFilament = _sessionSet.Profile.InsetXFExtrusionFilamentPerMM;
                extrusionFiber = _sessionSet.Profile.InsetXFExtrusionFiberPerMM;
            }

            collectionBuilder.AddMovePolygons(_printSettings, _optimizedPolygons,
                extrusionFilament,
                extrusionFiber,
                _sessionSet.Profile.InsetXFSpeedCoeff);
        }

        public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref IntPoint lastPointRef,
            CancellationToken cancellationToken = default)
        {
            if (!Polygons.TrueAny()) return 0;
            
            // Optimize print order by distance to last point.
            _optimizedPolygons =
                _polygonOptimizerWrapper.OptimizeByStartPoint(Polygons.ToList(), ref lastPointRef);
            
            // Set Absolute Z.
            _optimizedPolygons.ForEach(p => p.Polygon.SetZ(AbsoluteZUM));
            // Tails are stamped as well as polygons so that both parts of each path sit at this
            // layer's height.
            _optimizedPolygons.ForEach(p => p.Tail.SetZ(AbsoluteZUM));

            // Preview Time Calculation.
            var selOptimizedSegments = _optimizedPolygons.Select(p => p.Polygon).ToList();
            // The estimate covers only the main polygons, not the tails, at the profile's normal
            // fiber maximum speed.
            int commonSpeed = _sessionSet.Profile.FiberNormalMaxSpeed;

            return collectionBuilder.GetTimeForSegments(selOptimizedSegments, commonSpeed);
        }

        public IntPoint GetClosestStartPoint(IntPoint lastPoint, CancellationToken token = default)
        {
            return _polygonOptimizerWrapper.GetClosestPointByStartPoint(Polygons, lastPoint);
        }

        public void SetPrepared(List<PolygonFiber> prepared)
        {
            _optimizedPolygons = prepared;
        }

        /// <summary>
        /// Reuses the source's session and optimizer but clones each polygon and tail, so setting Z
        /// on the copy leaves the source unchanged. The prepared order is not copied, so the copy
        /// must be prepared again.
        /// </summary>
        public InsetXFiber(InsetXFiber insetXfiber, long absoluteZUM, int layerIndex) : this(insetXfiber._sessionSet,
            insetXfiber._polygonOptimizerWrapper, absoluteZUM, layerIndex)
        {
            if (insetXfiber.Polygons.TrueAny())
            {
                var polygons = new List<PolygonFiber>();

                foreach (var polygon in insetXfiber.Polygons)
                {
                    polygons.Add(new PolygonFiber(polygon.Polygon.Clone(), polygon.Tail.Clone()));
                }

                _polygons = new List<PolygonFiber>(polygons);
            }

            if (insetXfiber.AreaOccupied.TrueAny())
            {
                // AreaOccupied is copied only when the source has entries; otherwise the empty
                // list from the chained constructor stays.
                AreaOccupied = insetXfiber.AreaOccupied.Clone();
            }
        }

        [ExcludeFromCodeCoverage]
        public IInsetXFiber CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex)
        {
            return new InsetXFiber(this, absoluteZUM, layerIndex);
        }

        public bool NeedOverrideFanSpeed()
        {
            return false;
        }

        public int GetFanSpeed()
        {
            return 0;
        }

        public IInsetXFiber TakeInsetXFByArea(List<List<IntPoint>> area)
        {
            // The new object has the same Z and layer and receives the matching polygon instances
            // themselves, not clones. Each moved polygon ends up in exactly one of the two lists.
            var result = new InsetXFiber(_sessionSet, _polygonOptimizerWrapper, AbsoluteZUM, LayerIndex);
            if (Polygons.TrueAny())
            {
                // Walking backwards keeps RemoveAt from shifting indices not yet visited. With [A,
                // B, C] where A and C start inside area, the result collects C then A. The reverse
                // then restores [A, C], while this object keeps [B].
                for (int i = Polygons.Count - 1; i >= 0; i--)
                {
                    // Membership is decided only by the start point of the polygon's first
                    // segment, not by the whole path.
                    if (PolygonHelper.IsInside(Polygons[i].Polygon.First().StartPoint, area))
                    {
                        result.Polygons.Add(Polygons[i]);
                        Polygons.RemoveAt(i);
                    }
                }

                result.Polygons.Reverse();
            }

            return result;
        }
    }
}

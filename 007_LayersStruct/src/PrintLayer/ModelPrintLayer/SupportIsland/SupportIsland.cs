/*
 * Base for one support region on a layer. Subclasses pick the extruder slot, extrusion width,
 * filament rate and speed, and this class orders and emits the region's paths. Prepare joins
 * perimeters then infill and has the polygon optimizer order them from the last nozzle point. It
 * then stamps the layer height as Z on each polygon and returns a time estimate.
 * GenerateBlocksToCollection hands those prepared polygons to the block builder, and SetPrepared
 * can supply the prepared list instead of Prepare.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.PolygonOptimizer;
using Aura.Engine.Util.Services;
using LayersStruct.PPBlocksCollection;
using MSClipperLib;
using SettingsDB.Enums;
using Aura.Models.Enums;
using SettingsDB.Models;
using SettingsDB.Settings.PrintSettings;

namespace LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland
{
   public abstract class SupportIsland : ISupportIsland, IGenerateBlocks
   {
      protected readonly SessionSet SessionSet;

      protected readonly PolygonOptimizer _polygonOptimizerWrapper;
      /// <summary>
      /// Set by Prepare or SetPrepared; GenerateBlocksToCollection emits only what this holds.
      /// </summary>
      protected List<List<Segment>> _preparedPolygons;

      protected int _speed;
      protected int _extrusionWidthUM;
      protected double _filamentPerMM;
      protected EntityType _entityType;


      public long AbsoluteZUM { get; private set; }
      public int LayerIndex { get; private set; }

      public List<List<IntPoint>> Contour { get; protected set; }
      public List<List<Segment>> Perimeters { get; protected set; }
      public List<List<Segment>> Infill { get; protected set; }

      public ISEMPPPlastic SlotP { get; protected set; }


      public SupportIsland(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
      {
         SessionSet = sessionSet;

         _polygonOptimizerWrapper = polygonOptimizerWrapper;

         AbsoluteZUM = absoluteZUM;
         LayerIndex = layerIndex;

         Contour = new List<List<IntPoint>>();
         Perimeters = new List<List<Segment>>();
         Infill = new List<List<Segment>>();
      }


      public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder, double timeCoefficient = 1, GenerationService generationData = null, CancellationToken token = default)
      {
         if (!_preparedPolygons.TrueAny())
         {
            return;
         }

         // The scaled speed is stored back in the field, so each call scales the current value: 40
         // with a coefficient of 0.5 becomes 20.
         _speed = (int) (_speed * timeCoefficient);

         collectionBuilder.AddMovePolygons(SlotP, _preparedPolygons, _filamentPerMM, _speed);
      }

      public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref IntPoint lastPointRef, CancellationToken cancellationToken = default(CancellationToken))
      {
         if (IsEmpty())
         {
            // Returns before touching _preparedPolygons, so an earlier prepared list stays in
            // place.
            return 0;
         }

         List<List<Segment>> toPrepare = new List<List<Segment>>();

         if (Perimeters.TrueAny())
         {
            toPrepare.AddRange(Perimeters);
         }

         if (Infill.TrueAny())
         {
            toPrepare.AddRange(Infill);
         }

         // Perimeters go ahead of infill in the input, and the integer argument is 1.5 times the
         // extrusion width, so 400 µm gives 600.
         _preparedPolygons = _polygonOptimizerWrapper.Optimize(toPrepare, PolygonOptimizer.GetPointByClosestPoint, ref lastPointRef, (int) (_extrusionWidthUM * 1.5));

         // Every prepared polygon gets this island's layer height as its Z.
         _preparedPolygons.ForEach(p => PolygonHelper.SetZ(p, AbsoluteZUM));

         return collectionBuilder.GetTimeForSegments(_preparedPolygons, _speed);
      }

      public IntPoint GetClosestStartPoint(IntPoint lastPoint, CancellationToken token = default)
      {
         List<List<Segment>> toSearch = new List<List<Segment>>();

         if (Perimeters.TrueAny())
         {
            toSearch.AddRange(Perimeters);
         }

         if (Infill.TrueAny())
         {
            toSearch.AddRange(Infill);
         }

         // Searches the same perimeter-then-infill set as Prepare without storing anything.
         return _polygonOptimizerWrapper.GetClosestPoint(toSearch, PolygonOptimizer.GetPointByClosestPoint, lastPoint);
      }

      public void SetPrepared(List<List<Segment>> prepared)
      {
         _preparedPolygons = prepared;
      }


      [ExcludeFromCodeCoverage]
      public List<IntPoint> GetConvex()
      {
         if (!Contour.TrueAny())
         {
            return null;
         }

         // All contour rings are merged into one point list before the hull is taken; an empty
         // contour yields null.
         return PolygonHelper.GetConvexHull(PolygonHelper.Flatten(Contour));
      }


      [ExcludeFromCodeCoverage]
      public virtual ISupportIsland CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex)
      {
         // Only subclasses that override this can be cloned to another height.
         throw new NotSupportedException();
      }

      public bool IsEmpty()
      {
         return !Perimeters.TrueAny() && !Infill.TrueAny();
      }

      public bool NeedOverrideFanSpeed()
      {
         return false;
      }

      public int GetFanSpeed()
      {
         return 0;
      }
   }
}

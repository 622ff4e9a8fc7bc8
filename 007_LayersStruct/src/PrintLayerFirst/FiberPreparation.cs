/*
 * Builds a straight priming segment centred on the printer's X axis at the priming-line height,
 * plus a short tail beyond its end. Both are scheduled only when the layer has reinforced infills
 * or insets. Prepare reports the segment's duration at the fiber speed and moves the caller's
 * position to the segment's end. GenerateBlocksToCollection emits the segment and the tail
 * together as one move polygon.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.PolygonOptimizer;
using Aura.Engine.Util.Services;
using LayersStruct.PPBlocksCollection;
using MSClipperLib;
using SettingsDB.Models;
using SettingsDB.Settings.PrintSettings;
using static Aura.Engine.Util.Extensions;

namespace LayersStruct.PrintLayerFirst
{
    public class FiberPreparation : IFiberPreparation, IGenerateBlocks
    {
        private readonly Segment _line;
        private readonly Segment _tail;

        private readonly ISEMPPComposite _lineSlot;
        private readonly SessionSet _session;

        public Segment Segment => _line;
        public Segment Tail => _tail;

        public FiberPreparation(ISEMPPComposite slotC, SessionSet sessionSet)
        {
            _session = sessionSet;
            var primingLineHeight = slotC.Composite.PrimingLineHeight.Total.ToUM();
            // Half of AreaSizeX scaled by 1000: for an AreaSizeX of 300 this is 150000, so the
            // priming line below runs from X 75000 to 225000.
            var someValue = (int)(_session.Printer.AreaSizeX.Total * 1000 / 2.0);
            _lineSlot = slotC;
            _line = new Segment(new IntPoint(someValue - 75000, 0, primingLineHeight), new IntPoint(someValue + 75000, 0, primingLineHeight)) { ExtrusionWidthCorrection = 1.4 };
            // The tail continues 10000 units past the line's end along X at the same Y and Z, e.g.
            // from 225000 to 235000.
            _tail = new Segment(Segment.EndPoint, new IntPoint(Segment.EndPoint.X + 10000, Segment.EndPoint.Y, Segment.EndPoint.Z));
        }

        [ExcludeFromCodeCoverage]
        public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder, double timeCoefficient = 1d, GenerationService generationData = null, CancellationToken token = default)
        {
            // Same guard as Prepare, so a layer with neither reinforced infills nor insets gets no
            // duration and no blocks.
            if (!collectionBuilder.HasReinforcedInfills && !collectionBuilder.HasReinforcedInsets)
                return;
            var segments = new List<Segment> { Segment };
#pragma warning disable CS0612 // Тип или член устарел
            // The priming line and the tail go in as separate lists, with the filament and fiber
            // rates taken from the profile.
            collectionBuilder.AddMovePolygon(_lineSlot, segments, new List<Segment>() { _tail },
                _session.Profile.InsetXFExtrusionFilamentPerMMFL, _session.Profile.InsetXFExtrusionFiberPerMM, 1d);
#pragma warning restore CS0612 // Тип или член устарел
        }

        public double Prepare(
            IPPBlocksCollectionBuilder collectionBuilder,
            ref IntPoint lastPointRef,
            CancellationToken cancellationToken = default)
        {
            if (!collectionBuilder.HasReinforcedInfills && !collectionBuilder.HasReinforcedInsets)
                return default;

            // The caller's position ends at the priming line's end, not at the end of the tail.
            lastPointRef = Segment.EndPoint;
            // Duration is the line length divided by FiberNormalMaxSpeed. The tail is not counted.
            return Segment.Length / _session.Profile.FiberNormalMaxSpeed;
        }

        public bool NeedOverrideFanSpeed() => false;
        public int GetFanSpeed() => 0;

        // The priming line is always printed from its start.
        public IntPoint GetClosestStartPoint(IntPoint lastPoint, CancellationToken token = default) => Segment.StartPoint;
    }
}

/*
 * Builds the cellular fiber infill on top of FiberInfill by choosing per-layer extrusion rates and
 * emitting the already prepared paths as moves. Both constructors read the plastic rate per
 * millimetre from the profile: layer 0 uses the FL value and every other layer uses the regular
 * one. The fiber rate is the same on every layer. GenerateBlocksToCollection only adds moves when
 * _preparedPolygons already holds paths.
 */
using System.Collections.Concurrent;
using System.Threading;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.PolygonOptimizer;
using LayersStruct.PPBlocksCollection;
using MSClipperLib;
using SettingsDB.Models;
using SettingsDB.Settings.PrintSettings;
using Aura.Engine.Util.Services;

namespace LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public class FiberInfillCellular: FiberInfill
    {
        public FiberInfillCellular(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex) : 
        base(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex)
        {
            // Layer 0 takes the FL plastic rate, and the early return keeps the assignment below
            // from overwriting it.
            if (LayerIndex == 0)
            {
                _filamentPlasticPerMM = SessionSet.Profile.InfillFCellularExtrusionFilamentPerMMFL;
                _fiberPerMM = SessionSet.Profile.InfillFCellularExtrusionFiberPerMM;
                return;
            }
            _filamentPlasticPerMM = SessionSet.Profile.InfillFCellularExtrusionFilamentPerMM;
            _fiberPerMM = SessionSet.Profile.InfillFCellularExtrusionFiberPerMM;
        }

        /// <summary>
        /// CloneWithAbsoluteZUM uses this copy constructor, which chooses the rates again because
        /// the new layer index may differ from the source's.
        /// </summary>
        public FiberInfillCellular(FiberInfill other, long absoluteZUM, int layerIndex) : base(other, absoluteZUM, layerIndex)
        {
            if (LayerIndex == 0)
            {
                _filamentPlasticPerMM = SessionSet.Profile.InfillFCellularExtrusionFilamentPerMMFL;
                _fiberPerMM = SessionSet.Profile.InfillFCellularExtrusionFiberPerMM;
                return;
            }
            _filamentPlasticPerMM = SessionSet.Profile.InfillFCellularExtrusionFilamentPerMM;
            _fiberPerMM = SessionSet.Profile.InfillFCellularExtrusionFiberPerMM;
        }

        public override void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder,
            double timeCoefficient = 1, GenerationService generationData = null, System.Threading.CancellationToken token = new CancellationToken())
        {
            // When _preparedPolygons holds nothing, no move is added to the builder.
            if (!_preparedPolygons.TrueAny())
                return;
            // The profile's speed coefficient is passed here, not an absolute speed.
            collectionBuilder.AddMovePolygons(_slotC, _preparedPolygons, _filamentPlasticPerMM, _fiberPerMM, SessionSet.Profile.InfillFCellularSpeedCoeff);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override IFiberInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex)
        {
            return new FiberInfillCellular(this, absoluteZUM, layerIndex);
        }
    }
}

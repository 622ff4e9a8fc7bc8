/*
 * Solid fiber infill: it picks plastic and fiber rates per mm at construction and emits the
 * prepared fiber paths with the solid speed coefficient. On layer 0 the plastic rate uses the
 * first-layer profile value, while the fiber rate is the same on every layer. Both constructors
 * repeat this choice, so a copy made for another layer index gets the rates for that index, not
 * the source's.
 */
using System.Threading;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.Services;
using LayersStruct.PPBlocksCollection;
using MSClipperLib;
using SettingsDB.Models;
using PolygonOptimizerWrapper = Aura.Engine.Util.PolygonOptimizer.PolygonOptimizer;

namespace LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public class FiberInfillSolid : FiberInfill
    {
        public FiberInfillSolid(SessionSet sessionSet, PolygonOptimizerWrapper polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
            : base(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex)
        {
            if (LayerIndex == 0)
            {
                _filamentPlasticPerMM = SessionSet.Profile.InfillFSolidExtrusionFilamentPerMMFL;
                _fiberPerMM = SessionSet.Profile.InfillFSolidExtrusionFiberPerMM;
            }
            else
            {
                _filamentPlasticPerMM = SessionSet.Profile.InfillFSolidExtrusionFilamentPerMM;
                _fiberPerMM = SessionSet.Profile.InfillFSolidExtrusionFiberPerMM;
            }
        }

        /// <summary>
        /// Copies the paths through the base, then picks rates for the new layerIndex, e.g. cloning
        /// a layer-0 infill to layer 3 switches to the regular plastic rate.
        /// </summary>
        public FiberInfillSolid(FiberInfill other, long absoluteZUM, int layerIndex)
            : base(other, absoluteZUM, layerIndex)
        {
            if (LayerIndex == 0)
            {
                _filamentPlasticPerMM = SessionSet.Profile.InfillFSolidExtrusionFilamentPerMMFL;
                _fiberPerMM = SessionSet.Profile.InfillFSolidExtrusionFiberPerMM;
            }
            else
            {
                _filamentPlasticPerMM = SessionSet.Profile.InfillFSolidExtrusionFilamentPerMM;
                _fiberPerMM = SessionSet.Profile.InfillFSolidExtrusionFiberPerMM;
            }
        }

        public override void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder,
            double timeCoefficient = 1, GenerationService generationData = null,
            CancellationToken token = new CancellationToken())
        {
            if (!_preparedPolygons.TrueAny()) return;

            // No timeCoefficient is applied here, unlike the cellular plastic infill; speed
            // depends on the InfillFSolidSpeedCoeff passed to the builder.
            collectionBuilder.AddMovePolygons(_slotC, _preparedPolygons,
                _filamentPlasticPerMM, _fiberPerMM,
                SessionSet.Profile.InfillFSolidSpeedCoeff);
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override IFiberInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex)
        {
            return new FiberInfillSolid(this, absoluteZUM, layerIndex);
        }
    }
}

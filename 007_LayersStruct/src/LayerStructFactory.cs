/*
 * Builds the print-structure objects for slicing: layers, macro layers, islands, insets, infills,
 * support islands, brim, skirt, wipe tower and fiber preparation. Each method forwards its
 * arguments unchanged to one constructor and returns the new instance. Every method except
 * CreatePrintLayerMacro returns it through an interface. The class keeps no state, so every call
 * yields a fresh object and calls may come in any order.
 */
namespace LayersStruct
{
    using Aura.Engine.Util.PolygonOptimizer;
    using Aura.Engine.Util.Services;
    using LayersStruct.PPBlocksCollection;
    using LayersStruct.PrintLayer;
    using LayersStruct.PrintLayer.ModelPrintLayer;
    using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
    using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
    using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
    using LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
    using LayersStruct.PrintLayerFirst;
    using MSClipperLib;
    using SettingsDB.Models;
    using SettingsDB.Settings.PrintSettings;
    using System.Collections.Generic;
    using Aura.Util.Extensions;

    /// <summary>
    /// The class holds nothing but constructor forwarding, and this attribute keeps coverage tools
    /// from counting it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class LayerStructFactory : ILayerStructFactory
    {
        /// <inheritdoc />
        public IModelBrim CreateModelBrim(SessionSet sessionSet, long absoluteZUM)
        {
            // absoluteZUM is a long here, as in every other method that takes it, except the
            // single-argument CreatePrintLayer, which takes an int.
            return new ModelBrim(sessionSet, absoluteZUM);
        }

        /// <inheritdoc />
        public IModelSkirt CreateModelSkirt(SessionSet sessionSet, long absoluteZUM)
        {
            return new ModelSkirt(sessionSet, absoluteZUM);
        }

        /// <inheritdoc />
        public IModelPrintLayer CreatePrintLayer(int absoluteZUM)
        {
            // Chosen by its single int argument, this overload builds a per-model layer, not the
            // full PrintLayer built by the eight-argument overload below.
            return new ModelPrintLayer(absoluteZUM);
        }

        /// <inheritdoc />
        public IPrintIsland CreatePrintIsland(List<List<IntPoint>> area, List<List<IntPoint>> fullIsland)
        {
            // Only geometry is needed here: two polygon sets in Clipper integer coordinates, with
            // no session, height or layer index.
            return new PrintIsland(area, fullIsland);
        }

        /// <inheritdoc />
        public IInset0Plastic CreateInset0Plastic(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM, int layerIndex)
        {
            // The inset, infill and support builders below share one argument order: session
            // settings, polygon optimizer, absolute height, layer index.
            return new Inset0Plastic(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex);
        }

        /// <inheritdoc />
        public IInsetXPlastic CreateInsetXPlastic(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM, int layerIndex)
        {
            return new InsetXPlastic(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex);
        }

        /// <inheritdoc />
        public IInsetXFiber CreateInsetXFiber(SessionSet sessionSet, PolygonOptimizer polygonOptimizer,
            long absoluteZUM, int layerIndex)
        {
            // The optimizer parameter has a different name here but is forwarded in the same
            // position as in the other builders.
            return new InsetXFiber(sessionSet, polygonOptimizer, absoluteZUM, layerIndex);
        }

        /// <inheritdoc />
        public ISolidInfill CreateSolidInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM, int layerIndex)
        {
            return new SolidInfill(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex);
        }

        /// <inheritdoc />
        public IMicroInfill CreateMicroInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM, int layerIndex)
        {
            return new MicroInfill(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex);
        }

        /// <inheritdoc />
        public IOverhangMicroInfill CreateOverhangMicroInfill(SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
        {
            return new OverhangMicroInfill(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex);
        }

        /// <inheritdoc />
        public IOverhangSolidInfill CreateOverhangSolidInfill(SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
        {
            return new OverhangSolidInfill(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex);
        }

        /// <inheritdoc />
        public ICellularInfill CreateCellularInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM, int layerIndex)
        {
            return new CellularInfill(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex);
        }

        /// <inheritdoc />
        public IFiberInfill
            CreateFiberInfillCellular(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper,
                long absoluteZUM, int layerIndex)
        {
            // Both fiber infill variants come back as IFiberInfill, so the caller picks cellular
            // or solid by which method it calls, not by the returned type.
            return new FiberInfillCellular(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex);
        }

        /// <inheritdoc />
        public IFiberInfill CreateFiberInfillSolid(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM, int layerIndex)
        {
            return new FiberInfillSolid(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex);
        }

        /// <inheritdoc />
        public ISupportIsland CreateSupportIslandThick(SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
        {
            // Thick, thin and interface support islands all return ISupportIsland; only the method
            // chosen sets the kind.
            return new SupportIslandThick(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex);
        }

        /// <inheritdoc />
        public ISupportIsland CreateSupportIslandThin(SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
        {
            return new SupportIslandThin(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex);
        }

        /// <inheritdoc />
        public ISupportIsland CreateSupportIslandInterface(SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
        {
            return new SupportIslandInterface(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex);
        }

        /// <inheritdoc />
        public IWipeTower CreateWipeTower(SessionSet sessionPP)
        {
            // The wipe tower takes only the session set, with no height or layer index.
            return new WipeTower(sessionPP);
        }

        /// <inheritdoc />
        public IPrintLayer CreatePrintLayer(
            long absoluteZUM,
            int layerIndex,
            int macroLayerIndex,
            bool isLayerEntityMacro,
            SessionSet sessionSet,
            IPPBlocksBuilderHelperWrapper blocksBuilderHelper,
            ILayerStructFactory layerStructFactory,
            IWipeTower wt)
        {
            // The object initializer runs after the constructor, so Models ends up as an empty
            // list whatever the constructor set. layerStructFactory comes from the caller rather
            // than this instance, so the layer uses whichever factory it is handed.
            return new PrintLayer.PrintLayer(absoluteZUM, layerIndex, macroLayerIndex, isLayerEntityMacro, sessionSet, blocksBuilderHelper, layerStructFactory, wt)
            {
                Models = new List<IModelPrintLayer>()
            };
        }

        /// <inheritdoc />
        public PrintLayerMacro CreatePrintLayerMacro(
            int layerIndex,
            double layerHeight,
            double zLevel,
            List<IPrintLayer> printLayers)
        {
            // Returns the concrete PrintLayerMacro, which groups already built layers under one
            // index, height and z level.
            return new PrintLayerMacro(layerIndex, layerHeight, zLevel, printLayers);
        }

        /// <inheritdoc />
        public IFiberPreparation CreateFiberPreparation(ISEMPPComposite slotC, SessionSet sessionSet)
        {
            // slotC is forwarded with the session set and not examined here.
            return new FiberPreparation(slotC, sessionSet);
        }
    }
}

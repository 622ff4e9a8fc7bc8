/*
 * Declares the factory that builds the layer structure: brims, skirts, print layers, islands,
 * inset and infill entities, support islands, a wipe tower and per-layer post-processor
 * containers. It also declares the collection that exposes the resulting macro layers. Entity
 * creators share one parameter list of session settings, a polygon optimizer, an absolute Z and a
 * layer index, so callers build any entity kind for a given layer in the same way.
 * IPrintLayersCollection lets callers ask whether any layer carries reinforced insets or infills.
 */
using Aura.Engine.PostProcessor.Blocks;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.PolygonOptimizer;
using Aura.Models;
using Aura.Models.Enums;
using LayersStruct.BlockFactory;
using LayersStruct.PPBlocksCollection;
using LayersStruct.PrintLayer;
using LayersStruct.PrintLayer.ModelPrintLayer;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
using LayersStruct.PrintLayerFirst;
using MSClipperLib;
using SettingsDB.Models;
using SettingsDB.Settings.PrintSettings;
using System.Collections.Generic;

namespace LayersStruct
{
    public interface ILayerStructFactory
    {
        // 1st layer.
        IModelBrim CreateModelBrim(SessionSet sessionSet, long absoluteZUM);
        IModelSkirt CreateModelSkirt(SessionSet sessionSet, long absoluteZUM);

        // Print layer.
        IModelPrintLayer CreatePrintLayer(int absoluteZUM);

        // Print island.
        IPrintIsland CreatePrintIsland(List<List<IntPoint>> area, List<List<IntPoint>> fullIsland);

        // Model info.
        // Inset models.
        IInset0Plastic CreateInset0Plastic(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex);
        IInsetXPlastic CreateInsetXPlastic(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerInde);
        IInsetXFiber CreateInsetXFiber(SessionSet sessionSet, PolygonOptimizer polygonOptimizer, long absoluteZUM, int layerIndex);

        // Infill models.
        ISolidInfill CreateSolidInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex);
        IMicroInfill CreateMicroInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex);
        IOverhangMicroInfill CreateOverhangMicroInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex);
        IOverhangSolidInfill CreateOverhangSolidInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex);
        ICellularInfill CreateCellularInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex);
        /// <summary>
        /// Cellular and solid fiber infill both come back as IFiberInfill, so the infill variant is
        /// fixed by which creator is called, not by the returned type.
        /// </summary>
        IFiberInfill CreateFiberInfillCellular(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex);
        IFiberInfill CreateFiberInfillSolid(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex);

        // Support island.
        ISupportIsland CreateSupportIslandThick(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex);
        /// <summary>
        /// Thick, thin and interface support all return ISupportIsland, so the support kind is
        /// known only from the method that made it.
        /// </summary>
        ISupportIsland CreateSupportIslandThin(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex);
        ISupportIsland CreateSupportIslandInterface(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex);

        // WipeTower.
        IWipeTower CreateWipeTower(SessionSet sessionSet);

        // Postprocessor blocks.
        IPrintLayer CreatePrintLayer(long absoluteZUM, int layerIndex, int macroLayerIndex, bool isLayerEntityMacro, SessionSet sessionSet, IPPBlocksBuilderHelperWrapper blocksBuilderHelper, ILayerStructFactory layerStructFactory, IWipeTower wt);
        /// <summary>
        /// Groups already built IPrintLayer instances into one macro layer with its own index,
        /// height and Z level. The CreatePrintLayer overload above, unlike the int-Z one that
        /// returns a model layer, takes a long Z and receives the factory, the block helper and the
        /// wipe tower as arguments.
        /// </summary>
        PrintLayerMacro CreatePrintLayerMacro(int layerIndex, double layerHeight, double zLevel, List<IPrintLayer> printLayers);

        // Printlayer first.
        IFiberPreparation CreateFiberPreparation(ISEMPPComposite slotC, SessionSet sessionSet);
    }

    public interface IPrintLayersCollection
    {
        /// <summary>
        /// Exposes the built macro layers; the factory builds each macro layer from a list of print
        /// layers.
        /// </summary>
        List<PrintLayerMacro> PrintLayersMacros { get; }

        /// <summary>
        /// The same pair of reinforced checks appears on IModelPrintLayer and IPrintIsland, so the
        /// question can be asked for the collection, a layer or a single island.
        /// </summary>
        bool HasReinforcedInsets();
        bool HasReinforcedInfills();
    }
}

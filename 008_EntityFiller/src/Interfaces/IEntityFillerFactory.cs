/*
 * Declares how callers obtain the three kinds of micro layer and the fiber and cellular plastic
 * infill producers through one interface instead of constructing them directly. Each micro layer
 * creator also receives an IEntityFillerHelperWrapper and an IEntityFillerFactory of its own, eff,
 * alongside the layer struct factory, session and helpers.
 */
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura.Models.Enums;
using EntityFiller.MicroLayer;
using LayersStruct;
using SettingsDB.Models;
using Slicer;

namespace EntityFiller
{
    /// <summary>
    /// Creates micro layers and infill producers.
    /// </summary>
    public interface IEntityFillerFactory
    {
        /// <summary>
        /// The three micro layer creators take the same parameters in the same order: the height
        /// absoluteZUM, the layer index, the macro layer index, the layer entity flags, then the
        /// services.
        /// </summary>
        MicroLayerMacro CreateMicroLayerMacro(int absoluteZUM, int layerIndex, int macroLayerIndex,
            LayerEntity layerEntity, ILayerStructFactory geometryFact, SessionSet sessionSet, UtilHelpers helpers,
            IEntityFillerHelperWrapper entityFillerHelper, IEntityFillerFactory eff);

        MicroLayerRegular CreateMicroLayerRegular(int absoluteZUM, int layerIndex, int macroLayerIndex,
            LayerEntity layerEntity, ILayerStructFactory geometryFact, SessionSet sessionSet, UtilHelpers helpers,
            IEntityFillerHelperWrapper entityFillerHelper, IEntityFillerFactory eff);

        /// <summary>
        /// The parameter macroLayrIndex holds the same macro layer index as macroLayerIndex in the
        /// two creators above.
        /// </summary>
        MicroLayerFirst CreateMicroLayerFirst(int absoluteZUM, int layerIndex, int macroLayrIndex,
            LayerEntity layerEntity, ILayerStructFactory geometryFact, SessionSet sessionSet, UtilHelpers helpers,
            IEntityFillerHelperWrapper entityFillerHelper, IEntityFillerFactory eff);

        /// <summary>
        /// Each pattern-specific fiber creator takes an explicit FiberInfillType together with the
        /// layer's height and index.
        /// </summary>
        IFiberInfillProducer CreateFiberInfillProducerSolid(SessionSet sessionSet, ILayerStructFactory factory, UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType);

        IFiberInfillProducer CreateFiberInfillProducerCellularRhombic(SessionSet sessionSet, ILayerStructFactory factory, UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType);

        IFiberInfillProducer CreateFiberInfillProducerCellularIsogrid(SessionSet sessionSet, ILayerStructFactory factory, UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType);

        IFiberInfillProducer CreateFiberInfillProducerCellularAnisogrid(SessionSet sessionSet, ILayerStructFactory factory, UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType);

        IFiberInfillProducer CreateFiberInfillProducerCellularTetragrid(SessionSet sessionSet, ILayerStructFactory factory, UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType);

        /// <summary>
        /// Unlike the pattern creators above, this one takes no FiberInfillType and instead
        /// receives an IEntityFillerFactory and the layer struct factory.
        /// </summary>
        IFiberInfillProducer CreateFiberInfillProducer(SessionSet sessionSet, IEntityFillerFactory entityFillerFactory, ILayerStructFactory layerStructFactory, UtilHelpers helpers, long absoluteZUM, int layerIndex);

        /// <summary>
        /// Returns a plastic cellular producer for the given InfillType, built on the supplied
        /// InfillHelperPlastic.
        /// </summary>
        ICellularInfillProducer CreateCellularInfillProducer(InfillHelperPlastic infillHelper, InfillType infillType);
    }
}

/*
 * Builds the objects the entity filler needs for one layer: three kinds of micro layer, and infill
 * producers chosen by infill type. The micro-layer creators pass their whole argument list
 * straight to the constructor, including a factory reference. CreateFiberInfillProducer reads the
 * fiber infill type from the session profile and routes to one of five per-type creators.
 * CreateCellularInfillProducer maps a plastic infill type directly to a producer. Both dispatchers
 * return null for a type they do not match.
 */
using System.Diagnostics.CodeAnalysis;
using Aura.Engine.Util.GeometryBasics;
using InfillHelper = Aura.Engine.Util.GeometryBasics.InfillHelper;
using EntityFiller.MicroLayer;
using LayersStruct;
using Aura.Models.Enums;
using SettingsDB.Enums;
using SettingsDB.Models;
using Slicer;

namespace EntityFiller
{
    /// <summary>
    /// Excluded from code coverage measurement; every method here only constructs an object or
    /// dispatches on an enum.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EntityFillerFactory : IEntityFillerFactory
    {
        /// <summary>
        /// Argument order matches the constructor one for one, so a new parameter must be added in
        /// both places. The eff argument is handed on as given, not replaced by this instance.
        /// </summary>
        public MicroLayerMacro CreateMicroLayerMacro(int absoluteZUM, int layerIndex, int macroLayerIndex,
            LayerEntity layerEntity, ILayerStructFactory geometryFact, SessionSet sessionSet, UtilHelpers helpers,
            IEntityFillerHelperWrapper entityFillerHelper, IEntityFillerFactory eff)
        {
            return new MicroLayerMacro(absoluteZUM, layerIndex, macroLayerIndex, layerEntity, geometryFact, sessionSet, helpers, entityFillerHelper, eff);
        }

        /// <summary>
        /// Same pass-through as CreateMicroLayerMacro, for the regular micro layer.
        /// </summary>
        public MicroLayerRegular CreateMicroLayerRegular(int absoluteZUM, int layerIndex, int macroLayerIndex,
            LayerEntity layerEntity, ILayerStructFactory geometryFact, SessionSet sessionSet, UtilHelpers helpers,
            IEntityFillerHelperWrapper entityFillerHelper, IEntityFillerFactory eff)
        {
            return new MicroLayerRegular(absoluteZUM, layerIndex, macroLayerIndex, layerEntity, geometryFact, sessionSet, helpers, entityFillerHelper, eff);
        }

        /// <summary>
        /// Same pass-through for the first micro layer; macroLayrIndex is the macro layer index
        /// under its spelling here.
        /// </summary>
        public MicroLayerFirst CreateMicroLayerFirst(int absoluteZUM, int layerIndex, int macroLayrIndex,
            LayerEntity layerEntity, ILayerStructFactory geometryFact, SessionSet sessionSet, UtilHelpers helpers,
            IEntityFillerHelperWrapper entityFillerHelper, IEntityFillerFactory eff)
        {
            return new MicroLayerFirst(absoluteZUM, layerIndex, macroLayrIndex, layerEntity, geometryFact, sessionSet, helpers, entityFillerHelper, eff);
        }

        /// <summary>
        /// The five per-type creators differ only in the producer class they build. Each passes
        /// fiberType on because the shared base constructor takes it.
        /// </summary>
        public IFiberInfillProducer CreateFiberInfillProducerSolid(SessionSet sessionSet, ILayerStructFactory factory, UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType)
        {
            return new FiberInfillProducerSolid(sessionSet, factory, helpers, absoluteZUM, layerIndex, fiberType);
        }

        public IFiberInfillProducer CreateFiberInfillProducerCellularRhombic(SessionSet sessionSet, ILayerStructFactory factory, UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType)
        {
            return new FiberInfillProducerCellularRhombic(sessionSet, factory, helpers, absoluteZUM, layerIndex, fiberType);
        }

        public IFiberInfillProducer CreateFiberInfillProducerCellularIsogrid(SessionSet sessionSet, ILayerStructFactory factory, UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType)
        {
            return new FiberInfillProducerCellularIsogrid(sessionSet, factory, helpers, absoluteZUM, layerIndex, fiberType);
        }

        public IFiberInfillProducer CreateFiberInfillProducerCellularAnisogrid(SessionSet sessionSet, ILayerStructFactory factory, UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType)
        {
            return new FiberInfillProducerCellularAnisogrid(sessionSet, factory, helpers, absoluteZUM, layerIndex, fiberType);
        }

        public IFiberInfillProducer CreateFiberInfillProducerCellularTetragrid(SessionSet sessionSet, ILayerStructFactory factory, UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType)
        {
            return new FiberInfillProducerCellularTetragrid(sessionSet, factory, helpers, absoluteZUM, layerIndex, fiberType);
        }

        public IFiberInfillProducer CreateFiberInfillProducer(SessionSet sessionSet, IEntityFillerFactory entityFillerFactory, ILayerStructFactory layerStructFactory, UtilHelpers helpers, long absoluteZUM, int layerIndex)
        {

            // The type comes only from the session profile; a caller cannot choose a different one
            // through this method.
            FiberInfillType fiberType = sessionSet.Profile.InfillFType;
            // Each case calls the per-type creator on entityFillerFactory, not on this. A
            // substituted factory, such as a test double, therefore decides which producer comes
            // back even when this dispatch runs on the real factory.
            switch (fiberType)
            {
                case FiberInfillType.SOLID:
                    return entityFillerFactory.CreateFiberInfillProducerSolid(sessionSet, layerStructFactory, helpers, absoluteZUM, layerIndex, fiberType);
                case FiberInfillType.CELLULAR_RHOMBIC:
                    return entityFillerFactory.CreateFiberInfillProducerCellularRhombic(sessionSet, layerStructFactory, helpers, absoluteZUM, layerIndex, fiberType);
                case FiberInfillType.CELLULAR_ISOGRID:
                    return entityFillerFactory.CreateFiberInfillProducerCellularIsogrid(sessionSet, layerStructFactory, helpers, absoluteZUM, layerIndex, fiberType);
                case FiberInfillType.CELLULAR_ANISOGRID:
                    return entityFillerFactory.CreateFiberInfillProducerCellularAnisogrid(sessionSet, layerStructFactory, helpers, absoluteZUM, layerIndex, fiberType);
                case FiberInfillType.CELLULAR_TETRAGRID:
                    return entityFillerFactory.CreateFiberInfillProducerCellularTetragrid(sessionSet, layerStructFactory, helpers, absoluteZUM, layerIndex, fiberType);
                // A fiber type without a case yields null rather than an exception, so callers
                // must check the result before calling GetInfills.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Unlike the fiber path, these producers are built directly with new, so the choice cannot
        /// be redirected through a substituted factory. Each producer receives the same
        /// infillHelper instance that was passed in.
        /// </summary>
        public ICellularInfillProducer CreateCellularInfillProducer(InfillHelper.InfillHelperPlastic infillHelper, InfillType infillType)
        {

            switch (infillType)
            {
                case InfillType.LINE:
                    return new CellularInfillProducerLine(infillHelper);
                case InfillType.GRID:
                    return new CellularInfillProducerGrid(infillHelper);
                case InfillType.TRIANGLES:
                    return new CellularInfillProducerTriangle(infillHelper);
                case InfillType.ZIGZAG:
                    return new CellularInfillProducerZigZag(infillHelper);
                case InfillType.Concentric:
                    return new CellularInfillProducerConcentric(infillHelper);
                // Any other InfillType value returns null, which callers must handle.
                default:
                    return null;
            }
        }
    }
}

/*
 * Turns a list of printable parts into G-code and print statistics. GenerateAsync builds triangle
 * models, with optional masks, in parallel and drops models too thin to print. It slices every
 * model at one shared, sorted set of Z heights and turns each slice into a first, macro or regular
 * micro-layer; masked regions are split off into extra sliced models that carry their own session
 * settings. The sliced collection becomes print layers and post-processor blocks, which
 * BuildGenerationResult passes through a printer-specific post processor and wraps with slot,
 * entity and print-job data. The _models field is shared state: GenerateAsync fills it, and
 * CalculatePointLists reads it later, so the SK3 job info always reflects the most recent
 * GenerateAsync call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Aura.Engine.PostProcessor;
using Aura.Engine.PostProcessor.Blocks;
using Aura.Engine.PostProcessor.PostProcessors;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura.Engine.Util.PolygonOptimizer;
using Aura.Engine.Util.Services;
using Aura.Models.Entities;
using Aura.Models.Entities.PrintData;
using Aura.Models.Enums;
using EntityFiller;
using EntityFiller.MicroLayer;
using Slicer;
using LayersStruct;
using LayersStruct.BlockFactory;
using LayersStruct.PPBlocksCollection;
using LayersStruct.PrintLayer;
using MSClipperLib;
using Newtonsoft.Json;
using SettingsDB.Enums;
using SettingsDB.Helpers;
using SettingsDB.Models;
using SettingsDB.Settings.PrintSettings;
using Unity.Interception.Utilities;
using EntityPrintData = SettingsDB.Settings.PrintSettings.EntityPrintData;
using ExtruderPrintData = Aura.Models.Entities.PrintData.ExtruderPrintData;
using MaterialPrintData = Aura.Models.Entities.PrintData.MaterialPrintData;

namespace SlicingEngine
{
    /// <summary>
    /// Implements both the slicing pipeline and the default result builder; GenerateAsync uses this
    /// instance as the builder unless another one is passed in.
    /// </summary>
    public class SlicingEngine : ISlicingEngine, IGenerationResultBuilder
    {
        private IEntityFillerFactory _entityFillerFactory;

        private ILayerStructFactory _layerStructFactory;

        private IBlockFactory _factory;

        private PolygonOptimizer _optimizer;

        private InsetFiberHelper _fiberHelper;

        private InsetPlasticHelper _plasticHelper;

        private InfillHelperUtil _infillHelper;

        private InfillHelperPlastic _infillHelperPlastic;

        private InfillHelperFiber _infillHelperFiber;

        /// <summary>
        /// Bundles the inset, infill and optimizer helpers, and is handed to every micro-layer this
        /// class creates.
        /// </summary>
        private UtilHelpers _utilHelpers;

        private ISupportHelperWrapper _supportHelper;

        /// <summary>
        /// One builder helper instance is shared by the sliced collection and the block builder.
        /// </summary>
        private IPPBlocksBuilderHelperWrapper _builderHelper;

        /// <summary>
        /// Shared by the micro-layers, the sliced models and the sliced collection.
        /// </summary>
        private IEntityFillerHelperWrapper _entityFillerHelper;

        /// <summary>
        /// Holds the models kept by the last GenerateAsync after thin models are filtered out;
        /// CalculatePointLists reads them for the bounding box.
        /// </summary>
        private List<ITriangleModel> _models;

        /// <summary>
        /// Wires the helper graph by hand, and the order matters because later helpers take earlier
        /// ones. The two infill helpers wrap _infillHelper, the fiber inset helper takes
        /// _optimizer, UtilHelpers takes six of them, and the entity filler wrapper takes
        /// UtilHelpers, the support wrapper and the layer-struct factory.
        /// </summary>
        public SlicingEngine()
        {
            _entityFillerFactory = new EntityFillerFactory();
            _layerStructFactory = new LayerStructFactory();
            _factory = new BlockFactory();
            _optimizer = new PolygonOptimizer();
            _plasticHelper = new InsetPlasticHelper();
            _infillHelper = new InfillHelperUtil();
            _infillHelperPlastic = new InfillHelperPlastic(_infillHelper);
            _fiberHelper = new InsetFiberHelper(_optimizer);
            _infillHelperFiber = new InfillHelperFiber(_infillHelper);
            _utilHelpers = new UtilHelpers(_plasticHelper, _infillHelper, _infillHelperPlastic, _fiberHelper, _infillHelperFiber, _optimizer);
            _supportHelper = new SupportHelperWrapper(_plasticHelper, _infillHelperPlastic);
            _builderHelper = new PPBlocksBuilderHelperWrapper();
            _entityFillerHelper = new EntityFillerHelperWrapper(_utilHelpers, _supportHelper, _layerStructFactory);
        }

        /// <summary>
        /// Runs the whole pipeline and reports every failure, including cancellation, through the
        /// returned tuple instead of throwing. A successful run returns a null exception, and a
        /// failed one returns a null result. When rb is given, it replaces this instance's public
        /// BuildGenerationResult overload for building the result object.
        /// </summary>
        public async Task<(IGenerationResult result, Exception exception)> GenerateAsync(SessionSet sessionSet, List<Part> parts, byte[] stlBytes, Point3D centerPoint, GenerationService generationData, CancellationToken ct, IGenerationResultBuilder rb = null)
        {
            try
            {
                // The null-conditional clear handles the first call, when no list exists yet.
                _models?.Clear();
                _models = await ModelFromPartAsync(parts, sessionSet, ct);
                // Reached when no parts were passed, or when RemoveOuterShells filtered out every
                // model as too thin.
                if (!_models.TrueAny())
                {
                    return (null, new Exception("Empty list of parts"));
                }

                // The tick budget is computed up front, from the same layer data that slicing will
                // use, before any later step advances progress.
                generationData.MaxTicks = CalculateMaxTicks(sessionSet, _models);

                // The returned contours come from the same shared height list that the collection
                // was sliced on, so they line up with its layers.
                var input = await SliceAndSaveToCollectionAsync(sessionSet, _models, generationData, ct);
                var microLayerContours = input.microLayerContours;
                var printLayers = await input.collection.GeneratePrintLayersAsync(stlBytes, centerPoint, generationData, ct);

                // The block builder must know in advance whether any layer has reinforced insets
                // or infills, so these flags are read from the print layers before PrepareAsync
                // and block generation run.
                IPPBlocksCollectionBuilder blocksBuilder = new PPBlocksCollectionBuilder(_factory, _builderHelper, sessionSet, microLayerContours, printLayers.HasReinforcedInsets(), printLayers.HasReinforcedInfills());
                await printLayers.PrepareAsync(blocksBuilder, generationData, ct);

                // Passed by ref, so the call may replace the builder; every later step uses
                // whatever blocksBuilder holds after this line.
                printLayers.GenerateBlocksToCollection(ref blocksBuilder, generationData, ct);

                // The cast gives both operands of ?? the same type.
                IGenerationResultBuilder builder = rb ?? (IGenerationResultBuilder)this;

                var result = BuildGenerationResult(builder, sessionSet, printLayers.PrintLayersMacros, blocksBuilder, generationData);

                // Progress is forced to its maximum, however many ticks were actually counted
                // against the estimate.
                generationData.ToMaxPercentProgress();

                return (result, null);
            }
            catch (Exception ex)
            {
                // Cancellation ends here too, returned as an OperationCanceledException in the
                // tuple.
                return (null, ex);
            }
        }

        private ITriangleMask CreateMask(MaskPart arg, CancellationToken ct)
        {
            // Lets a cancelled run stop before building this mask.
            ct.ThrowIfCancellationRequested();

            // Copies the part's priority and mask rule; SplitByMask later groups masks by this
            // Priority value.
            var mask = new TriangleMask("TriangleMask")
                       {
                           Priority = arg.Priority,
                           MaskRule = arg.MaskRule
                       };
            // The mesh's stored bounding box is passed along with its triangles.
            mask.SetTriangles(arg.Mesh.Triangles, arg.Mesh.BoxMin, arg.Mesh.BoxMax);
            return mask;
        }

        /// <summary>
        /// Builds the model and, only when mask data is enabled, its masks. Otherwise Masks stays
        /// null, which is why CalculateMaxTicks filters on null masks and slicing checks
        /// EnableMaskData before touching them.
        /// </summary>
        private async Task<ITriangleModel> CreateModelAsync(Part arg, CancellationToken ct)
        {
            ct.ThrowIfCancellationRequested();

            List<ITriangleMask> masks = null;
            if (arg.EnableMaskData)
            {
                // Each mask is built on its own thread-pool task; WhenAll returns the results in
                // MaskData order.
                masks = (await Task.WhenAll(arg.MaskData.Select(x => Task.Run(() => CreateMask(x, ct))).ToList())).ToList();
            }

            var model = new TriangleModel("TriangleModel")
                        {
                            LayupRules = arg.LayupRules,
                            EnableMaskData = arg.EnableMaskData,
                            Masks = masks,
                            EnableLayupData = arg.EnableLayupData
                        };
            model.SetTriangles(arg.Mesh.Triangles, arg.Mesh.BoxMin, arg.Mesh.BoxMax);

            return model;
        }

        /// <summary>
        /// Keeps only entities tall enough to hold at least one layer. A model resting on the bed
        /// (BoxMin.Z == 0) must be taller than the first-layer thickness. A raised model must be
        /// taller than one shell layer, which is the macro layer height divided by
        /// Inset0RatioToMacro. Example: a macro height of 400 and a ratio of 4 give a threshold of
        /// 100, so a raised model 100 tall is dropped and one 101 tall is kept. A model whose
        /// BoxMin.Z is below zero matches neither branch and is dropped.
        /// </summary>
        private List<T> RemoveOuterShells<T>(List<T> triangleModels, SessionSet sessionSet) where T : ITriangleEntity
        {
            var result = new List<T>();

            foreach (var triangleModel in triangleModels)
            {
                var height = triangleModel.BoxMax.Z - triangleModel.BoxMin.Z;

                if ((triangleModel.BoxMin.Z == 0 && height > sessionSet.Profile.FLThicknessUM) ||
                    (triangleModel.BoxMin.Z > 0 && height > sessionSet.Profile.MacroLayerHeightUM / sessionSet.Profile.Inset0RatioToMacro))
                {
                    result.Add(triangleModel);
                }
            }

            return result;
        }

        private async Task<List<ITriangleModel>> ModelFromPartAsync(List<Part> parts, SessionSet sessionSet, CancellationToken ct)
        {
            // Parts become models in parallel, with input order kept; filtering runs afterwards on
            // the complete list.
            var modelst = (await Task.WhenAll(parts.Select(x => Task.Run(() => CreateModelAsync(x, ct))).ToList())).ToList();
            var models = RemoveOuterShells(modelst, sessionSet);
            return models;
        }

        /// <summary>
        /// Slices every model at the union of all models' layer heights, so layers from different
        /// models line up by index. Layer data is computed per model and capped at that model's top
        /// Z. The heights of all models are merged, deduplicated and sorted, and each model is then
        /// sliced on its own task. The resulting sliced models, mask splits included, go into one
        /// collection that also produces the micro-layer contours for those shared heights.
        /// </summary>
        private async Task<(SlicedModelsCollection collection, List<MicroLayerContours> microLayerContours)>
            SliceAndSaveToCollectionAsync(SessionSet sessionSet, IReadOnlyCollection<ITriangleModel> models, GenerationService generationData, CancellationToken ct = default(CancellationToken))
        {
            // Stops before any layer data is computed if cancellation was already requested.
            ct.ThrowIfCancellationRequested();

            var layDatRef = new Dictionary<ITriangleModel, List<LayerData>>();

            foreach (var model in models)
            {
                // The (int) cast truncates the model's top Z before it becomes the layer-data
                // limit.
                var layerData = SlicerHelper.GetLayerDataForModel(model, sessionSet, (int)model.BoxMax.Z);
                layDatRef.Add(model, layerData);
            }

            // Example: heights {100,200,300} for one model and {150,300} for another give the
            // shared list {100,150,200,300}. A layer's position in this list is its global layer
            // index.
            var absoluteZUMs = layDatRef.Select(x => x.Value.Select(xx => xx.AbsoluteZUM).ToList()).ToList().Flatten().Distinct().OrderBy(x => x).ToList();

            var tasks = new List<Task<List<ISlicedModel>>>();

            foreach (var model in models)
            {
                // Mask layer data is computed on the calling thread before the task starts, and it
                // is null when masks are disabled.
                var maskDatRef = model.EnableMaskData ? GetMaskLayerDataForModel(sessionSet, model.Masks, (int) model.BoxMax.Z, ct) : null;

                // Passing ct to Task.Run also keeps a task from starting once cancellation has
                // been requested.
                var calcTask = Task.Run(() => GenerationProcessingSlices(sessionSet, model, maskDatRef, absoluteZUMs, layDatRef[model], generationData, ct), ct);
                tasks.Add(calcTask);
            }

            var _plasticslices = (await Task.WhenAll(tasks)).ToList();
            // Each model can yield several sliced models (its main one plus one per mask
            // priority), so the per-model lists are flattened into one.
            var plasticslices = _plasticslices.SelectMany(x => x).ToList();

            // Every collaborator the collection needs is the shared instance created in the
            // constructor.
            var mainSlices = new SlicedModelsCollection(sessionSet, _layerStructFactory, _builderHelper, _entityFillerHelper, _supportHelper)
            {
                Models = plasticslices
            };

            var microLayerContours = await mainSlices.GenerateLayerContoursAsync(absoluteZUMs);

            return (mainSlices, microLayerContours);
        }

        /// <summary>
        /// Pairs each mask with its own layer data and session set, with mask layers limited to the
        /// owning model's top Z. A mask that appears twice in the collection makes Dictionary.Add
        /// throw.
        /// </summary>
        private Dictionary<ITriangleMask, (List<LayerData> data, SessionSet set)> GetMaskLayerDataForModel(SessionSet set, IReadOnlyCollection<ITriangleMask> model, int maxZ, CancellationToken ct = default(CancellationToken))
        {
            ct.ThrowIfCancellationRequested();

            var result = new Dictionary<ITriangleMask, (List<LayerData> data, SessionSet set)>();

            foreach (var triangleMask in model)
            {
                var dataa = SlicerHelper.GetLayerDataForMask(triangleMask, set, maxZ);
                result.Add(triangleMask, dataa);
            }

            return result;
        }

        /// <summary>
        /// Slices one model and builds its micro-layers. Each slice is split into islands,
        /// expanded, and wrapped in a micro-layer whose kind depends on its global index and flags.
        /// With masks enabled, mask layers are applied and split off into extra layer sets. Infill
        /// angles are then assigned per session set, and each non-empty layer set becomes a sliced
        /// model.
        /// </summary>
        private async Task<List<ISlicedModel>> GenerationProcessingSlices(SessionSet sessionSet, ITriangleModel model, Dictionary<ITriangleMask, (List<LayerData> data, SessionSet set)> maskDatRef, IList<int> absoluteZUMsRef, List<LayerData> layerData, GenerationService generationData,
            CancellationToken ct = default(CancellationToken))
        {
            // Profile expansions are scaled by 1000 and truncated to integers; for example, an
            // outer contour expansion of 0.0505 becomes 50.
            var islandExpPlastic = (int)(sessionSet.Profile.OuterContourExpansion * 1000);
            var holeExpPlastic = (int)(sessionSet.Profile.HolesExpansion * 1000);

            ct.ThrowIfCancellationRequested();

            var macroMicroLayers = new List<MicroLayerBase>();

            // Sorted so the first-layer lookup below and later per-height searches see layers in
            // ascending Z.
            layerData = layerData.OrderBy(x => x.AbsoluteZUM).ToList();
            // If any layer is Macro, the first SUPPORT_THICK layer is used, or null if none exists.
            // Otherwise the lowest layer is used.
            var flData = (layerData.Any(x => x.LayerEntity.HasFlag(LayerEntity.MACRO))) ? layerData.FirstOrDefault(x => x.LayerEntity.HasFlag(LayerEntity.SUPPORT_THICK)) : layerData.First();

            // The heights sent to the slicer are this model's own, sorted ascending.
            var absoluteZUMs = layerData.Select(x => x.AbsoluteZUM).Where(x => absoluteZUMsRef.Contains(x)).OrderBy(x => x).ToList();
            var meshProcessingLayers = SlicerHelper.SliceModel(model, absoluteZUMs, generationData);

            var macroLayerIndex = 0;
            foreach (var mpl in meshProcessingLayers)
            {
                // Single throws if no layer entry, or more than one, has the slice's height, so
                // each slice Z must exactly equal one requested height.
                var currentLayerData = layerData.Single(x => x.AbsoluteZUM == mpl.Z);
                var layerEntity = currentLayerData.LayerEntity;
                // The index is global across all models, so a model gets index 0 only if its
                // lowest height is also the lowest of all models.
                var layerIndex = absoluteZUMsRef.IndexOf(mpl.Z);

                // Each slice's polygons are split into separate islands first; outer contours and
                // holes are then expanded by their own amounts.
                var islandExpantionPolys = SlicerHelper.ProcessIslandExpansion(mpl.PolygonList.ProcessIntoSeparateIsland(), islandExpPlastic, holeExpPlastic);

                MicroLayerBase micrLayer;

                // Chooses the layer kind. A MACRO layer that is not at global index 0 becomes a
                // macro layer; global index 0 always becomes the first layer, even if it carries
                // MACRO; everything else is regular. Only macro and first layers advance the
                // counter, so regular layers share the index the next macro layer will get.
                // Example: first, regular, regular, macro give macro indices 0,1,1,1, and the
                // counter ends at 2.
                if (layerEntity.HasFlag(LayerEntity.MACRO) && layerIndex != 0)
                {
                    micrLayer = _entityFillerFactory.CreateMicroLayerMacro(mpl.Z, layerIndex, macroLayerIndex++, layerEntity, _layerStructFactory, currentLayerData.SessionSet, _utilHelpers, _entityFillerHelper, _entityFillerFactory);
                }
                else if (layerIndex == 0)
                {
                    micrLayer = _entityFillerFactory.CreateMicroLayerFirst(mpl.Z, layerIndex, macroLayerIndex++, layerEntity, _layerStructFactory, currentLayerData.SessionSet, _utilHelpers, _entityFillerHelper, _entityFillerFactory);
                }
                else
                {
                    micrLayer = _entityFillerFactory.CreateMicroLayerRegular(mpl.Z, layerIndex, macroLayerIndex, layerEntity, _layerStructFactory, currentLayerData.SessionSet, _utilHelpers, _entityFillerHelper, _entityFillerFactory);
                }

                // Builds the layer's areas from this slice's expanded islands.
                micrLayer.CreateAllAreas(islandExpantionPolys);

                macroMicroLayers.Add(micrLayer);
            }

            // Layers are sorted by global index so that mask handling and angle assignment walk
            // them bottom to top.
            macroMicroLayers = macroMicroLayers.OrderBy(x => x.LayerIndex).ToList();

            // The model's own layer set, with the base session set, always comes first; mask
            // splits are appended after it.
            var retVal = new List<(List<MicroLayerBase> microLayers, SessionSet set)>();
            retVal.Add((macroMicroLayers, sessionSet));

            if (model.EnableMaskData)
            {
                macroMicroLayers.SetMaskLayers(maskDatRef, generationData);
                // Each split set holds one layer per original layer, taken from the full masks of
                // a single priority.
                retVal.AddRange(SplitByMask(maskDatRef, macroMicroLayers, generationData)); //return masked layers
            }

            foreach (var buff in retVal)
            {
                // Angles are assigned per session set: layers and internal masks are grouped by
                // the session set they carry, so regions with their own profile get their own
                // starting angles and steps.
                var internalMasks = buff.microLayers.SelectMany(x => x.InternalMasks).GroupBy(x => x.SessionSet);
                var microLayers = buff.microLayers.GroupBy(x => x.SessionSet);
                RecalculateAngles(microLayers);
                RecalculateAngles(internalMasks);
            }

            var result = new List<ISlicedModel>();
            foreach (var buff in retVal)
            {
                // A set is empty only when the model produced no slices, and then it is skipped.
                if (buff.microLayers.Any())
                {
                    result.Add(new SlicedModel(buff.microLayers, buff.set, _entityFillerHelper));
                }
            }

            return result;
        }

        /// <summary>
        /// Walks each session-set group in order, gives every layer the current solid, secondary
        /// and cellular infill angles, and then rotates them for the next layer. The solid and
        /// cellular angles start at their profile values. Groups keep the order of their input, so
        /// the layers passed in must already be sorted by index for the rotation to follow height.
        /// </summary>
        private void RecalculateAngles<T0>(IEnumerable<IGrouping<SessionSet, T0>> grouping) where T0 : class, IInfillAngles
        {
            foreach (var el in grouping)
            {
                var infillAngle = el.Key.Profile.InfillPSolidFillAngle;
                // The OR of the two counts is positive when either top or bottom solid layers are
                // configured; in that case the secondary angle starts at the solid angle,
                // otherwise at the cellular angle.
                var infillSAngle = (el.Key.Profile.InfillSTopLayerCount | el.Key.Profile.InfillSBottomLayerCount) > 0 ? el.Key.Profile.InfillPSolidFillAngle : el.Key.Profile.InfillPCellularFillAngle;
                var infillGAngle = el.Key.Profile.InfillPCellularFillAngle;

                foreach (var microLayer in el)
                {
                    microLayer.SetInfillAngles(infillAngle, infillSAngle, infillGAngle);

                    // The solid angle advances only after a layer with the INFILL_P flag, so
                    // layers without it do not consume a rotation step. The step size follows the
                    // same top/bottom rule as the starting angle.
                    if (((ILayerEntity)microLayer).LayerEntity.HasFlag(LayerEntity.INFILL_P))
                    {
                        if ((el.Key.Profile.InfillSTopLayerCount | el.Key.Profile.InfillSBottomLayerCount) > 0)
                        {
                            infillSAngle = InfillHelperUtil.RecalculateAngle(infillSAngle+el.Key.Profile.InfillPSolidFillAngleStep);
                        }
                        else
                        {
                            infillSAngle = InfillHelperUtil.RecalculateAngle(infillSAngle + el.Key.Profile.InfillPCellularFillAngleStep);
                        }
                    }

                    if (((ILayerEntity)microLayer).LayerEntity.HasFlag(LayerEntity.INFILL_P))
                    {
                        // Example: with a solid angle of 0 and a step of 90, three INFILL_P layers
                        // get 0, then RecalculateAngle(90), then RecalculateAngle of that plus 90.
                        // A non-INFILL_P layer between them gets the same angle as the layer after
                        // it.
                        infillAngle = InfillHelperUtil.RecalculateAngle(infillAngle+el.Key.Profile.InfillPSolidFillAngleStep);
                        infillGAngle = InfillHelperUtil.RecalculateAngle(infillGAngle + el.Key.Profile.InfillPCellularFillAngleStep);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one extra layer set per distinct full-mask priority found on the layers. For each
        /// priority, every layer is recreated with the same kind, height, layer index and macro
        /// index. If the layer holds a full mask of that priority, the copy takes the mask's flags,
        /// its session set (when not null) and its area. Otherwise the copy keeps the base flags
        /// and session set with an empty area.
        /// </summary>
        private List<(List<MicroLayerBase> microLayers, SessionSet set)> SplitByMask(Dictionary<ITriangleMask, (List<LayerData> data, SessionSet set)>  masksLayerData, IReadOnlyCollection<MicroLayerBase> microLayers, GenerationService generationData)
        {
            var result = new List<(List<MicroLayerBase> microLayers, SessionSet set)>();
                
            // Each value collected here is a mask priority, and one layer set is built per
            // distinct priority.
            var absoluteZUMs = microLayers.SelectMany(x => x.GetFullMasks()).Select(x => x.Priority).Distinct().ToList();

            foreach (var absoluteZUM in absoluteZUMs)
            {
                var masks = new List<MicroLayerBase>();

                // First throws if no mask in the map has this priority; when several masks share
                // it, the first one's session set labels the whole set.
                var layerDataForZUM = masksLayerData.First(x => x.Key.Priority == absoluteZUM).Value;
                var sessions = layerDataForZUM.set;
                
                foreach (var microLayerBase in microLayers)
                {
                    // Matching is by exact runtime type, so a layer of any other type, subclasses
                    // included, reaches the throw below.
                    var type = microLayerBase.GetType();
                    var data = microLayerBase.GetFullMaskByPriority(absoluteZUM);

                    if (type == typeof(MicroLayerFirst))
                    {
                        masks.Add(_entityFillerFactory.CreateMicroLayerFirst(
                            microLayerBase.AbsoluteZUM,
                            microLayerBase.LayerIndex,
                            ((MicroLayerFirst)microLayerBase).MacroLayerIndex,
                            data == null ? microLayerBase.LayerEntity : data.LayerEntity,
                            _layerStructFactory,
                            (data == null ? null : data.SessionSet) ?? microLayerBase.SessionSet,
                            _utilHelpers, _entityFillerHelper, _entityFillerFactory));
                    }
                    else if (type == typeof(MicroLayerMacro))
                    {
                        masks.Add(_entityFillerFactory.CreateMicroLayerMacro(
                            microLayerBase.AbsoluteZUM,
                            microLayerBase.LayerIndex,
                            ((MicroLayerMacro)microLayerBase).MacroLayerIndex,
                            data == null ? microLayerBase.LayerEntity : data.LayerEntity,
                            _layerStructFactory,
                            (data == null ? null : data.SessionSet) ?? microLayerBase.SessionSet,
                            _utilHelpers, _entityFillerHelper, _entityFillerFactory));
                    }
                    else if (type == typeof(MicroLayerRegular))
                    {
                        masks.Add(_entityFillerFactory.CreateMicroLayerRegular(
                            microLayerBase.AbsoluteZUM,
                            microLayerBase.LayerIndex,
                            ((MicroLayerRegular)microLayerBase).MacroLayerIndex,
                            data == null ? microLayerBase.LayerEntity : data.LayerEntity,
                            _layerStructFactory,
                            (data == null ? null : data.SessionSet) ?? microLayerBase.SessionSet,
                            _utilHelpers, _entityFillerHelper, _entityFillerFactory));
                    }
                    else
                    {
                        throw new Exception();
                    }

                    // A layer with no mask at this priority gets an empty area, so every set keeps
                    // one layer per original index; a mask's area is passed through Clone before
                    // use.
                    masks.Last().CreateAllAreas((data == null ? null : data.AllArea.Clone()) ?? new List<List<List<IntPoint>>>());

                }

                // The set is paired with the priority's session set, while each of its layers may
                // carry its own mask or base session set.
                result.Add((masks, sessions));
            }
            // Full masks are cleared only after every priority is processed, because each pass
            // reads them from the same layers.
            microLayers.ForEach(x => x.ClearFullMasks());
            return result;
        }

        /// <summary>
        /// Estimates the number of progress ticks a generation reports, as a sum of fixed per-step
        /// costs. Each entity costs 4 + 3, plus 3 more with fiber and 1 with overhang insets.
        /// Further ticks: 1 for support, 1 per mask, 1 per layer-data entry of each model, and a
        /// final 3. Example: one model, no masks, 20 layer entries, fiber on, support and overhang
        /// insets off: 20 + 10 + 3 = 33.
        /// </summary>
        private int CalculateMaxTicks(SessionSet sessionSet, List<ITriangleModel> models)
        {
            var count = 0;
            var entities = new List<(bool, ITriangleEntity)>();

            models.ForEach(x => entities.Add((false, x)));

            // Only masks of type FULL_MASK count as extra entities. Every mask, whatever its type,
            // still adds one tick further down.
            if (models.Any(x => x.Masks != null && x.Masks.Count > 0))
            {
                models.Where(x => x.Masks != null)
                      .SelectMany(x => x.Masks)
                      .Where(x => x.MaskRule.MaskType.Total == MaskType.FULL_MASK)
                      .ForEach(x => entities.Add((true, x)));
            }

            if (sessionSet.Profile.GenerateSupport)
            {
                count++;
            }

            count += models.Where(x => x.Masks != null).SelectMany(x => x.Masks).Count();

            // Uses the same call and arguments as slicing does, so this count tracks the layers
            // that will actually be processed.
            models.ForEach(x => count += SlicerHelper.GetLayerDataForModel(x, sessionSet, (int)x.BoxMax.Z).Count);

            foreach (var entity in entities)
            {
                count += 4;

                if (sessionSet.Profile.AllowGenerateFiber)
                {
                    count += 3;
                }

                if (sessionSet.Profile.GenerateOverhangInsets)
                {
                    count++;
                }

                count += 3;
            }

            count += 3;

            return count;
        }

        #region BuildGenerationResult

        /// <summary>
        /// Chooses the consumption note substituted into the {WARNINGS} placeholder. A plastic slot
        /// counts as plastic only when it used some plastic. A composite slot counts as fiber when
        /// it used plastic or fiber. Other slot types are ignored, and when neither kind is present
        /// the result is an empty string.
        /// </summary>
        private string BuildWarnings(List<SlotData> slotsData)
        {
            var hasPlasticData = false;
            var hasFiberData = false;

            foreach (var slotData in slotsData)
            {
                if (slotData.SlicingType == SlotSlicingType.PLASTIC)
                {
                    if (slotData.Consumption.TotalAmountPlastic > 0)
                    {
                        hasPlasticData = true;
                    }

                    continue;
                }

                if (slotData.SlicingType != SlotSlicingType.COMPOSITE)
                {
                    continue;
                }

                if (slotData.Consumption.TotalAmountPlastic > 0 || slotData.Consumption.TotalAmountFiber > 0)
                {
                    hasFiberData = true;
                }
            }

            if (hasPlasticData && !hasFiberData)
            {
                return "Only accounting for plastic";
            }

            if (!hasPlasticData && hasFiberData)
            {
                return "Only accounting for continuous fiber infill";
            }

            if (hasPlasticData && hasFiberData)
            {
                return "Accounting for continuous fiber infill and plastic";
            }

            return "";
        }

        /// <summary>
        /// Builds the job summary that is serialized into {PRINT_JOB_INFO}. SK3 gets a detailed
        /// object with model size, per-entity layer heights, and each extruder's consumption and
        /// nozzle size. Every other type gets a legacy object with only the print time and each
        /// material's length and mass.
        /// </summary>
        private IPrintJobInfo CreatePrintJobInfo(List<SlotPrintData> slotsData, double time, SessionSet set, int totalMcrolayers)
        {
            if (set.PPType == PostprocessorType.SK3)
            {
                var printJob = new PrintJobInfo();

                printJob.ModelInfo = new ModelInfo();
                printJob.ModelInfo.TotalLayers = totalMcrolayers;
                // The total height is the Z of the combined bounding-box maximum over all kept
                // models.
                printJob.ModelInfo.TotalHeight = CalculatePointLists().Second.Z;

                var pair = CalculatePointLists();
                printJob.ModelInfo.BoundingboxMin = pair.First;
                printJob.ModelInfo.BoundingboxMax = pair.Second;

                printJob.ModelInfo.MacroLayerHeight = set.Profile.MacroLayerHeight;
                // Each entity height is the macro layer height divided by that entity's ratio,
                // rounded to 2 decimals; for example, 0.4 with a ratio of 3 gives 0.13.
                printJob.ModelInfo.ShellHeight = Math.Round(set.Profile.MacroLayerHeight / set.Profile.Inset0RatioToMacro,2);
                printJob.ModelInfo.PlasticPerimeterHeight = Math.Round(set.Profile.MacroLayerHeight / set.Profile.InsetXPRatioToMacro, 2);
                printJob.ModelInfo.InfillHeight = Math.Round(set.Profile.MacroLayerHeight / set.Profile.InfillRatioToMacro, 2);
                printJob.ModelInfo.ThickSupportLayerHeight = Math.Round(set.Profile.MacroLayerHeight / set.Profile.SupportThickRatioToMacro, 2);

                // The int cast truncates the time to whole units.
                printJob.PrintTime = (int)time;

                foreach (var slot in slotsData)
                {
                    var extruder = new ExtruderInfo();
                    // Nozzle diameters are taken from the session entry whose SlotIndex matches the
                    // slot the material belongs to.
                    var slotPlasticSem = set.CurrentSessionPSEMs.FirstOrDefault(x => x.SlotIndex == slot.Extruder.Index);
                    var slotCompositeSem = set.CurrentSessionCSEMs.FirstOrDefault(x => x.SlotIndex == slot.Extruder.Index);
                    foreach (var material in slot.Materials)
                    {
                        if (material.MaterialType == MaterialType.PLASTIC)
                        {
                            var plastic = new PlasticConsumptionInfo();
                            plastic.MaterialName = material.Name;
                            plastic.Length = Math.Round(material.Length, 3);
                            plastic.Weight = Math.Round(material.Mass, 1);
                            plastic.Volume = Math.Round(material.Volume, 3);
                            plastic.Cost = Math.Round(material.Cost, 2);
                            extruder.Plastic = plastic;
                            // In a composite slot there is no plastic session entry, so the
                            // plastic's nozzle comes from the composite extruder.
                            extruder.NozzleDiameter = slotPlasticSem != null ? slotPlasticSem.ExtruderP.NozzleDiameter.Total : slotCompositeSem.ExtruderC.NozzleCDiameter.Total;
                        }

                        if (material.MaterialType == MaterialType.FIBER)
                        {
                            var fiber = new FiberConsumptionInfo();
                            fiber.MaterialName = material.Name;
                            fiber.Length = Math.Round(material.Length, 3);
                            fiber.Weight = Math.Round(material.Mass, 1);
                            fiber.Cost = Math.Round(material.Cost, 2);
                            extruder.Fiber = fiber;
                            // GenerateSlotsPrintData lists a composite slot's plastic before its
                            // fiber, so this composite nozzle value is the one that remains.
                            extruder.NozzleDiameter = slotCompositeSem.ExtruderC.NozzleCDiameter.Total;
                        }
                    }
                    // Slot indices key the extruder entries; passing the same index twice depends
                    // on AddExtruderInfo.
                    printJob.AddExtruderInfo(slot.Extruder.Index, extruder);
                }

                return printJob;
            }
            else
            {
                var result = new PrintJobInfoForLegacy();

                result.PrintTime = (int)time;
                foreach (var slot in slotsData)
                {
                    var extruder = new ExtruderInfoForLegacy();

                    foreach (var material in slot.Materials)
                    {
                        // The legacy format reports consumption as mass for plastic and as length
                        // for fiber.
                        var consumption = new MaterialConsumptionInfoForLegacy();
                        consumption.MaterialName = material.Name;
                        consumption.ConsumptionM = Math.Round(material.Length, 3);
                        consumption.ConsumptionG = Math.Round(material.Mass, 1);

                        if (material.MaterialType == MaterialType.PLASTIC)
                        {
                            consumption.Consumption = consumption.ConsumptionG;
                            extruder.Plastic = consumption;
                        }

                        if (material.MaterialType == MaterialType.FIBER)
                        {
                            consumption.Consumption = consumption.ConsumptionM;
                            extruder.Fiber = consumption;
                        }
                    }

                    result.AddExtruderInfo(slot.Extruder.Index, extruder);
                }

                return result;
            }
        }

        /// <summary>
        /// Computes the combined bounding box of _models from each box's millimetre-named
        /// coordinates. The minimum starts at the origin and counts as unset while all three
        /// coordinates are zero, so the first model's minimum is copied whole; after that, each
        /// axis keeps the smaller value. The maximum also starts at the origin, so a maximum
        /// coordinate below zero stays at zero, and with no models both points are the origin.
        /// </summary>
        private Pair<Point3D, Point3D> CalculatePointLists()
        {
            var mim = new Point3D(0, 0, 0);
            var maxi = new Point3D(0, 0, 0);

            foreach (var el in _models)
            {
                var xmin = el.BoxMin.xMM;
                var ymin = el.BoxMin.yMM;
                var zmin = el.BoxMin.zMM;

                var xmax = el.BoxMax.xMM;
                var ymax = el.BoxMax.yMM;
                var zmax = el.BoxMax.zMM;

                if (mim.X == 0 && mim.Y == 0 && mim.Z == 0)
                {
                    mim.X = xmin;
                    mim.Y = ymin;
                    mim.Z = zmin;
                }
                else
                {
                    if (xmin < mim.X)
                    {
                        mim.X = xmin;
                    }

                    if (ymin < mim.Y)
                    {
                        mim.Y = ymin;
                    }

                    if (zmin < mim.Z)
                    {
                        mim.Z = zmin;
                    }
                }

                if (xmax > maxi.X)
                {
                    maxi.X = xmax;
                }

                if (ymax > maxi.Y)
                {
                    maxi.Y = ymax;
                }

                if (zmax > maxi.Z)
                {
                    maxi.Z = zmax;
                }
            }

            var retVal = new Pair<Point3D, Point3D>(mim, maxi);
            return retVal;
        }

        /// <summary>
        /// Maps each entity type to print data from the slot that prints it, matching roles to
        /// slots by index; a role with no slot is skipped by the null-conditional check. Some roles
        /// supply several types: inset 0 also covers micro infill, wipe tower and overhang micro
        /// infill; solid infill also covers overhang solid; support covers thick and thin; fiber
        /// inset also covers fiber preparation. Each entry carries the whole slot's consumption
        /// next to the entity's own time, and sizes must contain every type that is added.
        /// </summary>
        private Dictionary<EntityType, EntityPrintData> GenerateEntitiesPrintDatas(SessionSet set, List<SlotData> slotsData, TimeConsumption timeConsumption)
        {
            var result = new Dictionary<EntityType, EntityPrintData>();
            var sizes = set.EntitySizes;

            foreach (var slotData in slotsData)
            {
                if (set.Inset0Slot?.SlotIndex == slotData.Index)
                {
                    result.Add(EntityType.INSET0, new EntityPrintData(EntityType.INSET0, set.Inset0Slot.Plastic, slotData.Consumption, slotData.Index, set.Inset0Slot.Extruder.Name.Total, sizes[EntityType.INSET0], timeConsumption.Inset0Consumption));
                    result.Add(EntityType.MICRO_INFILL_P, new EntityPrintData(EntityType.MICRO_INFILL_P, set.Inset0Slot.Plastic, slotData.Consumption, slotData.Index, set.Inset0Slot.Extruder.Name.Total, sizes[EntityType.MICRO_INFILL_P], timeConsumption.MicroInfillConsumption));
                    result.Add(EntityType.WIPE_TOWER, new EntityPrintData(EntityType.WIPE_TOWER, set.Inset0Slot.Plastic, slotData.Consumption, slotData.Index, set.Inset0Slot.Extruder.Name.Total, sizes[EntityType.WIPE_TOWER], timeConsumption.WipeTowerConsumption));
                    result.Add(EntityType.OVERHANG_MICRO_INFILL, new EntityPrintData(EntityType.OVERHANG_MICRO_INFILL, set.Inset0Slot.Plastic, slotData.Consumption, slotData.Index, set.Inset0Slot.Extruder.Name.Total, sizes[EntityType.OVERHANG_MICRO_INFILL], timeConsumption.OverhangMicroInfillConsumption));
                }

                if ( set.InsetPlasticSlot?.SlotIndex == slotData.Index)
                {
                    result.Add(EntityType.INSET_XP, new EntityPrintData(EntityType.INSET_XP, set.InsetPlasticSlot.Plastic, slotData.Consumption, slotData.Index, set.InsetPlasticSlot.Extruder.Name.Total, sizes[EntityType.INSET_XP], timeConsumption.InsetXPConsumption));
                }

                if (set.InfillSolidSlot?.SlotIndex == slotData.Index)
                {
                    result.Add(EntityType.INFILL_SOLID_P, new EntityPrintData(EntityType.INFILL_SOLID_P, set.InfillSolidSlot.Plastic, slotData.Consumption, slotData.Index, set.InfillSolidSlot.Extruder.Name.Total, sizes[EntityType.INFILL_SOLID_P], timeConsumption.InfillSolidPlasticConsumption));
                    result.Add(EntityType.OVERHANG_SOLID_INFILL, new EntityPrintData(EntityType.OVERHANG_SOLID_INFILL, set.InfillSolidSlot.Plastic, slotData.Consumption, slotData.Index, set.InfillSolidSlot.Extruder.Name.Total, sizes[EntityType.OVERHANG_SOLID_INFILL], timeConsumption.OverhangSolidInfillConsumption));
                }

                if (set.InfillPlasticCellularSlot?.SlotIndex == slotData.Index)
                {
                    result.Add(EntityType.INFILL_CELLULAR_P, new EntityPrintData(EntityType.INFILL_CELLULAR_P, set.InfillPlasticCellularSlot.Plastic, slotData.Consumption, slotData.Index, set.InfillPlasticCellularSlot.Extruder.Name.Total, sizes[EntityType.INFILL_CELLULAR_P], timeConsumption.InfillCellularPlasticConsumption));
                }

                if (set.SupportSlot?.SlotIndex == slotData.Index)
                {
                    result.Add(EntityType.SUPPORT_THICK, new EntityPrintData(EntityType.SUPPORT_THICK, set.SupportSlot.Plastic, slotData.Consumption, slotData.Index, set.SupportSlot.Extruder.Name.Total, sizes[EntityType.SUPPORT_THICK], timeConsumption.SupportThickConsumption));
                    result.Add(EntityType.SUPPORT_THIN, new EntityPrintData(EntityType.SUPPORT_THIN, set.SupportSlot.Plastic, slotData.Consumption, slotData.Index, set.SupportSlot.Extruder.Name.Total, sizes[EntityType.SUPPORT_THIN], timeConsumption.SupportThinConsumption));
                }

                if (set.InterfaceSupportSlot?.SlotIndex == slotData.Index)
                {
                    result.Add(EntityType.SUPPORT_INTERFACE, new EntityPrintData(EntityType.SUPPORT_INTERFACE, set.InterfaceSupportSlot.Plastic, slotData.Consumption, slotData.Index, set.InterfaceSupportSlot.Extruder.Name.Total, sizes[EntityType.SUPPORT_INTERFACE], timeConsumption.SupportInterfaceConsumption));
                }

                if (set.BrimSlot?.SlotIndex == slotData.Index)
                {
                    result.Add(EntityType.BRIM, new EntityPrintData(EntityType.BRIM, set.BrimSlot.Plastic, slotData.Consumption, slotData.Index, set.BrimSlot.Extruder.Name.Total, sizes[EntityType.BRIM], timeConsumption.BrimConsumption));
                }

                if (set.SkirtSlot?.SlotIndex == slotData.Index)
                {
                    result.Add(EntityType.SKIRT, new EntityPrintData(EntityType.SKIRT, set.SkirtSlot.Plastic, slotData.Consumption, slotData.Index, set.SkirtSlot.Extruder.Name.Total,sizes[EntityType.SKIRT], timeConsumption.SkirtConsumption));
                }

                if (set.InsetFiberSlot?.SlotIndex == slotData.Index)
                {
                    result.Add(EntityType.INSET_XF, new EntityPrintData(EntityType.INSET_XF, set.InsetFiberSlot.Composite, slotData.Consumption, slotData.Index, set.InsetFiberSlot.Extruder.Name.Total, sizes[EntityType.INSET_XF], timeConsumption.InsetXFConsumption));
                    result.Add(EntityType.FIBER_PREPARATION, new EntityPrintData(EntityType.FIBER_PREPARATION, set.InsetFiberSlot.Composite, slotData.Consumption, slotData.Index, set.InsetFiberSlot.Extruder.Name.Total, sizes[EntityType.FIBER_PREPARATION], timeConsumption.FiberPreparationConsumption));
                }

                if (set.InfillFiberSlot?.SlotIndex == slotData.Index)
                {
                    result.Add(EntityType.INFILL_FIBER, new EntityPrintData(EntityType.INFILL_FIBER, set.InfillFiberSlot.Composite, slotData.Consumption, slotData.Index, set.InfillFiberSlot.Extruder.Name.Total, sizes[EntityType.INFILL_FIBER], timeConsumption.InfillCompositeConsumption));
                }
            }

            return result;
        }

        /// <summary>
        /// Turns each plastic or composite slot into extruder and material data, using the session
        /// entry with the same slot index; First throws if none exists. Plastic slots get one
        /// material. Composite slots get a plastic material and then a fiber material; the fiber
        /// passes linear density and spool length where the plastic passes density and spool
        /// weight. Other slot types produce nothing.
        /// </summary>
        private List<SlotPrintData> GenerateSlotsPrintData(List<SlotData> slotsData, List<ISEMPPPlastic> sessionSetPlasticsEMPs, List<ISEMPPComposite> sessionSetCompositeEMPs)
        {
            var buffer = new List<SlotPrintData>();

            foreach (var slot in slotsData)
            {
                if (slot.SlicingType == SlotSlicingType.PLASTIC)
                {
                    var el = sessionSetPlasticsEMPs.First(x => x.SlotIndex == slot.Index);
                    var extruder = new ExtruderPrintData(el.SlotIndex, el.ExtruderP.Name.Total);
                    var material = new MaterialPrintData(el.Plastic.Name.Total, MaterialType.PLASTIC, slot.Consumption.TotalAmountPlastic, el.Plastic.FilamentDiameter.Total, el.Plastic.Density.Total, el.Plastic.SpoolWeight.Total, el.Plastic.CostPerSpool.Total);

                    buffer.Add(new SlotPrintData(slot.SlicingType, extruder, new List<MaterialPrintData> { material }));
                }

                if (slot.SlicingType == SlotSlicingType.COMPOSITE)
                {
                    var el = sessionSetCompositeEMPs.First(x => x.SlotIndex == slot.Index);
                    var plaMaterial = new MaterialPrintData(el.Composite.PlasticName.Total, MaterialType.PLASTIC, slot.Consumption.TotalAmountPlastic, el.Composite.PlasticDiameter.Total,
                        el.Composite.PlasticDensity.Total, el.Composite.PlasticSpoolWeight.Total, el.Composite.PlasticCostPerSpool.Total);
                    var fibMaterial = new MaterialPrintData(el.Composite.FiberName.Total, MaterialType.FIBER, slot.Consumption.TotalAmountFiber, el.Composite.FiberDiameter.Total, el.Composite.LinearDensity.Total,
                        el.Composite.FiberSpoolLength.Total, el.Composite.CostPerSpool.Total);
                    var extruder = new ExtruderPrintData(el.SlotIndex, el.ExtruderC.Name.Total);

                    buffer.Add(new SlotPrintData(slot.SlicingType, extruder, new List<MaterialPrintData> { plaMaterial, fibMaterial }));
                }
            }

            return buffer;
        }

        /// <summary>
        /// Estimates part mass from the consumption values returned by the WithoutHelpers methods.
        /// Plastic mass is density × filament cross-section (π·(d/2)²) × length / 1000. For
        /// example, d = 1.75 gives an area of about 2.405, so a density of 1.24 and a length of
        /// 1000 give about 2.98. Fiber adds length / 1,000,000 × linear density.
        /// </summary>
        private double CalculatePartMass(List<SlotData> slotsData, List<ISEMPPPlastic> plastics, List<ISEMPPComposite> composites)
        {
            ISEMPPComposite composite;
            double crossSection;
            double mass = 0;

            foreach (var slot in slotsData)
            {
                if (slot.SlicingType == SlotSlicingType.PLASTIC)
                {
                    var el = plastics.First(x => x.SlotIndex == slot.Index);
                    var crossSectionArea = Math.Pow(el.Plastic.FilamentDiameter.Total / 2, 2) * Math.PI;
                    mass += el.Plastic.Density.Total * crossSectionArea * slot.Consumption.GetComsumptionPlasticWithoutHelpers() / 1000;
                }

                if (slot.SlicingType == SlotSlicingType.COMPOSITE)
                {
                    composite = composites.First(x => x.SlotIndex == slot.Index);
                    crossSection = Math.Pow(composite.Composite.PlasticDiameter.Total / 2, 2) * Math.PI;
                    mass += composite.Composite.PlasticDensity.Total * crossSection * slot.Consumption.GetComsumptionPlasticWithoutHelpers() / 1000;
                    mass += slot.Consumption.GetComsumptionFiberWithoutHelpers() / 1000000 * composite.Composite.LinearDensity.Total;
                }
            }

            return mass;
        }

        /// <summary>
        /// Runs the final stage. It times the blocks, picks the post processor for the session's
        /// type (other types throw), prepends a header, appends the warnings block, and turns the
        /// blocks into G-code. The code, blocks and slot data then go to the builder. Mass, time
        /// and a UTC timestamp are set on the returned result afterwards, overriding any values the
        /// builder put there.
        /// </summary>
        private IGenerationResult BuildGenerationResult(IGenerationResultBuilder builder, SessionSet sessionSet, List<PrintLayerMacro> printLayers, IPPBlocksCollectionBuilder blocksBuilder, GenerationService generationService)
        {
            var blocks = blocksBuilder.GetBlocks();

            // Timing is calculated from the blocks as the block builder produced them, before the
            // header and warning text blocks are added.
            var timeConsumption = PPBlocksBuilderHelper.CompatCreateTimePlanner(sessionSet.Printer).Calculate(blocks);

            var allPrintLayersCount = printLayers.Sum(x => x.PrintLayers.Count);
            PostProcessor postprocessor;

            if (sessionSet.PPType == PostprocessorType.MARLIN)
            {
                postprocessor = new PostProcessorMarlin();
            }
            else if (sessionSet.PPType == PostprocessorType.PROM)
            {
                postprocessor = new PostProcessorProm();
            }
            else if (sessionSet.PPType == PostprocessorType.NOVA)
            {
                postprocessor = new PostProcessorNova();
            }
            else if (sessionSet.PPType == PostprocessorType.SK3)
            {
                postprocessor = new PostProcessorSk3();
            }
            else
            {
                throw new Exception("No suitable post processor found while post process");
            }

            // The printer state supplies the slot list for the header and is passed to the post
            // processor.
            var printerState = PPBlocksBuilderHelper.CompatCreatePrinterState(sessionSet);

            var isSK3 = sessionSet.PPType == PostprocessorType.SK3;

            // The header goes to index 0 and the warnings to the end; both happen before GetCode
            // so that they become part of the G-code text.
            InsertPrintedLayersInfo(ref blocks, sessionSet, printerState.Slots, allPrintLayersCount);

            InsertWarningsInTopOfBlocks(ref blocks, isSK3);

            // Item1 is the G-code text, Item2 the blocks and Item3 the per-slot data, which feeds
            // the print data, the warnings and the mass.
            var gCodeData = postprocessor.GetCode(blocks, printerState, timeConsumption.TotalAmountTime);
            // Post-processing counts as one tick.
            generationService.IncrementTick();

            var result = builder.BuildGenerationResult(sessionSet, gCodeData.Item1, printLayers, gCodeData.Item2, gCodeData.Item3, timeConsumption, allPrintLayersCount);

            result.PartMass = CalculatePartMass(gCodeData.Item3, sessionSet.CurrentSessionPSEMs, sessionSet.CurrentSessionCSEMs);
            result.Time = timeConsumption.TotalAmountTime;
            result.DateTime = DateTime.UtcNow;

            return result;
        }

        #endregion

        #region IGenerationResultBuilder.BuildGenerationResult

        /// <summary>
        /// Default, overridable result builder that fills the {WARNINGS}, {SESSION_SET} and
        /// {PRINT_JOB_INFO} placeholders in the G-code. PROM and NOVA get empty text for the last
        /// two. Other types get the session set serialized as JSON through the custom contract
        /// resolver, plus the print-job info as JSON. StringBuilder.Replace leaves the text
        /// unchanged when a placeholder is absent.
        /// </summary>
        public virtual IGenerationResult BuildGenerationResult(SessionSet sessionSet, string gCode, List<PrintLayerMacro> printLayers, List<PPBlock> blocks, List<SlotData> slotsData, TimeConsumption timeConsumption, int totalLayers)
        {
            var gCodeBuilder = new StringBuilder();

            gCodeBuilder.Append(gCode);

            var slotPrintDatas = GenerateSlotsPrintData(slotsData, sessionSet.CurrentSessionPSEMs, sessionSet.CurrentSessionCSEMs);

            var warnings = BuildWarnings(slotsData);
            gCodeBuilder.Replace("{WARNINGS}", warnings);

            var settings = new JsonSerializerSettings
            {
                ContractResolver = new CustomContractResolver()
            };
            // Marking the error handled lets serialization go past a member that fails, which is
            // logged to the console, so that one property cannot abort the G-code.
            settings.Error = (sender, args) =>
            {
                Console.WriteLine("JSON serialization error: " + args.ErrorContext.Error.Message);
                args.ErrorContext.Handled = true;
            };

            if (sessionSet.PPType == PostprocessorType.PROM || sessionSet.PPType == PostprocessorType.NOVA)
            {
                gCodeBuilder.Replace("{SESSION_SET}", "");
                gCodeBuilder.Replace("{PRINT_JOB_INFO}", "");
            }
            else
            {
                var printJobInfo = CreatePrintJobInfo(slotPrintDatas, timeConsumption.TotalAmountTime, sessionSet, totalLayers);
                gCodeBuilder.Replace("{SESSION_SET}", JsonConvert.SerializeObject(sessionSet, settings));
                gCodeBuilder.Replace("{PRINT_JOB_INFO}", JsonConvert.SerializeObject(printJobInfo));
            }

            // Entity print data is built here, from the same slot data and timing used for the
            // G-code.
            return new GenerationResult
            {
                SessionSet = sessionSet,
                PrintLayers = printLayers,
                GeneratedBlocks = blocks,
                GCode = gCodeBuilder.ToString(),
                EntityPrintDatas = GenerateEntitiesPrintDatas(sessionSet, slotsData, timeConsumption),
                SlotPrintDatas = slotPrintDatas
            };
        }

        #region InsertBlocks

        /// <summary>
        /// Inserts a comment header with the local generation date and time, the export type and
        /// the layer count at the very start of the block list, ahead of all printed output.
        /// </summary>
        private void InsertPrintedLayersInfo(ref List<PPBlock> blocks, SessionSet sessionSet, List<SlotData> slotData, int totalLayers)
        {
            var buffer = new StringBuilder();

            buffer.AppendLine("; Date generated: " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
            buffer.AppendLine(string.Format("; Export type: {0}", sessionSet.Printer.PostprocessorType.Total));
            buffer.AppendLine(string.Format("; Layer count: {0}", totalLayers));
            buffer.AppendLine("; ");

            var result = new CustomText(buffer.ToString());

            blocks.Insert(0, result);
        }

        /// <summary>
        /// Appends the approximate-volume warning text as the last block of the list; SK3 output
        /// gets an extra disclaimer line before it.
        /// </summary>
        private void InsertWarningsInTopOfBlocks(ref List<PPBlock> blocks, bool isSK3)
        {
            var warningMessageBuilder = new StringBuilder();

            if (isSK3)
            {
                warningMessageBuilder.AppendLine("; Disclaimer! For SK3: Filament LTD and anyone involved with Filament LTD company are in no way responsible with any saved sliced files for this printer, or printing SK-3 with this file");
                warningMessageBuilder.AppendLine("; WARNING! All the volume data is only approximate and is primarily based upon the index values and assuming all values are fully consolidated.");
                warningMessageBuilder.AppendLine("; Actual material amounts will widely vary completely dependant upon many thousands of variables.");
            }
            else
            {
                warningMessageBuilder.AppendLine("; WARNING! All the volume data is only approximate and is primarily based upon the index values and assuming all values are fully consolidated.");
                warningMessageBuilder.AppendLine("; Actual material amounts will widely vary completely dependant upon many thousands of variables.");
            }

            var result = new CustomText(warningMessageBuilder.ToString());

            blocks.Add(result);
        }

        #endregion

        #endregion
    }
}

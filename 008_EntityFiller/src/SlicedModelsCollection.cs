/*
 * Turns the sliced models into a PrintLayersCollection. It builds one print layer per distinct
 * model height, fills those layers with each model's layers and support islands, adds a brim and
 * skirt on the first layer, and then groups the layers into macro layers. Model layers come from
 * two passes: every model first runs GenerateInset0Async, the results of all models are merged by
 * key, and each model then builds its layers against that merged data. Support runs only when the
 * profile enables it: the helper computes areas, each macro group becomes thick, thin and
 * interface islands in parallel, and these are written onto print layers of matching height. The
 * contour methods separately offset each model's microlayer areas outward and inward per layer
 * index.
 */
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.Services;
using Aura.Models.Entities;
using EntityFiller.MicroLayer;
using LayersStruct;
using LayersStruct.PrintLayer;
using LayersStruct.PrintLayer.ModelPrintLayer;
using LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
using MSClipperLib;
using Aura.Models.Enums;
using SettingsDB.Enums;
using SettingsDB.Models;
using Slicer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EntityFiller
{
    public partial class SlicedModelsCollection
    {
        /// <summary>
        /// The Profile on these settings supplies every switch and dimension read below: wipe
        /// tower, support, brim, skirt, layer heights and extrusion widths.
        /// </summary>
        private readonly SettingsDB.Models.SessionSet _sessionSet;
        private readonly LayersStruct.ILayerStructFactory _layerStructFactory;
        private readonly IEntityFillerHelperWrapper _entityFillerHelper;
        private readonly LayersStruct.PPBlocksCollection.IPPBlocksBuilderHelperWrapper _blocksBuilderHelper;
        private readonly ISupportHelperWrapper _supportHelper;

        #region Constructors

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SlicedModelsCollection(
            SettingsDB.Models.SessionSet sessionSet,
            LayersStruct.ILayerStructFactory layerStructFactory,
            LayersStruct.PPBlocksCollection.IPPBlocksBuilderHelperWrapper blocksBuilderHelper,
            IEntityFillerHelperWrapper entityFillerHelper,
            ISupportHelperWrapper supportHelper)
        {
            _sessionSet = sessionSet;
            _layerStructFactory = layerStructFactory;
            // Models starts empty, so GeneratePrintLayersAsync returns null until callers add
            // models or replace the list.
            Models = new List<ISlicedModel>();
            _blocksBuilderHelper = blocksBuilderHelper;
            _entityFillerHelper = entityFillerHelper;
            _supportHelper = supportHelper;
        }

        #endregion

        #region Props
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public List<ISlicedModel> Models { get; set; }

        #endregion

        /// <summary>
        /// Generate print layers
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public async Task<PrintLayersCollection> GeneratePrintLayersAsync(byte[] stlBytes, Point3D centerPoint, GenerationService generationData, CancellationToken token = default(CancellationToken))
        {
            PrintLayersCollection result;
            // With no models there is nothing to slice, and the method returns null rather than an
            // empty collection.
            if (Models.TrueAny())
            {
                var wipeTower = default(IWipeTower);
                // A single wipe tower, or null when disabled, is shared by every print layer
                // created below.
                if (_sessionSet.Profile.GenerateWipeTower) wipeTower = _layerStructFactory.CreateWipeTower(_sessionSet);
                // Each key is a distinct height across all models. Item1 and the MACRO bit of the
                // Item2 flags are handed to CreatePrintLayer.
                var zUms = _entityFillerHelper.GetUniqueZUms(Models);
                #region GeneratePrintLayers

                List<IPrintLayer> printLayers = new List<IPrintLayer>();
                // The index rises by one per height, in the order GetUniqueZUms yields them, so
                // printLayers follows that order too.
                int macroLayerIndex = 0;
                foreach (var zUmValue in zUms)
                {
                    var macro = _layerStructFactory.CreatePrintLayer(zUmValue.Key, macroLayerIndex, zUmValue.Value.Item1, zUmValue.Value.Item2.HasFlag(LayerEntity.MACRO), _sessionSet, _blocksBuilderHelper, _layerStructFactory, wipeTower);
                    printLayers.Add(macro);
                    macroLayerIndex++;
                }

                #endregion
                #region GenerateModelBlocks

                // Gives one dictionary per model, in Models order, as produced by
                // SplitPrintLayersToFirstAndOther.
                var modelPrintLayers = await GenerateModelPrintLayersAsync(Models, generationData, token);

                #endregion

                #region ApplySupports to macrolayers

                List<SupportLayerData> mlSupports = null;
                if (_sessionSet.Profile.GenerateSupport)
                {
                    // GenerateSupportAsync fills island lists on these same SupportLayerData
                    // objects, so flattening the groups afterwards picks up its results.
                    var macroGroups = _entityFillerHelper.GetMacroGroupsForModels(Models, zUms.Keys.Select(t => t).ToList());
                    await GenerateSupportAsync(macroGroups, stlBytes, centerPoint, generationData, token);
                    mlSupports = macroGroups.SelectMany(t => t).ToList();
                }
                //add block in parallel
                Parallel.ForEach(modelPrintLayers, modelLayers => AddModelPrintLayers(printLayers, modelLayers));

                if (mlSupports != null)
                {
                    foreach (var supportData in mlSupports)
                    {
                        // Each support entry belongs to the one print layer at its height; the
                        // layers of one macro layer share its index, so the height is the key.
                        var layerToEdit =
                            printLayers.Single(p => p.AbsoluteZUM == supportData.AbsoluteZUM);
                        // Single above throws if no print layer, or more than one, has this
                        // height. The islands applied come from the first support entry at that
                        // height.
                        var supportIslandsData =
                            mlSupports.FirstOrDefault(t => t.AbsoluteZUM == layerToEdit.AbsoluteZUM)
                            ?? throw new InvalidOperationException();

                        // Only non-empty island lists are applied, so a kind with no islands
                        // leaves the layer's existing support of that kind untouched.
                        if (supportIslandsData.SupportIslandThick.TrueAny()) layerToEdit.SetSupportThick(supportIslandsData.SupportIslandThick);
                        if (supportIslandsData.SupportIslandThin.TrueAny()) layerToEdit.SetSupportThin(supportIslandsData.SupportIslandThin);
                        if (supportIslandsData.SupportIslandInterface.TrueAny()) layerToEdit.SetSupportInterfaces(supportIslandsData.SupportIslandInterface);
                    }
                }

                #endregion
                // Both helpers read printLayers[0], which throws ArgumentOutOfRangeException if no
                // heights produced a layer. Brim and skirt are placed only on this first layer.
                var outerOnFL = _entityFillerHelper.GetOuterOnFL(printLayers[0], _sessionSet);
                var fullFirstIsland = _entityFillerHelper.GetFullIslandOnFL(printLayers[0], _sessionSet);
                #region GenerateBrim
                if (_sessionSet.Profile.GenerateBrim)
                {
                    // With GenerateBrimInHoles the brim follows the full first-layer islands,
                    // holes included; otherwise it follows only the outer contours. No brim is
                    // built when the chosen set is empty.
                    if ((_sessionSet.Profile.GenerateBrimInHoles ? fullFirstIsland : outerOnFL).TrueAny())
                    {
                        // The factory is passed as a delegate, so the helper creates the brim
                        // object itself, at the first layer's height.
                        var modelBrim = _entityFillerHelper.GenerateBrim(_sessionSet, () => _layerStructFactory.CreateModelBrim(_sessionSet, printLayers[0].AbsoluteZUM), _sessionSet.Profile.GenerateBrimInHoles ? fullFirstIsland : outerOnFL);
                        printLayers[0].ModelBrim = modelBrim;
                    }
                }
                #endregion
                #region GenerateSkirt
                if (_sessionSet.Profile.GenerateSkirt)
                {
                    if (outerOnFL.TrueAny())
                    {
                        var modelSkirt = _entityFillerHelper.GenerateSkirt(_sessionSet, () => _layerStructFactory.CreateModelSkirt(_sessionSet, printLayers[0].AbsoluteZUM), outerOnFL);
                        if (modelSkirt != null)
                        {
                            var loops = modelSkirt.SkirtLoops;
                            // The loop order is reversed before storing. A null skirt is still
                            // assigned to the layer.
                            if (loops != null) loops.Reverse();
                        }
                        printLayers[0].ModelSkirt = modelSkirt;
                    }
                }
                #endregion
                // Trailing empty layers are dropped before grouping, so no empty macro layers are
                // built above the last printed one. If every layer is empty, the list ends up
                // empty.
                RemoveEmptyFinalLayers(printLayers);
                var createPrintLayerMacro = CreatePrintLayerMacros(printLayers);

                // create layer collection
                result = new PrintLayersCollection(_sessionSet, createPrintLayerMacro);
            }
            else
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Wraps each group of print layers that share a MacroLayerIndex into a PrintLayerMacro,
        /// along with its thickness and top height.
        /// </summary>
        private List<PrintLayerMacro> CreatePrintLayerMacros(List<IPrintLayer> printLayers)
        {
            // GroupBy keeps groups in the order their keys first appear, and keeps layers within a
            // group in list order.
            var groupedPrintLayer = printLayers.GroupBy(i => i.MacroLayerIndex);
            List<PrintLayerMacro> macroList = new List<PrintLayerMacro>();

            foreach (var printLayerGroup in groupedPrintLayer)
            {
                int key = printLayerGroup.Key;
                // Macro layer 0 is as thick as the first layer; every later one has the regular
                // macro layer height.
                double macrolayerheight = key == 0 ? _sessionSet.Profile.FLThickness : _sessionSet.Profile.MacroLayerHeight;
                var printLayerList = new List<IPrintLayer>();
                // For example, with FLThickness 0.3 and MacroLayerHeight 0.2, key 3 gives 0.2 * 3
                // + 0.3 = 0.9, the top of that macro layer.
                var macroLayerZum = key == 0
                    ? _sessionSet.Profile.FLThickness
                    : (_sessionSet.Profile.MacroLayerHeight * key + _sessionSet.Profile.FLThickness);
                foreach (var printLayer in printLayerGroup)
                {
                    printLayerList.Add(printLayer);
                }
                macroList.Add(_layerStructFactory.CreatePrintLayerMacro(key, macrolayerheight, macroLayerZum, printLayerList));
            }

            return macroList;
        }

        /// <summary>
        /// Remove empty macrolayers
        /// </summary>
        /// <param name="layers"></param>
        private void RemoveEmptyFinalLayers(List<IPrintLayer> layers)
        {
            // Walks back from the end and stops at the first non-empty layer. For [A, B(empty),
            // C(empty)], C and then B are removed and A stays.
            var count = layers.Count - 1;
            while (count >= 0)
            {
                if (layers[count].IsEmpty()==false)break;
                layers.Remove(layers[count]);
                count--;
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        public async Task GenerateSupportAsync(List<List<SupportLayerData>> supportLayers,
            byte[] stlBytes, Point3D centerPoint, GenerationService generationData,
            CancellationToken token = default(CancellationToken))
        {
            // With one group or none, nothing is turned into islands, because the last group is
            // always skipped below. The tick is still counted, so every call advances progress
            // exactly once.
            if (supportLayers.Count <= 1)
            {
                generationData.IncrementTick();
                return;
            }
            // Only SUPPORT_THICK entries from all groups feed the area generation.
            var layers = supportLayers.SelectMany(t => t).Where(t => t.LayerEntity.HasFlag(LayerEntity.SUPPORT_THICK)).ToList();
            //--Prepare--
            var supportFigureResult = await _supportHelper.GenerateSupportAreasAsync(layers, supportLayers, stlBytes, centerPoint, _sessionSet, token);
            // res is keyed by each group list object and yields that group's thick area plus a
            // per-entry dictionary of (thin, interface) areas.
            var res =
                await _supportHelper.ProcessMacrolayersSupportAreasAsync(supportFigureResult, supportLayers, token);
            //--Generate
            var tasksList = new List<Task>();
            // The last group is skipped. The token only stops tasks that have not started yet, and
            // WhenAll rethrows the first failure after all tasks finish.
            foreach (List<SupportLayerData> supportLayer in supportLayers.Take(supportLayers.Count - 1))
            {
                Task task = Task.Run(
                    () => { GenerateSupportIslands(supportLayer, res[supportLayer].Item1, res[supportLayer].Item2); },
                    token);
                tasksList.Add(task);
            }

            await Task.WhenAll(tasksList);
            generationData.IncrementTick(); //Support generated
        }

        public void GenerateSupportIslands(List<SupportLayerData> layers, List<List<List<IntPoint>>> thickSupportArea, 
                        Dictionary<SupportLayerData, (List<List<List<IntPoint>>> thin, List<List<List<IntPoint>>> interfaceArea)> microlayerSupportData)
        {
            // A group holding only layer index 0 is the first layer, and it gets FirstLayer
            // islands instead of the per-type split used below.
            if (layers.Count == 1 && layers.First().LayerIndex == 0)
            {//single island for first layer
                var SupportIslandGen = layers.FirstOrDefault();
                
                if (SupportIslandGen.LayerEntity.HasFlag(LayerEntity.SUPPORT_THICK))
                {
                    var microlayer = microlayerSupportData[SupportIslandGen];
                    // The interface area of this entry is merged into the thick area, so the first
                    // layer prints both as one thick support.
                    thickSupportArea = PolygonHelper.UnionPoly(thickSupportArea, microlayer.Item2);
                }
                if (_sessionSet.Profile.GenerateBrim)
                {
                    // The area grows by half the support XY distance minus the brim gap, and only
                    // when positive. For example, 800 / 2 - 100 = 300 grows it by 300; 400 / 2 -
                    // 300 = -100 leaves it unchanged.
                    int offset = _sessionSet.Profile.SupportXYDistance.ToUM()/2 - _sessionSet.Profile.BrimDistanceToPart.ToUM();
                    if (offset > 0)
                        thickSupportArea = PolygonHelper.Offset(thickSupportArea, offset, 10);
                }
                // Here layers.Last() is the only entry, so the islands carry its own height and
                // index.
                SupportIslandGen.SupportIslandThick = _entityFillerHelper.GetSupportIslands(_sessionSet, thickSupportArea, layers.Last().AbsoluteZUM, layers.Last().LayerIndex, SupportIslandType.FirstLayer);
            }
            else if (_sessionSet.Profile.SupportFillType == SupportInfillType.LINEAR)
            {
                // In linear mode, every non-null entry gets its own thick islands cut from the
                // shared thick area at its own height and index.
                foreach (SupportLayerData supportLayerData in layers)
                {
                    if (supportLayerData != null)
                    {
                        supportLayerData.SupportIslandThick = _entityFillerHelper.GetSupportIslands(_sessionSet, thickSupportArea,
                            supportLayerData.AbsoluteZUM, supportLayerData.LayerIndex, SupportIslandType.Thick);
                    }
                    // Only the support layers have support data of their own.
                    if (supportLayerData != null && supportLayerData.LayerEntity.HasFlag(LayerEntity.SUPPORT_THICK))
                    {
                        // A lookup throws KeyNotFoundException if res has no entry for this layer.
                        // Interface islands are built only when an area exists.
                        var interfaces = microlayerSupportData[supportLayerData].Item2;
                        if (interfaces != null && interfaces.Count > 0)
                        {
                            supportLayerData.SupportIslandInterface = _entityFillerHelper.GetSupportIslands(_sessionSet, interfaces,
                                supportLayerData.AbsoluteZUM, supportLayerData.LayerIndex, SupportIslandType.Interface);
                        }
                    }
                }
            }
            else
            {
                // Thick islands are computed once, for the last entry. They must exist before the
                // loop, because other MACRO entries copy them.
                var lastlayer = layers.LastOrDefault();
                if (lastlayer != null)
                    lastlayer.SupportIslandThick = _entityFillerHelper.GetSupportIslands(_sessionSet, thickSupportArea, layers.Last().AbsoluteZUM, layers.Last().LayerIndex, SupportIslandType.Thick);

                foreach (SupportLayerData supportLayerData in layers)
                {
                    if (supportLayerData.LayerEntity.HasFlag(LayerEntity.SUPPORT_THICK))
                    {
                        var microlayer = microlayerSupportData[supportLayerData];
                        var interfaces = microlayer.Item2;

                        // Thin support is this entry's thin area minus the thick area, so no
                        // region is filled twice; the numeric arguments are passed to the cleaner
                        // unchanged.
                        var thin = PolygonHelper.Difference(microlayer.Item1, thickSupportArea, 10, false, false);
                        thin = PolygonHelper.CleanPolygons(thin, 10, false, 8000, 150000);
                        
                        supportLayerData.SupportIslandThin = _entityFillerHelper.GetSupportIslands(_sessionSet, thin, supportLayerData.AbsoluteZUM, supportLayerData.LayerIndex, SupportIslandType.Thin);
                        supportLayerData.SupportIslandInterface = _entityFillerHelper.GetSupportIslands(_sessionSet, interfaces, supportLayerData.AbsoluteZUM, supportLayerData.LayerIndex, SupportIslandType.Interface);

                    }
                    //Islands are same as regarding lastlayer
                    if (supportLayerData.LayerEntity.HasFlag(LayerEntity.MACRO) && supportLayerData != lastlayer)
                    {
                        // The last entry is excluded because copying its islands onto itself would
                        // add to the list being enumerated. Each copy takes this entry's height
                        // and index, so the group's MACRO entries share one computed set.
                        if (supportLayerData.SupportIslandThick == null)
                            supportLayerData.SupportIslandThick = new List<ISupportIsland>();

                        foreach (var island in lastlayer.SupportIslandThick)
                        {
                            supportLayerData.SupportIslandThick.Add(island.CloneWithAbsoluteZUM(supportLayerData.AbsoluteZUM, supportLayerData.LayerIndex));
                        }
                    }
                }
            }
        }

        private async Task<List<Dictionary<int, List<IModelPrintLayer>>>> GenerateModelPrintLayersAsync(List<ISlicedModel> models,
            GenerationService generationService, CancellationToken token = default(CancellationToken))
        {
            // Maps each key to all polygon sets that any model reported under that key.
            var blocksData = new Dictionary<int, List<List<List<IntPoint>>>>();

            var results = new List<Task<Dictionary<int, List<List<List<IntPoint>>>>>>();
            foreach (var model in models)
            {
                results.Add(model.GenerateInset0Async(generationService, token));
            }

            var inset0Results = await Task.WhenAll(results.ToArray());

            // Empty results are skipped. For example, model A {0:[p1], 1:[p2]} and model B
            // {1:[p3]} merge to {0:[p1], 1:[p2, p3]}.
            foreach (var inset0 in inset0Results.Where(t => t.TrueAny()).ToList())
            {
                blocksData = blocksData.Concat(inset0).GroupBy(i => i.Key)
                    .ToDictionary(i => i.Key, i => i.SelectMany(t => t.Value).ToList());
            }

            // Every model builds its layers against the merged data of all models. Results keep
            // Models order, because WhenAll preserves task order.
            var modelPrintLayers = await Task.WhenAll(models.Select(model => GenerateSplitModelPrintLayersAsync(model, blocksData, generationService, token)));
            return modelPrintLayers.ToList();
        }

        private async Task<Dictionary<int, List<IModelPrintLayer>>> GenerateSplitModelPrintLayersAsync(ISlicedModel model,
            Dictionary<int, List<List<List<IntPoint>>>> blocksData, GenerationService generationService,
            CancellationToken token = default(CancellationToken))
        {
            var modelPrintLayers = await model.GeneratePrintLayersAsync(blocksData, generationService, token);
            return _entityFillerHelper.SplitPrintLayersToFirstAndOther(modelPrintLayers);
        }

        /// <summary>
        /// Generate all layer contours.
        /// </summary>
        /// <returns>List of MicroLayerContours</returns>
        public async Task<List<MicroLayerContours>> GenerateLayerContoursAsync(List<int> layerZValues)
        {
            var tasksList = new List<Task<MicroLayerContours>>(); //list of tasks
            // Coefficients scale Inset0EWUM, and the cast truncates toward zero.
            var avoidCrossingOuterOffset = (int)(_sessionSet.Profile.AvoidCrossingOuterOffsetCoeff * _sessionSet.Profile.Inset0EWUM);
            var avoidCrossingInnerOffset = (int)(_sessionSet.Profile.AvoidCrossingInnerOffsetCoeff * _sessionSet.Profile.Inset0EWUM);
            for (int i = 0; i < layerZValues.Count; i++)
            {
                // The loop variable is copied because each lambda runs later, after i has moved
                // on; capturing i directly could read a later or out-of-range value.
                int index = i;
                Task<MicroLayerContours> t = Task.Run(() => GenerateMicrolayerContours(index, layerZValues[index], avoidCrossingOuterOffset, avoidCrossingInnerOffset));
                tasksList.Add(t);
            }

            var results = await Task.WhenAll(tasksList);
            return results.ToList();
        }
        /// <summary>
        /// Generate all layer contours.
        /// </summary>
        /// <returns>List of MicroLayerContours</returns>
        public List<MicroLayerContours> GenerateLayerContours(List<int> layerZValues)
        {
            var contours = new List<MicroLayerContours>();
            // These offsets differ from the async variant. For example, Inset0EWUM 400 and
            // InsetXPEWUM 450 give expand 1000 and shrink 400 + 202 = 602.
            var expandOffset = (int)(2.5 * _sessionSet.Profile.Inset0EWUM);
            var shrinkOffset = _sessionSet.Profile.Inset0EWUM + (int)(_sessionSet.Profile.InsetXPEWUM * 0.45);
            for (int i = 0; i < layerZValues.Count; i++)
            {
                contours.Add(GenerateMicrolayerContours(i, layerZValues[i], expandOffset, shrinkOffset));
            }
            return contours;
        }

        /// <summary>
        /// Collects the areas that every model has at this layer index, plus expanded and shrunk
        /// copies split into separate islands. The index is a list position, and zumCoordinate is
        /// only stored.
        /// </summary>
        private MicroLayerContours GenerateMicrolayerContours(int index, int zumCoordinate, int expandOffset, int shrinkOffset)
        {
            var contours = new MicroLayerContours()
            {
                Index = index,
                Islands = new List<List<List<IntPoint>>>(),
                IslandsExpanded = new List<List<List<IntPoint>>>(),
                IslandsShrinked = new List<List<List<IntPoint>>>(),
                AbsoluteZUM = zumCoordinate
            };

            foreach (var model in Models)
            {
                // SingleOrDefault throws if a model holds more than one microlayer with this
                // index. Models without one are skipped.
                var outerArea = model.MicroLayers.SingleOrDefault(x => x.LayerIndex == index);
                if (outerArea != null && outerArea.AllArea.TrueAny())
                {
                    contours.Islands.AddRange(outerArea.AllArea);
                    foreach (var microlayerBase in outerArea.AllArea)
                    {
                        // Each island is offset on its own, so expanded islands that come to
                        // overlap are not merged here.
                        var offsetLayerArea = PolygonHelper.Offset(microlayerBase, expandOffset, 10);
                        var expanded = PolygonHelper.ProcessIntoSeparateIsland(offsetLayerArea);
                        if (expanded.Any())
                            contours.IslandsExpanded.AddRange(expanded);
                        // A shrink larger than an island's half width can remove it entirely, in
                        // which case nothing is added for that island.
                        var offsetLayerArea1 = PolygonHelper.Offset(microlayerBase, -shrinkOffset, 10);
                        var shrinked = PolygonHelper.ProcessIntoSeparateIsland(offsetLayerArea1);
                        if (shrinked.Any())
                            contours.IslandsShrinked.AddRange(shrinked);
                    }
                }
            }

            return contours;
        }
    }
}

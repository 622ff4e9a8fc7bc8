/*
 * Drives a viewer for generated print code on an Eyeshot viewport. Initialize creates the layers,
 * the marker block definitions and a hidden nozzle arrow. SetVisualData then takes the sliced
 * micro-layer data, indexes it per micro layer and adds two sets of entities to the scene:
 * per-feature toolpath geometry, and a print simulation mesh with marker block references. Only
 * one of the two sets starts visible. The later calls switch between the two views, show a range
 * or a single layer by toggling visibility, step the simulation while moving the nozzle, and
 * recolour or hide layers. Most of these calls index _layerDataDict and _microLayersVisualData, so
 * Initialize and then SetVisualData must run first.
 */
using Aura.GuiModels.CodeViewer;
using Aura.GuiModels.Enums;
using Aura.Models;
using Aura.Models.Enums;
using Aura.Util;
using devDept;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using LayersStruct.PrintLayer;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Aura.Engine.PostProcessor.Blocks;

namespace Aura.Managers
{
    public class CodeViewerManager
    {
        /// <summary>
        /// Alpha value used for every opaque layer colour; 255 is fully opaque, and simulation
        /// styles are hidden by swapping it for 0.
        /// </summary>
        private const int TRANSPARENCY = 255;
        private AuraViewportManager _auraViewportManager;
        private List<LayerGeometryEntity> _geometryLayers;
        private Mesh _nozzleMesh;
        /// <summary>
        /// Absolute position the nozzle was last moved to. Null means the nozzle still sits where
        /// CreateNozzleMesh built it, because the mesh is moved by relative translations only.
        /// </summary>
        private Point3D _nozzleLatestPosition;
        private List<LayerCodeEntity> _blockLayers;
        /// <summary>
        /// Every micro layer of every macro layer, flattened in input order. The last item supplies
        /// the highest layer index used by GetRealEndMoveDiff.
        /// </summary>
        private List<MicroLayerVisualData> _microLayersVisualData;
        /// <summary>
        /// Per-micro-layer toolpaths and marker references, keyed by MicroLayerIndex. Layer
        /// navigation reads it with the indexer, so a missing key throws KeyNotFoundException.
        /// </summary>
        private ConcurrentDictionary<int, FastCheckLayerData> _layerDataDict;
        /// <summary>
        /// Passed to every layer visibility update so the viewport can tell code view from model
        /// view.
        /// </summary>
        private bool _isInCodeView;

        /// <summary>
        /// Snapshots taken by EnterViewCode so that ExitViewCode can restore the model's selection
        /// and visibility.
        /// </summary>
        private List<Entity> _selectedMeshModels;
        private List<Entity> _visibleMeshModels;

        /// <summary>
        /// Layer range shown before the latest navigation step. SetVisualData resets it to 1
        /// through the layer count, and UpdateRangeModeForGeometry computes its diffs against it
        /// without writing it.
        /// </summary>
        public int EndLayerBeforeMove { get; set; }
        public int StartLayerBeforeMove { get; set; }
        /// <summary>
        /// Colour per simulation style name, handed to the PrintSimulationMesh constructor and kept
        /// in step by UpdateSimLayerColor. It must be set before SetVisualData builds the mesh.
        /// </summary>
        public Dictionary<string, Color> Styles { get; set; }
        /// <summary>
        /// Visibility per simulation style name, reapplied to each new simulation mesh by
        /// UpdatePrintSimLayers.
        /// </summary>
        public Dictionary<string, bool> PrintSimLayers { get; set; }
        public PrintSimulationMesh PrintSimulationMesh { get; private set; }
        public Toolpath SimToolpath { get; private set; }

        /// <summary>
        /// Throws NullReferenceException until SetVisualData has created the dictionary.
        /// </summary>
        public int NumLayers => _layerDataDict.Count;


        /// <summary>
        /// The order matters: the ToolPathSimulator layer must exist before the nozzle mesh is put
        /// on it. A sceneHeight of 40 scales the arrow by 0.15 * 40 = 6.
        /// </summary>
        internal void Initialize(AuraViewportManager auraViewportManager)
        {
            _auraViewportManager = auraViewportManager;
            CreateViewerLayers();
            CreateBlockTypeMarkerMeshes();
            CreateNozzleMesh(sceneHeight: 40);
        }
        
        /// <summary>
        /// The layers the viewer draws on, all shown: one per feature type for the toolpaths (the
        /// fiber ones blue, the others orange, as the simulation's moves), one per marker, and one
        /// for the simulation mesh and the nozzle.
        /// </summary>
        private void CreateViewerLayers()
        {
            var fiber = new[] { EntityType.INSET_XF, EntityType.INFILL_FIBER, EntityType.FIBER_PREPARATION };
            // Every EntityType value gets its own layer, named by the enum text, so the layer name
            // always matches type.ToString() in the update methods.
            CreateGeometryLayers(Enum.GetValues<EntityType>().Select(type => new LayerGeometryEntity
                { Type = type, Name = type.ToString(), Color = fiber.Contains(type) ? ColorHelper.BLUE : ColorHelper.ORANGE, Visibility = true }).ToList());
            var markers = new Dictionary<BlockType, Color>
            {
                [BlockType.ExtrudeP] = ColorHelper.GREEN,
                [BlockType.ExtrudePF] = ColorHelper.BLUE_GREEN,
                [BlockType.Retract] = ColorHelper.YELLOW,
                [BlockType.Cut] = ColorHelper.RED
            };
            CreateBlockLayers(markers.Select(a => new LayerCodeEntity { Type = a.Key, Name = a.Key.ToString(), Color = a.Value, Visibility = true }).ToList());
            // The layer is added with LIGHT_GRAY's own alpha, unlike the geometry and block
            // layers, which are forced opaque.
            CreateLayers(new[] { (BlockType.ToolPathSimulator.ToString(), ColorHelper.LIGHT_GRAY) });
        }

        #region CustomMeshCreations

        /// <summary>
        /// Block names match the BlockType names of the marker layers. ColorMethod byParent lets
        /// each reference take its colour from the layer it is on, so ExtrudeP and ExtrudePF share
        /// one shape and differ only by layer colour.
        /// </summary>
        private void CreateBlockTypeMarkerMeshes()
        {
            // Extrude markers
            Mesh extrudeStart = Mesh.CreateCone(0, 0.4, new Point3D(0, 0, 0), new Point3D(0, 0, 0.5), 10);
            extrudeStart.ColorMethod = colorMethodType.byParent;
            Block extrudeStartBlock = new Block("ExtrudeP");
            extrudeStartBlock.Entities.Add(extrudeStart);
            _auraViewportManager.AddBlock(extrudeStartBlock);

            Mesh extrudePierce = Mesh.CreateCone(0, 0.4, new Point3D(0, 0, 0), new Point3D(0, 0, 0.5), 10);
            extrudePierce.ColorMethod = colorMethodType.byParent;
            Block extrudePierceBlock = new Block("ExtrudePF");
            extrudePierceBlock.Entities.Add(extrudePierce);
            _auraViewportManager.AddBlock(extrudePierceBlock);

            Mesh extrudeEnd = Mesh.CreateCone(0.4, 0, new Point3D(0, 0, 0), new Point3D(0, 0, 0.5), 10);
            extrudeEnd.ColorMethod = colorMethodType.byParent;
            Block extrudeEndBlock = new Block("Retract");
            extrudeEndBlock.Entities.Add(extrudeEnd);
            _auraViewportManager.AddBlock(extrudeEndBlock);

            // Cutting markers
            Mesh torus = Mesh.CreateTorus(0.6, 0.1, 10, 30);
            torus.ColorMethod = colorMethodType.byParent;
            // Lifts the torus so its lowest point is at z = 0; hBox is then half its height, the
            // height where the bars sit.
            torus.TransformBy(Transformation.CreateTranslation(0, 0, 0 - torus.BoxMin.Z));
            double hBox = (torus.BoxMax.Z - torus.BoxMin.Z) / 2;

            Mesh mesh1 = Mesh.CreateBox(0.8, 0.08, 0.04);
            mesh1.ColorMethod = colorMethodType.byParent;
            // Half of the box size on each axis. Translating by its negative moves the box's
            // centre onto the origin's XY, at the height hBox.
            Point3D cen = new Point3D((mesh1.BoxMax.X - mesh1.BoxMin.X) / 2, (mesh1.BoxMax.Y - mesh1.BoxMin.Y) / 2, (mesh1.BoxMax.Z - mesh1.BoxMin.Z) / 2);
            mesh1.TransformBy(Transformation.CreateTranslation(0 - cen.X, 0 - cen.Y, hBox - cen.Z));
            Mesh mesh2 = mesh1.Clone() as Mesh;
            // The bars are turned +45° and -45° about Z, so they form an X inside the ring.
            mesh1.TransformBy(Transformation.CreateRotation(Math.PI / 4, Vector3D.AxisZ));
            mesh2.TransformBy(Transformation.CreateRotation(0 - Math.PI / 4, Vector3D.AxisZ));

            Block cutBlock = new Block("Cut");
            cutBlock.Entities.Add(torus);
            cutBlock.Entities.Add(mesh1);
            cutBlock.Entities.Add(mesh2);
            _auraViewportManager.AddBlock(cutBlock);
        }

        private void CreateNozzleMesh(double sceneHeight)
        {
            // Arrow starting at z = 1 and pointing down the Z axis. It is regenerated before it is
            // added as a temporary entity and starts hidden until a highlighted simulation step
            // shows it.
            _nozzleMesh = Mesh.CreateArrow(new Point3D(0, 0, 1), Vector3D.AxisMinusZ, 0.1, 0.7, 0.2, 0.3, 16, Mesh.natureType.Plain, Mesh.edgeStyleType.AllEdges);
            _nozzleMesh.Scale(0.15 * sceneHeight);
            _nozzleMesh.LayerName = BlockType.ToolPathSimulator.ToString();
            // Takes its colour from the ToolPathSimulator layer until UpdateNozzleColor gives it
            // its own colour.
            _nozzleMesh.ColorMethod = colorMethodType.byLayer;
            _nozzleMesh.Visible = false;
            _nozzleMesh.Regen(0);
            _auraViewportManager.AddTempEntities(_nozzleMesh);
        }

        #endregion

        #region ViewGeometry && ViewCode

        // ViewGeometry methods-functions
        public void CreateGeometryLayers(List<LayerGeometryEntity> entities)
        {
            // Stores a reference to the caller's list, so DisposeGeometryLayers later clears that
            // same list.
            _geometryLayers = entities;
            foreach (LayerGeometryEntity entity in entities)
            {
                CreateGeometryLayer(entity.Type, entity.Color, entity.Visibility);
            }
        }

        private void CreateGeometryLayer(EntityType type, Color color, bool visibility)
        {
            Color color1 = Color.FromArgb(TRANSPARENCY, color.R, color.G, color.B);
            var layer = new Layer(type.ToString(), color1) { LineWeight = 1.5f, Visible = visibility };
            _auraViewportManager.AddLayer(layer);
        }

        private void UpdatePrintSimLayers()
        {
            // Does nothing before the first simulation mesh exists or before any visibility map is
            // set.
            if (PrintSimulationMesh == null || PrintSimLayers == null) return;

            foreach (KeyValuePair<string, bool> kvp in PrintSimLayers)
            {
                // Get the current color and modify its opacity based on the provided bool parameter
                Color newColor = Color.FromArgb(kvp.Value ? TRANSPARENCY : 0,
                    PrintSimulationMesh.GetStyleColor(kvp.Key));
                PrintSimulationMesh.SetStyleColor(kvp.Key, newColor);
            }
        }

        /// <summary>
        /// Ignores types that have no geometry layer, so a call after DisposeGeometryLayers has no
        /// effect.
        /// </summary>
        public void UpdateLayerColor(EntityType type, System.Drawing.Color color)
        {
            if (_geometryLayers == null) return;
            var matchingType = _geometryLayers.FirstOrDefault(layer => layer.Type == type);
            if (matchingType == null) return;
            Color colorWithTransparency = Color.FromArgb(TRANSPARENCY, color.R, color.G, color.B);
            _auraViewportManager.UpdateLayerColor(type.ToString(), colorWithTransparency);
        }

        public void UpdateSimLayerColor(string blockTypeStr, System.Drawing.Color color)
        {
            if (PrintSimulationMesh == null) return;
            Color oldColor = PrintSimulationMesh.GetStyleColor(blockTypeStr);
            // Keeps the current alpha so a style hidden by UpdateSimTypeVisibility stays hidden
            // after a recolour. The result is also written into Styles, so the next rebuilt mesh
            // uses it.
            Color colorWithTransparency = Color.FromArgb(oldColor.A, color.R, color.G, color.B);
            PrintSimulationMesh.SetStyleColor(blockTypeStr, colorWithTransparency);
            Styles[blockTypeStr] = colorWithTransparency;
            _auraViewportManager.RerenderLayout();
        }

        public void UpdateBlockLayerColor(string blockTypeStr, System.Drawing.Color color)
        {
            // Only checks that block layers were created; the name is passed straight to the
            // viewport.
            if (_blockLayers == null) return;
            Color colorWithTransparency = Color.FromArgb(TRANSPARENCY, color.R, color.G, color.B);
            // Find and update the color of the specific layer
            _auraViewportManager.UpdateLayerColor(blockTypeStr, colorWithTransparency);
            _auraViewportManager.RerenderLayout();
        }

        /// <summary>
        /// Sets the colour on the mesh itself with a default alpha of 120, so the nozzle stays
        /// partly see-through over the toolpath.
        /// </summary>
        public void UpdateNozzleColor(System.Drawing.Color color, int transparency = 120)
        {
            _nozzleMesh.Color = Color.FromArgb(transparency, color);
            _auraViewportManager.RerenderLayout();
        }

        public void UpdateLayerVisibility(EntityType type, bool visibility)
        {
            if (_geometryLayers == null) return;
            var matchingType = _geometryLayers.FirstOrDefault(layer => layer.Type == type);
            if (matchingType == null) return;
            _auraViewportManager.UpdateLayerVisibility(type.ToString(), visibility, _isInCodeView);
        }

        public void UpdateSimTypeVisibility(string blockTypeStr, bool visibility)
        {
            if (PrintSimulationMesh == null) return;
            // Visibility of a simulation style is expressed only through its alpha. The choice is
            // recorded in PrintSimLayers so UpdatePrintSimLayers can reapply it to a rebuilt mesh.
            Color newColor = Color.FromArgb(visibility ? TRANSPARENCY : 0,
                PrintSimulationMesh.GetStyleColor(blockTypeStr));
            PrintSimulationMesh.SetStyleColor(blockTypeStr, newColor);
            PrintSimLayers[blockTypeStr] = visibility;
            _auraViewportManager.RerenderLayout();
        }

        /// <summary>
        /// Overload for marker layers: the name must match a LayerCodeEntity.Name from
        /// CreateBlockLayers, or nothing happens.
        /// </summary>
        public void UpdateLayerVisibility(string layerName, bool visibility)
        {
            if (_blockLayers == null) return;
            var matchingName = _blockLayers.FirstOrDefault(layer => layer.Name == layerName);
            if (matchingName == null) return;
            _auraViewportManager.UpdateLayerVisibility(layerName, visibility, _isInCodeView);
        }

        public void UpdateEntityVisibility(Entity entity, bool isVisible)
        {
            entity.Visible = isVisible;
            _auraViewportManager.RerenderLayout();
        }

        public void UpdateNozzleVisibility(bool isVisible)
        {
            _nozzleMesh.Visible = isVisible;
            _auraViewportManager.RerenderLayout();
        }

        #endregion

        #region ViewCode

        /// <summary>
        /// Adds each layer with exactly the given colour, alpha included.
        /// </summary>
        public void CreateLayers((string, Color)[] layers)
        {
            foreach ((string, Color) colors in layers)
            {
                _auraViewportManager.AddLayer(new Layer(colors.Item1, colors.Item2));
            }
        }

        public void CreateBlockLayers(List<LayerCodeEntity> blockLayers)
        {
            foreach (LayerCodeEntity entity in blockLayers)
            {
                Color color1 = Color.FromArgb(TRANSPARENCY, entity.Color.R, entity.Color.G, entity.Color.B);
                // The layer is named by Type while DisposeBlockLayers removes by Name, so the two
                // must be the same text for disposal to find the layer.
                var layer = new Layer(entity.Type.ToString(), color1) { Visible = entity.Visibility };
                _auraViewportManager.AddLayer(layer);
            }

            _blockLayers = blockLayers;
        }

        /// <summary>
        /// Hands the print layers and blocks to the viewport manager as a work unit of type
        /// INIT_CODE_VIEWER; the work unit does the processing.
        /// </summary>
        public void FillCodeEntities(List<IPrintLayer> printLayers, List<PPBlock> blocks)
        {
            var workUnit = new CodeViewerWorkUnit(printLayers, blocks);
            _auraViewportManager.AddWorkUnit(workUnit, WorkerType.INIT_CODE_VIEWER);
        }

        public void FillGCodeEntities(List<PPBlock> blocks)
        {
            var workUnit = new GroupCodeBlocksWorkUnit(blocks);
            _auraViewportManager.AddWorkUnit(workUnit, WorkerType.INIT_CODE_VIEWER);
        }

        /// <summary>
        /// Rebuilds the whole code view from new data. BLOCKS mode shows the simulation mesh and
        /// markers and hides the toolpath geometry; any other mode does the reverse. Both sets are
        /// always added, so SwitchToBlocks and SwitchToGeometry only toggle visibility.
        /// </summary>
        public void SetVisualData(List<MacroLayerVisualData> slicedDataForVisualization, BlockModes mode)
        {
            var _lock = new object();
            bool areBlocks = mode == BlockModes.BLOCKS;

            // Move nozzle back to start position
            if (_nozzleLatestPosition != null)
            {
                _nozzleMesh.Translate(new Vector3D(_nozzleLatestPosition, new Point3D(0, 0, 0)));
            }

            _nozzleLatestPosition = null;

            // The previous fill's toolpaths, markers and simulation mesh leave the scene.
            if (_microLayersVisualData != null)
                _auraViewportManager.RemoveEntityRange(_microLayersVisualData
                    .SelectMany(layer => layer.GetAllGeometryToolpaths().Concat<Entity>(layer.CodeBlockNonMotionList.BlockReferenceList))
                    .Append(PrintSimulationMesh));

            // Reset before filling, because AddGeometryEntities and every layer navigation call
            // read the new dictionary.
            _layerDataDict = new ConcurrentDictionary<int, FastCheckLayerData>();
            _microLayersVisualData = slicedDataForVisualization.SelectMany(macroLayer => macroLayer.MicroLayers).ToList();
            // The default range covers all layers: 1 through the number of micro layers.
            StartLayerBeforeMove = 1;
            EndLayerBeforeMove = _microLayersVisualData.Count;

            // The lock is local to this call, so it serializes only these iterations; each layer
            // writes one key.
            Parallel.ForEach(_microLayersVisualData, layer =>
            {
                lock (_lock)
                {
                    var geometryTps = layer.GetAllGeometryToolpaths();
                    _layerDataDict[layer.MicroLayerIndex] = new FastCheckLayerData()
                    {
                        LayerNum = layer.MicroLayerIndex,
                        GeometryTpList = geometryTps,
                        NonMotionList = layer.CodeBlockNonMotionList.BlockReferenceList
                    };
                }
            });
            // Geometry is added first, from the dictionary just filled. AddCodeBlockEntities then
            // builds the simulation toolpath, which throws if the motions are not in consecutive
            // print layers.
            AddGeometryEntities(!areBlocks);
            AddCodeBlockEntities(areBlocks);
            _auraViewportManager.RegenEntities();
        }

        /// <summary>
        /// Advances the simulation mesh to motion index currentMotion within layers
        /// minLayer..maxLayer. Without a mesh, it only rerenders.
        /// </summary>
        public void RenderSimulation(bool highlightMotion, int currentMotion, int minLayer, int maxLayer)
        {
            if (PrintSimulationMesh != null)
            {
                PrintSimulationMesh.ExtrudeTo(currentMotion, highlightMotion, minLayer, maxLayer);
                if (highlightMotion)
                {
                    Point3D actualPosition = SimToolpath.MotionList[currentMotion].EndPoint;
                    // The displacement is measured from the last stored position, or from the
                    // origin on the first step. For example, a nozzle at (10,0,5) moving to
                    // (12,0,5) is translated by (2,0,0).
                    Vector3D displacement = ((_nozzleLatestPosition != null) ? (actualPosition - _nozzleLatestPosition) : actualPosition).AsVector;

                    _nozzleLatestPosition = actualPosition;

                    _nozzleMesh.Translate(displacement);
                    _nozzleMesh.Regen(0);
                }
                // The nozzle is shown only while a motion is highlighted.
                if (_nozzleMesh != null) _nozzleMesh.Visible = highlightMotion;
            }

            _auraViewportManager.RerenderLayout();
        }

        /// <summary>
        /// Shows the marker references of layers minLayer through maxLayer, both ends included, and
        /// hides all others.
        /// </summary>
        public void RenderBlockReferences(int minLayer, int maxLayer)
        {
            foreach (var layer in _layerDataDict)
            {
                if (layer.Key < minLayer || layer.Key > maxLayer)
                {
                    foreach (BlockReference blockRef in layer.Value.NonMotionList)
                    {
                        blockRef.Visible = false;
                    }
                    continue;
                }

                foreach (BlockReference blockRef in layer.Value.NonMotionList)
                {
                    blockRef.Visible = true;
                }
            }

            _auraViewportManager.RerenderLayout();
        }

        /// <summary>
        /// Returns true when any motion interval of any micro layer has the style name
        /// ToolPathRapidToNext. Throws if SetVisualData has not run.
        /// </summary>
        public bool HasAnyFiber()
        {
            return _microLayersVisualData.SelectMany(layer =>
                    layer.MotionIntervalList.Where(s => s.StyleName == BlockType.ToolPathRapidToNext.ToString()))
                .Any();
        }

        /// <summary>
        /// Looks the layer up by MicroLayerIndex, not by list position; returns 0 when no layer has
        /// that index.
        /// </summary>
        public double GetMicroLayerHeight(int index)
        {
            var layer = _microLayersVisualData.FirstOrDefault(layer => layer.MicroLayerIndex == index);
            if (layer != null) return layer.ZHeightInMm;
            return 0;
        }

        #endregion

        #region ShowHideVisualEntities

        /// <summary>
        /// Like SwitchToGeometry, this needs SetVisualData to have built the mesh and the
        /// dictionary, or it throws NullReferenceException.
        /// </summary>
        public void SwitchToBlocks()
        {
            ChangeBlocksVisibility(true);

            ChangeGeometriesVisibility(false);
            PrintSimulationMesh.Visible = true;
            _nozzleMesh.Visible = true;

            _auraViewportManager.RerenderLayout();
        }

        // Following parameters should already exist: _layerDataDict, _microLayersVisualData

        public void SwitchToGeometry()
        {
            // Change visibility for blocks and geometries
            ChangeBlocksVisibility(false);
            ChangeGeometriesVisibility(true);

            PrintSimulationMesh.Visible = false;
            _nozzleMesh.Visible = false;

            _auraViewportManager.RerenderLayout();
        }

        /// <summary>
        /// Accepts a null list and changes only the entities that are hidden, so an entity already
        /// in the wanted state is left alone.
        /// </summary>
        private static void ShowEntities(IEnumerable<Entity> entities)
        {
            if (entities == null) return;

            foreach (Entity entity in entities)
            {
                if (entity.Visible)
                {
                    continue;
                }

                entity.Visible = true;
            }
        }

        private static void HideEntities(IEnumerable<Entity> entities)
        {
            if (entities == null) return;
            foreach (Entity entity in entities)
            {
                if (entity.Visible)
                {
                    entity.Visible = false;
                }
            }
        }

        private void HideAllGeometryEntities()
        {
            ChangeGeometriesVisibility(false);
        }

        #endregion

        #region LayerNavigation

        /// <summary>
        /// A positive start diff means the lower bound moved up and layers leave the view; a
        /// negative one means layers come back. The end diff works the opposite way. When neither
        /// bound moved, every layer is set from scratch to match the range.
        /// </summary>
        public void UpdateRangeModeForGeometry(LayerIndexAndHeightInMm startFinal,
            LayerIndexAndHeightInMm endFinal)
        {
            // We know that one layer is already visible. This is ensured in previous function call (OneLayerToRangeMode).
            // First check whether we had a movement of StartLayer or EndLayer
            int startLayerDiff = GetRealStartMoveDiff(startFinal.LayerIndex);
            int endLayerDiff = GetRealEndMoveDiff(endFinal.LayerIndex);
            bool hasChanged = false;

            if (startLayerDiff != 0)
            {
                RenderChangedStartLayersForGeometry(startFinal.LayerIndex, startLayerDiff);
                hasChanged = true;
            }

            if (endLayerDiff != 0)
            {
                RenderChangedEndLayersForGeometry(endFinal.LayerIndex, endLayerDiff);
                hasChanged = true;
            }

            if (!hasChanged)
            {
                // User moved the view to the right and now some layer numbers doesn't match. We could have hidden that one layer
                RenderAllLayersForGeometry(startFinal.LayerIndex, endFinal.LayerIndex);
            }

            _auraViewportManager.RerenderLayout(true);
        }

        /// <summary>
        /// A start of 1 with a stored start of 0 counts as no move. Otherwise the diff is signed: a
        /// stored 3 and a final 5 give 2.
        /// </summary>
        private int GetRealStartMoveDiff(int startFinalIndex)
        {
            if (startFinalIndex == 1 && StartLayerBeforeMove == 0)
            {
                return 0;
            }

            return startFinalIndex - StartLayerBeforeMove;
        }

        private int GetRealEndMoveDiff(int endFinalIndex)
        {
            // The highest index is taken from the last flattened micro layer, which relies on the
            // input being in ascending layer order.
            int? maxLayerNum = _microLayersVisualData.LastOrDefault()?.MicroLayerIndex;

            if (endFinalIndex == maxLayerNum && EndLayerBeforeMove == 0)
            {
                return 0;
            }

            return endFinalIndex - EndLayerBeforeMove;
        }

        /// <summary>
        /// Moving the start from 3 to 5 (diff 2) hides layers 3 and 4. Moving it from 5 to 3 (diff
        /// -2) starts at 5 and shows layers 4 and then 3.
        /// </summary>
        private void RenderChangedStartLayersForGeometry(int startLayerFinal, int layerDiff)
        {
            bool hideEntity = layerDiff > 0;
            int startLayerCounter = startLayerFinal - layerDiff;
            int endLayerCounter = startLayerFinal;
            if (hideEntity)
            {
                for (int i = startLayerCounter; i < endLayerCounter; ++i)
                {
                    HideEntities(_layerDataDict[i].GeometryTpList);
                }
            }
            else
            {
                for (int i = startLayerCounter - 1; i >= endLayerCounter; --i)
                {
                    ShowEntities(_layerDataDict[i].GeometryTpList);
                }
            }
        }

        /// <summary>
        /// Moving the end from 5 to 14 (diff 9) shows layers 5 through 14. Moving it from 5 to 3
        /// (diff -2) hides layers 5 and 4, stopping above the new end layer 3.
        /// </summary>
        private void RenderChangedEndLayersForGeometry(int endLayerFinal, int layerDiff)
        {
            // By "EndLayer", we mean the bigger index. E.g. StartLayer=1, EndLayer=10, from now on HIDing starts
            // By using UP/DOWN keys, we can affect [1..5] range to be [1..14]. From 5->14 has now to be visible while not earlier.
            // By using UP/DOWN keys, we can affect [1..5] range to be [1..3]. From 3->5 has now to be invisible while not earlier.
            bool hideEntity = layerDiff < 0;
            int startLayerCounter = endLayerFinal;
            int endLayerCounter = endLayerFinal - layerDiff;
            if (hideEntity)
            {
                for (int i = endLayerCounter; i > startLayerCounter; --i)
                {
                    HideEntities(_layerDataDict[i].GeometryTpList);
                }
            }
            else
            {
                for (int i = endLayerCounter; i <= startLayerCounter; ++i)
                {
                    ShowEntities(_layerDataDict[i].GeometryTpList);
                }
            }
        }
        /// <summary>
        /// Used when neither bound moved: sets every layer explicitly, visible inside
        /// startLayer..endLayer inclusive and hidden outside.
        /// </summary>
        private void RenderAllLayersForGeometry(int startLayer, int endLayer)
        {
            foreach (KeyValuePair<int, FastCheckLayerData> kvp in _layerDataDict)
            {
                if (kvp.Key >= startLayer && kvp.Key <= endLayer)
                {
                    ShowEntities(kvp.Value.GeometryTpList);
                }
                else
                {
                    HideEntities(kvp.Value.GeometryTpList);
                }
            }
        }

        /// <summary>
        /// Hides all toolpath geometry and then shows the one layer; the index must be a key in
        /// _layerDataDict.
        /// </summary>
        public void UpdateOneLayerForGeometry(LayerIndexAndHeightInMm selectedlayer)
        {
            HideAllGeometryEntities();
            ShowEntities(_layerDataDict[selectedlayer.LayerIndex].GeometryTpList);
            _auraViewportManager.RerenderLayout();
        }

        #endregion

        #region Entering/Exiting ViewCode

        /// <summary>
        /// The visible and selected mesh lists are captured before everything is hidden and
        /// deselected; otherwise ExitViewCode would have nothing to restore.
        /// </summary>
        public void EnterViewCode()
        {
            _isInCodeView = true;
            _selectedMeshModels = _auraViewportManager.GetSelectedMeshEntityList();
            _visibleMeshModels = _auraViewportManager.GetVisibleMeshEntityList();
            _auraViewportManager.SetLightsStatus(5, false);
            _auraViewportManager.GoToNonStandardView();
            _auraViewportManager.DeselectAllItems();
            _auraViewportManager.DeselectAllMasks();
            _auraViewportManager.SetVisibilityForAll(false);
            _auraViewportManager.RemovePlatformFrame();
            _auraViewportManager.DoShadows(false);
        }

        /// <summary>
        /// Restores only the entities captured on entry: the ones visible then are made visible,
        /// and the ones selected then are reselected. It also hides the nozzle and turns the
        /// lights, standard view, platform frame and shadows back on.
        /// </summary>
        public void ExitViewCode()
        {
            _isInCodeView = false;
            if (_visibleMeshModels != null && _visibleMeshModels.Any())
            {
                foreach (Entity visibleMesh in _visibleMeshModels)
                {
                    _auraViewportManager.SetVisibility(visibleMesh, true);
                }
            }

            if (_selectedMeshModels != null && _selectedMeshModels.Any())
            {
                foreach (Entity selectedMesh in _selectedMeshModels)
                {
                    _auraViewportManager.SetSelection(selectedMesh, true);
                }
            }

            if (_nozzleMesh.Visible)
            {
                _nozzleMesh.Visible = false;
            }

            _auraViewportManager.SetLightsStatus(5, true);
            _auraViewportManager.GoToStandardView();
            _auraViewportManager.CreatePlatformFrame();
            _auraViewportManager.DoShadows(true);
        }

        #endregion

        #region ModelCreation

        /// <summary>
        /// Sets the flags and regenerates each toolpath in parallel, then adds the whole set to the
        /// viewport in one call. The entities are not selectable, so clicks in code view do not
        /// pick them.
        /// </summary>
        private void AddEntities(IEnumerable<Entity> entities, bool isVisible)
        {
            if (entities == null) return;
            Parallel.ForEach(entities, entity =>
            {
                entity.Selectable = false;
                entity.Visible = isVisible;
                if (entity is Toolpath)
                {
                    entity.Regen(0.1f);
                }
            });
            _auraViewportManager.AddEntityRange(entities);
        }

        /// <summary>
        /// Counts the intervals whose Start is not the previous End + 1 and writes the count to the
        /// console. For example, [0..9] followed by [12..19] counts one; an empty array prints 0.
        /// </summary>
        private void CheckIfLinesAreConsective(PrintSimulationMesh.MotionInterval[] intervals)
        {
            int end = 0;
            bool first = true;

            List<PrintSimulationMesh.MotionInterval> badIntervals = new List<PrintSimulationMesh.MotionInterval>();

            foreach (var item in intervals)
            {
                if (first)
                {
                    end = item.Motions.End;
                    first = false;
                }
                else
                {
                    if (item.Motions.Start != end + 1)
                    {
                        badIntervals.Add(item);
                    }

                    end = item.Motions.End;
                }
            }

            Console.WriteLine(badIntervals.Count);

        }

        private void CheckIfItemsAreInCorrectLayer(Toolpath.Motion[] motions)
        {
            bool first = true;
            int currentLayer = 0;

            // First() throws InvalidOperationException on an empty array, so AddCodeBlockEntities
            // needs at least one motion.
            Toolpath.Motion prev = motions.First();
            Point3D end = prev.EndPoint;

            Dictionary<Toolpath.Motion, Toolpath.Motion> badLayerIntervals = new Dictionary<Toolpath.Motion, Toolpath.Motion>();

            foreach (var item in motions)
            {
                if (first == false)
                {
                    if (item.PrintLayer > currentLayer)
                    {
                        currentLayer = item.PrintLayer;
                    }

                    if (item.StartPoint != end)
                    {
                        badLayerIntervals.Add(prev, item);
                    }

                    prev = item;
                    end = item.EndPoint;
                }
            }

            Console.WriteLine(badLayerIntervals.Count);
        }

        //method for checking if toolpath is valid -> every motion set must be set in layers
        private void CheckIfToolpathIsValid(Toolpath tp)
        {
            // The array is sized by the print layer of the last motion; Last() throws on an empty
            // motion list, and the cast throws if that motion is not linear.
            IntInterval[] motionIntervals = new IntInterval[
                ((Toolpath.Motion)(Toolpath.LinearMotion)tp.MotionList.Last()).PrintLayer + 1];

            int currentLayer = 0;
            int currentStart = 0;

            for (int i = 0; i < tp.MotionList.Count; ++i)
            {
                // Any non-linear motion aborts the check, with its code line in the message.
                if (!(tp.MotionList[i] is Toolpath.LinearMotion))
                {
                    throw new Exception(tp.MotionList[i].CodeLine + ": This motion is not a linear motion type.");
                }

                var linearMotion = (Toolpath.LinearMotion)tp.MotionList[i];
                if (((Toolpath.Motion)linearMotion).PrintLayer != currentLayer)
                {
                    //if motions go too fast and ahead or back - throw an error
                    if (((Toolpath.Motion)linearMotion).PrintLayer != currentLayer + 1)
                    {
                        throw new EyeshotException(string.Format("Print layer - {0} is expected instead of {1} for motion at line - [{2}].",
                            (currentLayer + 1), (((Toolpath.Motion)linearMotion).PrintLayer), (((Toolpath.Motion)linearMotion).CodeLine)));
                    }

                    // Closes the finished layer's interval at the previous motion. For example, if
                    // layer 0 holds motions 0..4, the first motion of layer 1 at i = 5 stores
                    // [0,4].
                    motionIntervals[currentLayer] = new IntInterval(currentStart, i - 1);
                    currentLayer = ((Toolpath.Motion)linearMotion).PrintLayer;
                    currentStart = i;
                }
            }
        }

        /// <summary>
        /// Joins all micro layers' intervals and motions in layer order into one simulation
        /// toolpath. The checks run before the mesh is built, so an invalid toolpath throws before
        /// anything from this method reaches the scene.
        /// </summary>
        private void AddCodeBlockEntities(bool isVisible)
        {
            var intervals = _microLayersVisualData
                .SelectMany(layer => layer.MotionIntervalList)
                .ToArray();

            var motions = _microLayersVisualData
                .SelectMany(layer => layer.Motions)
                .ToArray();

            SimToolpath = new Toolpath(motions, 0);

            CheckIfLinesAreConsective(intervals);
            CheckIfItemsAreInCorrectLayer(motions);
            CheckIfToolpathIsValid(SimToolpath);

            // Creation of print simulation mesh
            PrintSimulationMesh = new PrintSimulationMesh(SimToolpath, intervals, Styles, Plane.XY, 0.05f);
            PrintSimulationMesh.Selectable = false;
            PrintSimulationMesh.Visible = isVisible;

            // Adding the geometry to the scene
            _auraViewportManager.AddEntity(PrintSimulationMesh, BlockType.ToolPathSimulator.ToString());
            List<BlockReference> nonMotionBlocks = _microLayersVisualData.SelectMany(layer => layer.CodeBlockNonMotionList.BlockReferenceList)
                .ToList();

            // Markers start in the same state as the simulation mesh, so both belong to the blocks
            // view.
            nonMotionBlocks.ForEach(blockRef => blockRef.Visible = isVisible);
            _auraViewportManager.AddEntityRange(nonMotionBlocks);

            // Must follow the mesh creation, because it reapplies the stored per-style visibility
            // to the new mesh.
            UpdatePrintSimLayers();
        }

        private void AddGeometryEntities(bool isVisible)
        {
            foreach (KeyValuePair<int, FastCheckLayerData> kvp in _layerDataDict)
            {
                AddEntities(kvp.Value.GeometryTpList, isVisible);
            }
        }

        private void ChangeGeometriesVisibility(bool isVisible)
        {
            // The lists hold references to entities already in the scene, so toggling visibility
            // through them changes what the viewport draws.
            var test = _layerDataDict.Values
                            .Select(v => v.GeometryTpList);
            foreach (var list in test)
            {
                if (isVisible)
                {
                    ShowEntities(list);
                }
                else
                {
                    HideEntities(list);
                }
            }
        }

        private void ChangeBlocksVisibility(bool isVisible)
        {
            var test = _layerDataDict.Values
                            .Select(v => v.NonMotionList);
            foreach (var list in test)
            {
                if (isVisible)
                {
                    ShowEntities(list);
                }
                else
                {
                    HideEntities(list);
                }
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Removes each layer by its Name, then clears the list. Later calls to UpdateLayerColor
        /// and UpdateLayerVisibility then find no match and return early.
        /// </summary>
        public void DisposeGeometryLayers()
        {
            if (_geometryLayers == null) return;
            foreach (LayerGeometryEntity layer in _geometryLayers)
            {
                _auraViewportManager.RemoveLayer(layer.Name);
            }

            _geometryLayers.Clear();
            _auraViewportManager.RerenderLayout(true);
        }

        /// <summary>
        /// Removes each marker layer by Name and clears the list. UpdateLayerVisibility(string)
        /// then returns early, but UpdateBlockLayerColor still passes its name to the viewport,
        /// because the list itself is not null.
        /// </summary>
        public void DisposeBlockLayers()
        {
            if (_blockLayers == null) return;
            foreach (LayerCodeEntity layer in _blockLayers)
            {
                _auraViewportManager.RemoveLayer(layer.Name);
            }

            _blockLayers.Clear();
            _auraViewportManager.RerenderLayout(true);
        }

        #endregion

        #region HornSimulation 

        /// <summary>
        /// Micro layer indices are 1-based while the mesh's layers are 0-based, hence the - 1.
        /// </summary>
        public int GetStepsCount(int microLayerIndex) => PrintSimulationMesh.LayerStepsCount(microLayerIndex - 1);
        // retrieves the index of the current simulation step
        public int GetCurrentStepIndex(int microLayerIndex, int currentStep)
        {
            var layerInterval = PrintSimulationMesh.MotionsByLayer[microLayerIndex - 1];
            // currentStep is 1-based within the layer. For example, a layer whose motions start at
            // 120 gives 120 for step 1 and 124 for step 5.
            return layerInterval.Start + currentStep - 1;
        }

        #endregion

        /// <summary>
        /// A value type, but its lists are shared references, so copies of an entry still reach the
        /// same scene entities.
        /// </summary>
        public struct FastCheckLayerData
        {
            public int LayerNum { get; set; }
            public List<Toolpath> GeometryTpList { get; set; }
            public List<BlockReference> NonMotionList { get; set; }
        }
    }
}

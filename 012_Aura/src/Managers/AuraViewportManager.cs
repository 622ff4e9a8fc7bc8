using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using Aura.CORE;
using Aura.GuiModels.Enums;
using Aura.Managers.Model;
using devDept;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;

namespace Aura.Managers
{
    /// <summary>
    /// Drives the viewport for the view models and managers: what the scene holds (entities,
    /// blocks, layers), what is shown and selected, the mouse action, views, lights and display
    /// mode, background work, and the conversion of the shown entities into meshes and STL.
    /// </summary>
    public class AuraViewportManager
    {
        private readonly AuraViewportLayout _viewportLayout;
        private readonly ModelManager _modelManager;
        private readonly Dictionary<WorkUnit, WorkerType> _runningWork = new Dictionary<WorkUnit, WorkerType>();
        private List<EntityAssembly> _parts = new List<EntityAssembly>();
        private List<Entity> _partEntities = new List<Entity>();

        public AuraViewportManager(AuraViewportLayout viewportLayout, ModelManager modelManager)
        {
            _viewportLayout = viewportLayout;
            _modelManager = modelManager;
            _viewportLayout.WorkCompleted += OnWorkCompleted;
            _modelManager.Models.CollectionChanged += OnModelsChanged;
        }

        /// <summary>
        /// The scene holds each part's entity and its masks' entities while the part is in the
        /// model manager's models; each part's masks are followed as they are added and removed.
        /// </summary>
        private void OnModelsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            _parts.ForEach(a => a.MaskRulesExt.CollectionChanged -= OnMasksChanged);
            _parts = _modelManager.Models.ToList();
            _parts.ForEach(a => a.MaskRulesExt.CollectionChanged += OnMasksChanged);
            OnMasksChanged(sender, e);
        }

        private void OnMasksChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RemoveEntityRange(_partEntities);
            _partEntities = _parts.SelectMany(a => a.MaskRulesExt.Select(m => m.EntityModel.Entity).Prepend(a.EntityModel.Entity)).ToList();
            _viewportLayout.Entities.AddRange(_partEntities);
            _viewportLayout.Invalidate();
        }

        /// <summary>
        /// Raised when a work unit given to AddWorkUnit has finished, with the kind it was given.
        /// </summary>
        public event Action<WorkUnit, WorkerType> WorkCompleted;

        /// <summary>
        /// The outline of the printer's build plate, set by whoever knows the printer; shown by
        /// CreatePlatformFrame and taken away by RemovePlatformFrame.
        /// </summary>
        public Entity PlatformFrame { get; set; }

        /// <summary>
        /// True while the scene shows the models (the standard view), false while it shows
        /// something else, such as the G-code preview.
        /// </summary>
        public bool IsStandardView { get; private set; } = true;

        /// <summary>
        /// True while the mouse draws on the models instead of moving the camera.
        /// </summary>
        public bool IsDrawningMode { get; private set; }

        /// <summary>
        /// The triangle mesh of an entity; null when the entity is not a mesh.
        /// </summary>
        public static Mesh GetMesh(Entity entity)
        {
            return entity as Mesh;
        }

        /// <summary>
        /// The entity as binary STL.
        /// </summary>
        public byte[] SaveToStlAsByteArrayBinary(Entity entity)
        {
            using (var stream = new MemoryStream())
            {
                new WriteSTL(new WriteParams(new List<Entity> { entity }, _viewportLayout.Layers, null, false), stream, false).DoWork();
                return stream.ToArray();
            }
        }

        public void SetActionMode(actionType action)
        {
            _viewportLayout.ActionMode = action;
        }

        /// <summary>
        /// Drawing takes the mouse, so no camera action stays in force while it is on.
        /// </summary>
        public void SetDrawningMode(bool isDrawningMode)
        {
            IsDrawningMode = isDrawningMode;
            if (isDrawningMode)
                _viewportLayout.ActionMode = actionType.None;
        }

        public void PrevView()
        {
            _viewportLayout.PreviousView();
        }

        public void NextView()
        {
            _viewportLayout.NextView();
        }

        /// <summary>
        /// Turns the camera to the 3D (isometric) view and fits it to the scene. The toolbar's
        /// reset passes null; the entity is not used.
        /// </summary>
        public void CameraTo3D(Entity entity)
        {
            _viewportLayout.SetView(viewType.Isometric);
            _viewportLayout.ZoomFit();
        }

        public void ZoomFit()
        {
            _viewportLayout.ZoomFit();
        }

        public void SetVisibilityForLabels(bool isVisible)
        {
            _viewportLayout.LabelsVisible = isVisible;
        }

        /// <summary>
        /// Switches between the rendered models and their triangles.
        /// </summary>
        public void ChangeDisplayMode()
        {
            _viewportLayout.DisplayMode = _viewportLayout.DisplayMode == displayType.Rendered ? displayType.Wireframe : displayType.Rendered;
        }

        public void AddBlock(Block block)
        {
            _viewportLayout.Blocks.Add(block);
        }

        public void AddLayer(Layer layer)
        {
            _viewportLayout.Layers.Add(layer);
        }

        public void RemoveLayer(string layerName)
        {
            _viewportLayout.Layers.Remove(layerName);
        }

        public void UpdateLayerColor(string layerName, Color color)
        {
            _viewportLayout.Layers[layerName].Color = color;
        }

        /// <summary>
        /// Shows or hides the layer; the scene is redrawn at once only while the code view, whose
        /// layers these are, is open.
        /// </summary>
        public void UpdateLayerVisibility(string layerName, bool isVisible, bool isInCodeView)
        {
            _viewportLayout.Layers[layerName].Visible = isVisible;
            if (isInCodeView)
                RerenderLayout();
        }

        /// <summary>
        /// Adds an entity drawn over the scene without being part of it.
        /// </summary>
        public void AddTempEntities(Entity entity)
        {
            _viewportLayout.TempEntities.Add(entity);
        }

        public void AddEntity(Entity entity, string layerName)
        {
            entity.LayerName = layerName;
            _viewportLayout.Entities.Add(entity);
        }

        public void AddEntityRange(IEnumerable<Entity> entities)
        {
            _viewportLayout.Entities.AddRange(entities);
        }

        public void RemoveEntityRange(IEnumerable<Entity> entities)
        {
            var removed = new HashSet<Entity>(entities);
            _viewportLayout.Entities.RemoveAll(removed.Contains);
        }

        public void RegenEntities()
        {
            _viewportLayout.Entities.Regen();
        }

        /// <summary>
        /// Redraws the viewport, after rebuilding the entities' drawing data when regen is set.
        /// </summary>
        public void RerenderLayout(bool regen = false)
        {
            if (regen)
                RegenEntities();
            _viewportLayout.Invalidate();
        }

        /// <summary>
        /// Runs the work unit in the background; WorkCompleted tells when it is done.
        /// </summary>
        public void AddWorkUnit(WorkUnit workUnit, WorkerType workerType)
        {
            _runningWork[workUnit] = workerType;
            _viewportLayout.StartWork(workUnit);
        }

        private void OnWorkCompleted(object sender, WorkCompletedEventArgs e)
        {
            if (_runningWork.Remove(e.WorkUnit, out var workerType))
                WorkCompleted?.Invoke(e.WorkUnit, workerType);
        }

        public List<Entity> GetSelectedMeshEntityList()
        {
            return _viewportLayout.Entities.Where(e => e is Mesh && e.Selected).ToList();
        }

        public List<Entity> GetVisibleMeshEntityList()
        {
            return _viewportLayout.Entities.Where(e => e is Mesh && e.Visible).ToList();
        }

        public void SetVisibility(Entity entity, bool isVisible)
        {
            entity.Visible = isVisible;
        }

        public void SetSelection(Entity entity, bool isSelected)
        {
            entity.Selected = isSelected;
        }

        public void SetVisibilityForAll(bool isVisible)
        {
            foreach (var entity in _viewportLayout.Entities)
                entity.Visible = isVisible;
        }

        /// <summary>
        /// Deselects every entity of the scene and every part.
        /// </summary>
        public void DeselectAllItems()
        {
            foreach (var entity in _viewportLayout.Entities)
                entity.Selected = false;
            foreach (var model in _modelManager.Models)
                model.IsSelected = false;
        }

        /// <summary>
        /// Deselects the masks of every part.
        /// </summary>
        public void DeselectAllMasks()
        {
            foreach (var mask in _modelManager.Models.SelectMany(a => a.MaskRulesExt))
            {
                mask.IsSelected = false;
                mask.EntityModel.Entity.Selected = false;
            }
        }

        public void SetLightsStatus(int light, bool isActive)
        {
            _viewportLayout.Lights[light].Active = isActive;
        }

        public void DoShadows(bool doShadows)
        {
            _viewportLayout.Shadows = doShadows;
        }

        /// <summary>
        /// The scene shows the models: the layers after the first (the models'), which the code
        /// viewer adds, are hidden.
        /// </summary>
        public void GoToStandardView()
        {
            IsStandardView = true;
            SetCodeLayersVisibility(false);
        }

        /// <summary>
        /// The scene shows the code viewer's layers again.
        /// </summary>
        public void GoToNonStandardView()
        {
            IsStandardView = false;
            SetCodeLayersVisibility(true);
        }

        private void SetCodeLayersVisibility(bool isVisible)
        {
            foreach (var layer in _viewportLayout.Layers.Skip(1))
                layer.Visible = isVisible;
            _viewportLayout.Invalidate();
        }

        public void CreatePlatformFrame()
        {
            if (PlatformFrame != null && !_viewportLayout.Entities.Contains(PlatformFrame))
                _viewportLayout.Entities.Add(PlatformFrame);
        }

        public void RemovePlatformFrame()
        {
            _viewportLayout.Entities.Remove(PlatformFrame);
        }
    }
}

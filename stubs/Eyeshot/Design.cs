// Stands in for devDept Eyeshot's model space and layers (a CAD library and viewer, not served):
// a Design holds entities, blocks and a collection of named layers that starts with one layer,
// the mouse action in force, the display mode and the views shown. Nothing is drawn. In the Windows
// build, Control/Design.cs makes the Design a WPF control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Drawing;
using devDept.Eyeshot.Entities;

namespace devDept.Eyeshot
{
    public class Layer
    {
        public string Name { get; }

        /// <summary>
        /// Colour of the entities on the layer that take their colour from it.
        /// </summary>
        public Color Color { get; set; }

        public float LineWeight { get; set; }

        /// <summary>
        /// Whether the entities on the layer are shown.
        /// </summary>
        public bool Visible { get; set; } = true;

        public Layer(string name)
        {
            Name = name;
        }

        public Layer(string name, Color color)
        {
            Name = name;
            Color = color;
        }
    }

    /// <summary>
    /// Layers keyed by name.
    /// </summary>
    public class LayerKeyedCollection : KeyedCollection<string, Layer>
    {
        public LayerKeyedCollection(params Layer[] layers)
        {
            foreach (var layer in layers)
                Add(layer);
        }

        protected override string GetKeyForItem(Layer item)
        {
            return item.Name;
        }
    }
}

namespace devDept.Eyeshot
{
    /// <summary>
    /// What a drag of the mouse does in the viewport.
    /// </summary>
    public enum actionType
    {
        None,
        Magnifier,
        ZoomWindow,
        Zoom,
        Pan,
        Rotate
    }

    /// <summary>
    /// How entities are drawn.
    /// </summary>
    public enum displayType
    {
        Rendered,
        Wireframe
    }

    /// <summary>
    /// The entities of a design.
    /// </summary>
    public class EntityList : List<Entity>
    {
        /// <summary>
        /// Rebuilds the drawing data of every entity; nothing is tessellated here, so the
        /// tolerance does not matter.
        /// </summary>
        public void Regen()
        {
            foreach (var entity in this)
                entity.Regen(0);
        }
    }

    /// <summary>
    /// One of the viewport's lights.
    /// </summary>
    public class Light
    {
        public bool Active { get; set; } = true;
    }

    public class WorkCompletedEventArgs : EventArgs
    {
        public WorkUnit WorkUnit { get; }

        public WorkCompletedEventArgs(WorkUnit workUnit)
        {
            WorkUnit = workUnit;
        }
    }

    /// <summary>
    /// A direction the camera looks from.
    /// </summary>
    public enum viewType
    {
        Isometric
    }
}

namespace devDept.Eyeshot.Control
{
    public partial class Design
    {
        private readonly List<viewType> _views = new List<viewType>();
        private int _currentView = -1;

        public EntityList Entities { get; } = new EntityList();

        /// <summary>
        /// Entities drawn over the scene without being part of it.
        /// </summary>
        public List<Entity> TempEntities { get; } = new List<Entity>();

        /// <summary>
        /// The eight lights of the viewport, all on at the start.
        /// </summary>
        public Light[] Lights { get; } = { new Light(), new Light(), new Light(), new Light(), new Light(), new Light(), new Light(), new Light() };

        public bool Shadows { get; set; } = true;

        public LayerKeyedCollection Layers { get; } = new LayerKeyedCollection(new Layer("Default"));

        public BlockKeyedCollection Blocks { get; } = new BlockKeyedCollection();

        public actionType ActionMode { get; set; }

        public displayType DisplayMode { get; set; }

        /// <summary>
        /// Whether the labels in the viewport are shown.
        /// </summary>
        public bool LabelsVisible { get; set; } = true;

        /// <summary>
        /// The view shown, from the views set by SetView and walked by PreviousView and NextView.
        /// </summary>
        public viewType? View => _currentView < 0 ? (viewType?)null : _views[_currentView];

        /// <summary>
        /// Shows the view and puts it after the current one in the list of views shown, dropping
        /// those that came after.
        /// </summary>
        public void SetView(viewType view)
        {
            _views.RemoveRange(_currentView + 1, _views.Count - _currentView - 1);
            _views.Add(view);
            _currentView = _views.Count - 1;
        }

        public void PreviousView()
        {
            if (_currentView > 0)
                _currentView--;
        }

        public void NextView()
        {
            if (_currentView < _views.Count - 1)
                _currentView++;
        }

        /// <summary>
        /// Fits the camera to the visible entities; nothing is drawn here, so there is no camera
        /// to move.
        /// </summary>
        public void ZoomFit()
        {
        }

        /// <summary>
        /// Redraws the viewport; nothing is drawn here.
        /// </summary>
        public void Invalidate()
        {
        }

        /// <summary>
        /// A picture of the viewport at the given size; nothing is drawn here, so it is blank.
        /// </summary>
        public Bitmap RenderToBitmap(Size size)
        {
            return new Bitmap(size.Width, size.Height);
        }

        /// <summary>
        /// Raised on the starting thread when a work unit has run to its end or was cancelled.
        /// </summary>
        public event EventHandler<WorkCompletedEventArgs> WorkCompleted;

        /// <summary>
        /// Runs the work unit on a background worker that reports progress and can be cancelled.
        /// </summary>
        public void StartWork(WorkUnit workUnit)
        {
            var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            worker.DoWork += (sender, args) => workUnit.DoWork(worker, args);
            worker.RunWorkerCompleted += (sender, args) =>
            {
                worker.Dispose();
                WorkCompleted?.Invoke(this, new WorkCompletedEventArgs(workUnit));
            };
            worker.RunWorkerAsync();
        }
    }
}

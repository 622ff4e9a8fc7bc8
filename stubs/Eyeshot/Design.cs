// Stands in for devDept Eyeshot's model space and layers (a CAD library and viewer, not served):
// a Design holds entities and a collection of named layers that starts with one layer. Nothing
// is drawn.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using devDept.Eyeshot.Entities;

namespace devDept.Eyeshot
{
    public class Layer
    {
        public string Name { get; }

        public Layer(string name)
        {
            Name = name;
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

namespace devDept.Eyeshot.Control
{
    public class Design
    {
        public List<Entity> Entities { get; } = new List<Entity>();

        public LayerKeyedCollection Layers { get; } = new LayerKeyedCollection(new Layer("Default"));
    }
}

// Stands in for devDept Eyeshot's blocks (a CAD library, not served): a named group of entities,
// and the collection of blocks keyed by name. Only the members the callers use.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using devDept.Eyeshot.Entities;

namespace devDept.Eyeshot
{
    public class Block
    {
        public string Name { get; }

        public List<Entity> Entities { get; } = new List<Entity>();

        public Block(string name)
        {
            Name = name;
        }
    }

    public class BlockKeyedCollection : KeyedCollection<string, Block>
    {
        protected override string GetKeyForItem(Block item)
        {
            return item.Name;
        }
    }
}

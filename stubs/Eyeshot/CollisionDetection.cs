// Stands in for devDept Eyeshot's collision check between entities (a CAD library, not served):
// only what its one subclass uses, the two base constructors and the check-method type. No
// caller runs a check, so none is written.
using System.Collections.Generic;
using devDept.Eyeshot.Entities;

namespace devDept.Eyeshot
{
    /// <summary>
    /// How the check is made; the callers only pass the default.
    /// </summary>
    public enum collisionCheckType
    {
    }

    public class CollisionDetection
    {
        public CollisionDetection(IList<Entity> list1, IList<Entity> list2, BlockKeyedCollection blocksCollection, bool firstOnly, collisionCheckType checkMethod, int maxTrianglesNumForOctreeNode)
        {
        }

        public CollisionDetection(IList<Entity> list, BlockKeyedCollection blocksCollection, bool firstOnly, collisionCheckType checkMethod, int maxTrianglesNumForOctreeNode)
        {
        }
    }
}

/*
 * Extends the Eyeshot collision check so that it also carries a session model. Both constructors
 * pass the entities, blocks and check options through to the base unchanged and keep the session.
 * The table size properties read the session's printer print-area totals each time they are
 * called.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using SettingsDB.Models;
using SettingsDB.ValueGeneric;
using System.Collections.Generic;

namespace Aura.Managers
{
    public class MyCollisitionDetection : CollisionDetection
    {
        /// <summary>
        /// Nothing is cached, so these values follow the printer's current settings. A null session
        /// or printer throws here, not at construction.
        /// </summary>
        public double TableWidth => Session.Printer.AreaSizeX.Total;

        public double TableLength => Session.Printer.AreaSizeY.Total;

        public double TableHeight => Session.Printer.AreaSizeZ.Total;

        public ISessionModel Session { get; private set; }

        public MyCollisitionDetection(IList<Entity> list1, IList<Entity> list2, BlockKeyedCollection blocksCollection, ISessionModel session, bool firstOnly = true, collisionCheckType checkMethod = default(collisionCheckType), int maxTrianglesNumForOctreeNode = 0) : base(list1, list2, blocksCollection, firstOnly, checkMethod, maxTrianglesNumForOctreeNode)
        {
            Session = session;
        }
        /// <summary>
        /// Takes a single entity list instead of two separate lists.
        /// </summary>
        public MyCollisitionDetection(IList<Entity> list, BlockKeyedCollection blocksCollection, ISessionModel session, bool firstOnly = true, collisionCheckType collisionCheckMethod = default(collisionCheckType), int maxTrianglesNumForOctreeNode = 0) : base(list, blocksCollection, firstOnly, collisionCheckMethod, maxTrianglesNumForOctreeNode)
        {
            Session = session;
        }
    }
}

/*
 * Marks a change of entity type in the block stream, holding one EntityType value that cannot
 * change after construction.
 */
using Aura.Models.Enums;

namespace Aura.Engine.PostProcessor.Blocks
{
    public class CurrentEntityType : PPBlock
    {
        #region Private fields

        private readonly EntityType _entityType;

        #endregion

        #region Public properties

        public EntityType EntityType => _entityType;

        #endregion

        #region ctor

        public CurrentEntityType(EntityType entityType) => _entityType = entityType;

        #endregion
    }

}

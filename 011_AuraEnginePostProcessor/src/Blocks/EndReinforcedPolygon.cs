/*
 * Marker block without data that closes a reinforced polygon section.
 */
namespace Aura.Engine.PostProcessor.Blocks
{
    public class EndReinforcedPolygon : PPBlock
    {
        #region ctor

        public EndReinforcedPolygon() { }

        #endregion


    }
}

/*
 * Block that records the length of a reinforced polygon; it adds no duration of its own.
 */
namespace Aura.Engine.PostProcessor.Blocks
{
	public class StartReinforcedPolygon : PPBlock
	{
		private readonly double _polygonLength;

		public double PolygonLength => _polygonLength;

		public StartReinforcedPolygon(double polygonLength)
		{
			_polygonLength = polygonLength;
		}
	}
}

/*
 * Marker block with no data of its own; it takes zero seconds through the base class.
 */
namespace Aura.Engine.PostProcessor.Blocks
{
	public class Unparking : PPBlock
	{
	}
}

/*
 * Marker block with no fields; it takes zero seconds through the base class.
 */
using System.Diagnostics.CodeAnalysis;

namespace Aura.Engine.PostProcessor.Blocks
{
	[ExcludeFromCodeCoverage]
	[SuppressMessage("Roslynator", "RCS1102:Make class static")]
	public class SetAbsolutePositioning : PPBlock
	{
	}
}

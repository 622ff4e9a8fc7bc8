/*
 * Marker block with no fields; it takes zero seconds through the base class.
 */
using System.Diagnostics.CodeAnalysis;

namespace Aura.Engine.PostProcessor.Blocks
{
	[SuppressMessage("Roslynator", "RCS1102:Make class static")]
	[ExcludeFromCodeCoverage]
	public class SetUnitsToMM : PPBlock
	{
	}
}

/*
 * Block that carries a slot index together with a feeder type; it adds no duration of its own.
 */
using Aura.Models.Enums;

namespace Aura.Engine.PostProcessor.Blocks
{
	public class ResetExtrusion : SlotIndexBlock
	{
		private readonly FeederType _feederType;

		public FeederType FeederType => _feederType;

		public ResetExtrusion(int slotIndex, FeederType feederType)
			: base(slotIndex)
		{
			_feederType = feederType;
		}
	}
}

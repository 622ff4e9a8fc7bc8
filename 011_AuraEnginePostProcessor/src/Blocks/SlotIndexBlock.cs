/*
 * Base block for operations tied to a slot index; the index has a public setter, so it can change
 * after construction.
 */
namespace Aura.Engine.PostProcessor.Blocks
{
	public class SlotIndexBlock : PPBlock
	{
		private int _slotIndex;

		public int SlotIndex
		{
			get
			{
				return _slotIndex;
			}
			set
			{
				_slotIndex = value;
			}
		}

		/// <summary>
		/// Leaves the slot index at its default of 0.
		/// </summary>
		protected SlotIndexBlock()
		{
		}

		protected SlotIndexBlock(int slotIndex)
		{
			SlotIndex = slotIndex;
		}
	}
}

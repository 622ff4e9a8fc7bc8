/*
 * Abstract base for every post-processor block, recording which code lines the block spans and
 * giving it a duration. Both indexes stay -1 until SetCodeLinesIndexes is called.
 */
namespace Aura.Engine.PostProcessor.Blocks
{
	public abstract class PPBlock
	{
		public int CodeLineStartIndex { get; private set; } = -1;


		public int CodeLineEndIndex { get; private set; } = -1;


		/// <summary>
		/// Blocks that do not override this count as taking no time.
		/// </summary>
		public virtual double GetSeconds()
		{
			return 0.0;
		}

		public void SetCodeLinesIndexes(int startIndex, int endIndex)
		{
			CodeLineStartIndex = startIndex;
			CodeLineEndIndex = endIndex;
		}
	}
}

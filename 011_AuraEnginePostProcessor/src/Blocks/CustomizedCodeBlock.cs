/*
 * Holds a piece of custom code text together with the range of code lines it covers.
 */
namespace Aura.Engine.PostProcessor.Blocks
{
	public class CustomizedCodeBlock : PPBlock
	{
		private string _customizedCode;

		public string CustomizedCode
		{
			get
			{
				return _customizedCode;
			}
			private set
			{
				_customizedCode = value;
			}
		}

		public CustomizedCodeBlock(string customizedCode, int startIndex, int endIndex = -1)
		{
			CustomizedCode = customizedCode;
			if (endIndex == -1)
			{
				SetCodeLinesIndexes(startIndex, startIndex);
			}
			else
			{
				SetCodeLinesIndexes(startIndex, endIndex);
			}
		}
	}
}

/*
 * Block that carries a coordinate mode, which subclasses may change through the protected setter.
 */
using Aura.Models.Enums;

namespace Aura.Engine.PostProcessor.Blocks
{
	public class SetExtruderMode : PPBlock
	{
		private CoordinateMode _mode;

		public CoordinateMode Mode
		{
			get
			{
				return _mode;
			}
			protected set
			{
				_mode = value;
			}
		}

		public SetExtruderMode(CoordinateMode mode)
		{
			Mode = mode;
		}
	}
}

using Aura.Models.Enums;

namespace Aura.Models.Entities.Total {
	/// <summary>
	/// Effective printer settings that the print-time planner reads: each value is the override
	/// when it is set, otherwise the printer's default, fixed once at construction.
	/// </summary>
	public class PrinterTotal {
		#region Getters

		public KinematicsType KinematicsType { get; }
		public int BlocksBufferSize { get; }

		public double DefaultAccelerationRetract { get; }
		public double DefaultAccelerationX { get; }
		public double DefaultAccelerationY { get; }
		public double DefaultAccelerationZ { get; }
		public double DefaultAccelerationE { get; }

		public double DefaultJerkX { get; }
		public double DefaultJerkY { get; }
		public double DefaultJerkZ { get; }
		public double DefaultJerkE { get; }
		#endregion
		/// <summary>
		/// Leaves every property at its type default, for derived types.
		/// </summary>
		protected PrinterTotal() { }
		public PrinterTotal(Printer printer) {
			KinematicsType = printer.KinematicsTypeOver ?? printer.KinematicsType;
			BlocksBufferSize = printer.BlocksBufferSizeOver ?? printer.BlocksBufferSize;

			DefaultAccelerationRetract = printer.DefaultAccelerationRetractOver ?? printer.DefaultAccelerationRetract;
			DefaultAccelerationX = printer.DefaultAccelerationXOver ?? printer.DefaultAccelerationX;
			DefaultAccelerationY = printer.DefaultAccelerationYOver ?? printer.DefaultAccelerationY;
			DefaultAccelerationZ = printer.DefaultAccelerationZOver ?? printer.DefaultAccelerationZ;
			DefaultAccelerationE = printer.DefaultAccelerationEOver ?? printer.DefaultAccelerationE;

			DefaultJerkX = printer.DefaultJerkXOver ?? printer.DefaultJerkX;
			DefaultJerkY = printer.DefaultJerkYOver ?? printer.DefaultJerkY;
			DefaultJerkZ = printer.DefaultJerkZOver ?? printer.DefaultJerkZ;
			DefaultJerkE = printer.DefaultJerkEOver ?? printer.DefaultJerkE;
		}
	}
}

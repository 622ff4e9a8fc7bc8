using System;
using Aura.Models.Enums;
using Aura.Models.Limits;

namespace Aura.Models.Entities {
	/// <summary>
	/// Printer settings set: the motion values that PrinterTotal resolves. Each value X has a partner
	/// XOver that is null when there is no override.
	/// </summary>
	public class Printer : ISetting {
		/// <summary>
		/// Builds a new set with a fresh Guid and fills each base value from the DefaultValue of
		/// the matching PrinterLimits entry; every override is left null.
		/// </summary>
		public static Printer Create() {
			var limits = new PrinterLimits();
			return new Printer(Guid.NewGuid()) {
				KinematicsType = limits.KinematicsType.DefaultValue,
				BlocksBufferSize = limits.BlocksBufferSize.DefaultValue,
				DefaultAccelerationRetract = limits.DefaultAccelerationRetract.DefaultValue,
				DefaultAccelerationX = limits.DefaultAccelerationX.DefaultValue,
				DefaultAccelerationY = limits.DefaultAccelerationY.DefaultValue,
				DefaultAccelerationZ = limits.DefaultAccelerationZ.DefaultValue,
				DefaultAccelerationE = limits.DefaultAccelerationE.DefaultValue,
				DefaultJerkX = limits.DefaultJerkX.DefaultValue,
				DefaultJerkY = limits.DefaultJerkY.DefaultValue,
				DefaultJerkZ = limits.DefaultJerkZ.DefaultValue,
				DefaultJerkE = limits.DefaultJerkE.DefaultValue
			};
		}

		private readonly Guid _id;

		public virtual Guid Id => _id;

		public virtual KinematicsType KinematicsType { get; set; }
		public virtual KinematicsType? KinematicsTypeOver { get; set; }

		public virtual int BlocksBufferSize { get; set; }
		public virtual int? BlocksBufferSizeOver { get; set; }

		public virtual double DefaultAccelerationRetract { get; set; }
		public virtual double? DefaultAccelerationRetractOver { get; set; }

		public virtual double DefaultAccelerationX { get; set; }
		public virtual double? DefaultAccelerationXOver { get; set; }

		public virtual double DefaultAccelerationY { get; set; }
		public virtual double? DefaultAccelerationYOver { get; set; }

		public virtual double DefaultAccelerationZ { get; set; }
		public virtual double? DefaultAccelerationZOver { get; set; }

		public virtual double DefaultAccelerationE { get; set; }
		public virtual double? DefaultAccelerationEOver { get; set; }

		public virtual double DefaultJerkX { get; set; }
		public virtual double? DefaultJerkXOver { get; set; }

		public virtual double DefaultJerkY { get; set; }
		public virtual double? DefaultJerkYOver { get; set; }

		public virtual double DefaultJerkZ { get; set; }
		public virtual double? DefaultJerkZOver { get; set; }

		public virtual double DefaultJerkE { get; set; }
		public virtual double? DefaultJerkEOver { get; set; }

		protected Printer() { }

		private Printer(Guid id) { _id = id; }
	}
}

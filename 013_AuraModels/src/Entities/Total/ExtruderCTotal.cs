
/*
 * Resolves an ExtruderC into a fixed set of effective values, taking each ...Over field when it is
 * non-null and the base field otherwise. It uses the same snapshot and virtual-getter pattern as
 * the composite total.
 */
namespace Aura.Models.Entities.Total {
	public class ExtruderCTotal {
		#region Getters

		public string Name { get; }

		public double OffsetX { get; }
		public double OffsetY { get; }
		public double OffsetZ { get; }

		public virtual double CutDistance { get; }
		public double FiberRestartLength { get; }
		public double HeatupSpeed { get; }

		public int FanIndex { get; }
		public bool HasFan { get; }

		public virtual string CutCode { get; }

		public virtual double NozzleContantRadius { get; }
		public virtual double NozzleContactRadiusExtended { get; }
		#endregion
		/// <summary>
		/// Leaves every value at its default, for subclasses that supply the virtual getters
		/// themselves.
		/// </summary>
		protected ExtruderCTotal() { }
		public ExtruderCTotal(ExtruderC extruder) {
			Name = extruder.NameOver ?? extruder.Name;
			OffsetX = extruder.OffsetXOver ?? extruder.OffsetX;
			OffsetY = extruder.OffsetYOver ?? extruder.OffsetY;
			OffsetZ = extruder.OffsetZOver ?? extruder.OffsetZ;
			CutDistance = extruder.CutDistanceOver ?? extruder.CutDistance;
			FiberRestartLength = extruder.FiberRestartLengthOver ?? extruder.FiberRestartLength;
			HeatupSpeed = extruder.HeatupSpeedOver ?? extruder.HeatupSpeed;
			FanIndex = extruder.FanIndexOver ?? extruder.FanIndex;
			HasFan = extruder.HasFanOver ?? extruder.HasFan;
			CutCode = extruder.CutCodeOver ?? extruder.CutCode;
			// The NozzleContactRadius pair is stored under the property NozzleContantRadius, so
			// readers must use that spelling.
			NozzleContantRadius = extruder.NozzleContactRadiusOver ?? extruder.NozzleContactRadius;
			NozzleContactRadiusExtended = extruder.NozzleContactRadiusExtendedOver ?? extruder.NozzleContactRadiusExtended;
		}
	}
}

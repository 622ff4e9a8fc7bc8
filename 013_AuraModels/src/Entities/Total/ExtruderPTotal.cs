
/*
 * Captures the effective settings of an ExtruderP once, at construction: each property takes the
 * extruder's non-null override or else its base value. NozzleDiameter and HeatupSpeed are virtual,
 * so subclasses built through the protected constructor can replace them.
 */
namespace Aura.Models.Entities.Total {
	public class ExtruderPTotal {
		#region Getters

		public string Name { get; }
		public double OffsetX { get; }
		public double OffsetY { get; }
		public double OffsetZ { get; }
		public virtual double NozzleDiameter { get; }
		public virtual double HeatupSpeed { get; }
		public bool HasFan { get; }
		public int FanIndex { get; }


		#endregion
		protected ExtruderPTotal() { }
		public ExtruderPTotal(ExtruderP extruder) {
			Name = extruder.NameOver ?? extruder.Name;
			OffsetX = extruder.OffsetXOver ?? extruder.OffsetX;
			OffsetY = extruder.OffsetYOver ?? extruder.OffsetY;
			OffsetZ = extruder.OffsetZOver ?? extruder.OffsetZ;
			NozzleDiameter = extruder.NozzleDiameterOver ?? extruder.NozzleDiameter;
			HeatupSpeed = extruder.HeatupSpeedOver ?? extruder.HeatupSpeed;
			HasFan = extruder.HasFanOver ?? extruder.HasFan;
			FanIndex = extruder.FanIndexOver ?? extruder.FanIndex;
		}
	}
}

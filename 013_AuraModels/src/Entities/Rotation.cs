/*
 * Holds a rotation as an axis vector and an angle in radians; both can be set.
 */
namespace Aura.Models.Entities {
	public class Rotation {
		private Point3D _axisVector;
		private double _angleRadians;
		public Point3D AxisVector { get => _axisVector; set => _axisVector = value; }
		public double AngleRadians { get => _angleRadians; set => _angleRadians = value; }
	}
}

using Aura.Models.Attributes;
using Aura.Models.Enums;
using Edition = LM.Enums.Edition;
using System.Xml.Serialization;
using Aura.Models.i18n;
using System.ComponentModel.DataAnnotations;

namespace Aura.Models.Limits
{
	/// <remarks>
	/// Public for serialization.
	/// </remarks>
	public class ExtruderPLimits
	{
		/// <summary>
		/// Unlike ExtruderCLimits, these fields are not readonly and every property has a setter.
		/// This lets a whole ValueInfo be replaced as well as read.
		/// </summary>
		private ValueInfo<string> name = new ValueInfo<string>(Edition.OPEN, Localization.Catalog.avw(33082));
		/// <summary>
		/// The offsets default to 0 with a range of -1000 to 1000. That is a tenth of the composite
		/// extruder's offset range.
		/// </summary>
		private ValueInfoLimit<double> offsetX = new ValueInfoLimit<double>(Edition.OPEN, 0, -1000, 1000);
		private ValueInfoLimit<double> offsetY = new ValueInfoLimit<double>(Edition.OPEN, 0, -1000, 1000);
		private ValueInfoLimit<double> offsetZ = new ValueInfoLimit<double>(Edition.OPEN, 0, -1000, 1000);
		/// <summary>
		/// The nozzle diameter defaults to 0.4 and is held between 0.1 and 4. Zero and negative
		/// diameters are outside the range.
		/// </summary>
		private ValueInfoLimit<double> nozzleDiameter = new ValueInfoLimit<double>(Edition.OPEN, 0.4, 0.1, 4);
		/// <summary>
		/// The lower bound of 0.1 keeps the heat-up rate positive.
		/// </summary>
		private ValueInfoLimit<double> heatupSpeed = new ValueInfoLimit<double>(Edition.OPEN, 0.8, 0.1, 100);
		private ValueInfo<bool> hasFan = new ValueInfo<bool>(Edition.OPEN, true);
		/// <summary>
		/// The fan index range of 0 to 255 matches the composite extruder's fan index.
		/// </summary>
		private ValueInfoLimit<int> fanIndex = new ValueInfoLimit<int>(Edition.OPEN, 0, 0, 255);

		/// <summary>
		/// Name of extruder/nozzle.
		/// </summary>
		public ValueInfo<string> Name { get { return this.name; } set { this.name = value; } }

		/// <summary>
		/// Offset in X axis, relative to first.
		/// </summary>
		public ValueInfoLimit<double> OffsetX { get { return this.offsetX; } set { this.offsetX = value; } }

		/// <summary>
		/// Offset in Y axis in mm, relative to first.
		/// </summary>
		public ValueInfoLimit<double> OffsetY { get { return this.offsetY; } set { this.offsetY = value; } }

		/// <summary>
		/// Offset in Z axis in mm, relative to first.
		/// </summary>
		public ValueInfoLimit<double> OffsetZ { get { return this.offsetZ; } set { this.offsetZ = value; } }

		/// <summary>
		/// Diameter of print nozzle.
		/// </summary>
		public ValueInfoLimit<double> NozzleDiameter { get { return this.nozzleDiameter; } set { this.nozzleDiameter = value; } }

		/// <summary>
		/// Heatup speed, per second.
		/// </summary>
		public ValueInfoLimit<double> HeatupSpeed { get { return this.heatupSpeed; } set { this.heatupSpeed = value; } }

		/// <summary>
		/// Determines whether extruder has a fan.
		/// </summary>
		public ValueInfo<bool> HasFan { get { return this.hasFan; } set { this.hasFan = value; } }

		/// <summary>
		/// Index fan on PrinterSettings to control for this extruder.
		/// </summary>
		public ValueInfoLimit<int> FanIndex { get { return this.fanIndex; } set { this.fanIndex = value; } }
	}
}

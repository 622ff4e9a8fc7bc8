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
	public class ExtruderCLimits
	{
		/// <summary>
		/// Every setting in this class is available in the OPEN edition only. The name default is a
		/// localized catalog string, so it follows the UI language.
		/// </summary>
		private readonly ValueInfo<string> name = new ValueInfo<string>(Edition.OPEN, Localization.Catalog.avw(33104));
		/// <summary>
		/// The arguments give the edition, the default of 0 and a range of -10000 to 10000. The
		/// composite offsets allow ten times the span of the plastic extruder's offsets of -1000 to
		/// 1000.
		/// </summary>
		private readonly ValueInfoLimit<double> offsetX = new ValueInfoLimit<double>(Edition.OPEN, 0, -10000, 10000);
		private readonly ValueInfoLimit<double> offsetY = new ValueInfoLimit<double>(Edition.OPEN, 0, -10000, 10000);
		private readonly ValueInfoLimit<double> offsetZ = new ValueInfoLimit<double>(Edition.OPEN, 0, -10000, 10000);
		/// <summary>
		/// The default of 40 lies inside the range of 1 to 1000. A zero cut distance is never
		/// accepted, unlike the restart length below, whose range starts at 0.
		/// </summary>
		private readonly ValueInfoLimit<double> cutDistance = new ValueInfoLimit<double>(Edition.OPEN, 40, 1, 1000);
		private readonly ValueInfoLimit<double> fiberRestartLength = new ValueInfoLimit<double>(Edition.OPEN, 42, 0, 1000);
		/// <summary>
		/// The lower bound of 0.1 keeps the heat-up rate positive. This default of 1 is higher than
		/// the plastic extruder's default of 0.8.
		/// </summary>
		private readonly ValueInfoLimit<double> heatupSpeed = new ValueInfoLimit<double>(Edition.OPEN, 1, 0.1, 100);
		/// <summary>
		/// The range of 0 to 255 fits a single byte index. The value only matters in combination
		/// with HasFan.
		/// </summary>
		private readonly ValueInfoLimit<int> fanIndex = new ValueInfoLimit<int>(Edition.OPEN, 0, 0, 255);
		private readonly ValueInfo<bool> hasFan = new ValueInfo<bool>(Edition.OPEN, true);
		/// <summary>
		/// The default cut code comes from the localized catalog. Per the property summary, %1 in
		/// it is replaced by the length parameter.
		/// </summary>
		private readonly ValueInfo<string> cutCode = new ValueInfo<string>(Edition.OPEN, Localization.Catalog.avw(33069));
		/// <summary>
		/// Both contact radii default to 1.2 within a range of 0 to 10. The extended variant is a
		/// separate setting, so changing one does not change the other.
		/// </summary>
		private readonly ValueInfoLimit<double> nozzleContactRadius = new ValueInfoLimit<double>(Edition.OPEN, 1.2, 0, 10);
		private readonly ValueInfoLimit<double> nozzleContactRadiusExtended = new ValueInfoLimit<double>(Edition.OPEN, 1.2, 0, 10);

		/// <summary>
		/// Name of extruder.
		/// </summary>
		public ValueInfo<string> Name { get { return this.name; } }

		/// <summary>
		/// Offset in X axis, relative to 0/0 of first extruder.
		/// </summary>
		public ValueInfoLimit<double> OffsetX { get { return this.offsetX; } }

		/// <summary>
		/// Offset of tool in Y axis, relative to 0/0 of first
		/// extruder.
		/// </summary>
		public ValueInfoLimit<double> OffsetY { get { return this.offsetY; } }

		/// <summary>
		/// Offset of tool in Z axis, relative to 0/0 of first
		/// extruder.
		/// </summary>
		public ValueInfoLimit<double> OffsetZ { get { return this.offsetZ; } }

		/// <summary>
		/// Default cutting distance for this extruder.
		/// </summary>
		public ValueInfoLimit<double> CutDistance { get { return this.cutDistance; } }

		/// <summary>
		/// Length to cut off from the end of the fibers after a knot,
		/// so that the filament can be threaded.
		/// </summary>
		public ValueInfoLimit<double> FiberRestartLength { get { return this.fiberRestartLength; } }

		/// <summary>
		/// Heatup speed, per second.
		/// </summary>
		public ValueInfoLimit<double> HeatupSpeed { get { return this.heatupSpeed; } }

		/// <summary>
		/// Index fan on PrinterSettings to control for this extruder.
		/// </summary>
		public ValueInfoLimit<int> FanIndex { get { return this.fanIndex; } }

		/// <summary>
		/// Determines whether this extruder has a fan.
		/// </summary>
		public ValueInfo<bool> HasFan { get { return this.hasFan; } }

		/// <summary>
		/// Code to execute for cutting, %1 is the length parameter.
		/// </summary>
		public ValueInfo<string> CutCode { get { return this.cutCode; } }

		/// <summary>
		/// Radius that defines the distance of the ToolPath when
		/// compared to the knot.
		/// </summary>
		public ValueInfoLimit<double> NozzleContactRadius { get { return this.nozzleContactRadius; } }

		/// <summary>
		/// <see cref="NozzleContactRadius"/> to use extended.
		/// </summary>
		public ValueInfoLimit<double> NozzleContactRadiusExtended { get { return this.nozzleContactRadiusExtended; } }
	}
}

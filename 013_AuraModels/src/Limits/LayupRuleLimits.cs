using Aura.Models.Attributes;
using Aura.Models.Enums;
using Edition = LM.Enums.Edition;
using System.Xml.Serialization;
using Aura.Models.i18n;
using System.ComponentModel.DataAnnotations;

namespace Aura.Models.Limits
{
	/// <summary>
	/// Defines limitations for a layup rule, per rule.
	/// </summary>
	/// <remarks>
	/// Public for serialization.
	/// </remarks>
	public class LayupRuleLimits
	{
		/// <summary>
		/// This is the only setting in the class limited to the OPEN edition. Every other setting
		/// here also lists NEAT and EXT.
		/// </summary>
		private ValueInfoLimit<int> inset0Count = new ValueInfoLimit<int>(Edition.OPEN, 2, 0, 10000);
		/// <summary>
		/// The plastic perimeter count defaults to 1 and may be 0, which allows no inset at all.
		/// The upper bound is 10000.
		/// </summary>
		private ValueInfoLimit<int> insetXPCount = new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 1, 0, 10000);
		/// <summary>
		/// Fiber perimeters and fiber infill both default to off. The fiber counts and pattern
		/// values below stay at their defaults until these flags are set.
		/// </summary>
		private ValueInfo<bool> generateFiberPerimeters = new ValueInfo<bool>(Edition.NEAT | Edition.EXT | Edition.OPEN, false);
		/// <summary>
		/// The outer and inner fiber inset counts both default to 2 and accept 0 to 10000.
		/// </summary>
		private ValueInfoLimit<int> insetFOuterCount = new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 2, 0, 10000);
		private ValueInfoLimit<int> insetFInnerCount = new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 2, 0, 10000);
		private ValueInfoLimit<int> insetXPOuterWithFiberCount = new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 1, 0, 10000);
		private ValueInfoLimit<int> insetXPInnerWithFiberCount = new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 1, 0, 10000);
		private ValueInfo<bool> generateFiberInfill = new ValueInfo<bool>(Edition.NEAT | Edition.EXT | Edition.OPEN, false);
		/// <summary>
		/// CELLULAR_ISOGRID is the default fiber pattern. Only the settings belonging to the
		/// selected pattern apply.
		/// </summary>
		private ValueInfo<FiberInfillType> infillFType = new ValueInfo<FiberInfillType>(Edition.NEAT | Edition.EXT | Edition.OPEN, FiberInfillType.CELLULAR_ISOGRID);
		/// <summary>
		/// Every fiber fill density defaults to 30 and is capped at 80. Plastic cellular density
		/// instead allows up to 100.
		/// </summary>
		private ValueInfoLimit<int> infillFRhombicFillDensity = new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 30, 0, 80);
		private ValueInfoLimit<int> infillFRhombicFirstRibAngle = new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 0, 0, 180);
		/// <summary>
		/// With the first rib angle at its default of 0, this default of 90 makes the two rib
		/// directions perpendicular. Both rib angles accept 0 to 180.
		/// </summary>
		private ValueInfoLimit<int> infillFRhombicSecondRibAngle = new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 90, 0, 180);
		private ValueInfoLimit<int> infillFAnisogridFillDensity = new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 30, 0, 80);
		private ValueInfoLimit<int> infillFAnisogridFillAngle = new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 0, 0, 180);
		/// <summary>
		/// The ribs angle is held between 5 and 170. Unlike the fill angles, it cannot reach 0 or
		/// 180.
		/// </summary>
		private ValueInfoLimit<int> infillFAnisogridRibsAngle = new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 30, 5, 170);
		private ValueInfoLimit<int> infillFIsogridFillDensity = new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 30, 0, 80);
		private ValueInfoLimit<int> infillFIsogridFillAngle = new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 0, 0, 180);
		private ValueInfoLimit<int> infillFTetragridFillDensity = new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 30, 0, 80);
		private ValueInfoLimit<int> infillFTetragridFillAngle = new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 0, 0, 180);
		private ValueInfoLimit<int> infillFTetragridRibsAngle = new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 30, 5, 170);
		/// <summary>
		/// The side angle defaults to 60 and is held between 10 and 89. This excludes a right angle
		/// and anything flatter than 10.
		/// </summary>
		private ValueInfoLimit<int> infillFTetragridSideAngle = new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 60, 10, 89);
		/// <summary>
		/// The angle list is a free string with a localized catalog default. No numeric range is
		/// enforced on it here.
		/// </summary>
		private ValueInfo<string> infillFSolidAngleList = new ValueInfo<string>(Edition.NEAT | Edition.EXT | Edition.OPEN, Localization.Catalog.avw(33009));
		/// <summary>
		/// The density is in percent of the maximal density, from 0 to 100 with a default of 50.
		/// </summary>
		private ValueInfoLimit<int> infillPCellularFillDensity = new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 50, 0, 100);
		private ValueInfo<InfillType> infillPCellularFillType = new ValueInfo<InfillType>(Edition.NEAT | Edition.EXT | Edition.OPEN, InfillType.GRID);
		/// <summary>
		/// The fill angle is a double from 0 to 360, while the fiber pattern angles are integers
		/// capped at 180.
		/// </summary>
		private ValueInfoLimit<double> infillPCellularFillAngle = new ValueInfoLimit<double>(Edition.NEAT | Edition.EXT | Edition.OPEN, 0, 0, 360);
		/// <summary>
		/// A negative step rotates the other way. For example, with a fill angle of 0 and a step of
		/// 90, successive layers run at 0, 90, 180 and 270. The default of 0 keeps every layer at
		/// the same angle.
		/// </summary>
		private ValueInfoLimit<double> infillPCellularFillAngleStep = new ValueInfoLimit<double>(Edition.NEAT | Edition.EXT | Edition.OPEN, 0, -360, 360);

		/// <summary>
		/// Insets added per layer.
		/// </summary>
		public ValueInfoLimit<int> Inset0Count { get { return this.inset0Count; } set { this.inset0Count = value; } }

		/// <summary>
		/// Inset perimeters per layer.
		/// </summary>
		public ValueInfoLimit<int> InsetXPCount { get { return this.insetXPCount; } set { this.insetXPCount = value; } }

		/// <summary>
		/// Flag to generate fiber perimeters.
		/// </summary>
		public ValueInfo<bool> GenerateFiberPerimeters { get { return this.generateFiberPerimeters; } set { this.generateFiberPerimeters = value; } }

		/// <summary>
		/// Insets added per layer to fiber part.
		/// </summary>
		public ValueInfoLimit<int> InsetFOuterCount { get { return this.insetFOuterCount; } set { this.insetFOuterCount = value; } }

		/// <summary>
		/// Inset perimeters per layer to fiber part.
		/// </summary>
		public ValueInfoLimit<int> InsetFInnerCount { get { return this.insetFInnerCount; } set { this.insetFInnerCount = value; } }

		/// <summary>
		/// Insets added per layer.
		/// </summary>
		public ValueInfoLimit<int> InsetXPOuterWithFiberCount { get { return this.insetXPOuterWithFiberCount; } set { this.insetXPOuterWithFiberCount = value; } }

		/// <summary>
		/// Inset perimeters per layer.
		/// </summary>
		public ValueInfoLimit<int> InsetXPInnerWithFiberCount { get { return this.insetXPInnerWithFiberCount; } set { this.insetXPInnerWithFiberCount = value; } }

		/// <summary>
		/// Flag to generate fiber infill.
		/// </summary>
		public ValueInfo<bool> GenerateFiberInfill { get { return this.generateFiberInfill; } set { this.generateFiberInfill = value; } }

		/// <summary>
		/// Fiber infill pattern.
		/// </summary>
		public ValueInfo<FiberInfillType> InfillFType { get { return this.infillFType; } set { this.infillFType = value; } }

		/// <summary>
		/// Fiber Rhomnic fill density.
		/// </summary>
		public ValueInfoLimit<int> InfillFRhombicFillDensity { get { return this.infillFRhombicFillDensity; } set { this.infillFRhombicFillDensity = value; } }

		/// <summary>
		/// Fiber Rhombic first rib angle.
		/// </summary>
		public ValueInfoLimit<int> InfillFRhombicFirstRibAngle { get { return this.infillFRhombicFirstRibAngle; } set { this.infillFRhombicFirstRibAngle = value; } }

		/// <summary>
		/// Fiber Rhombic second rib angle.
		/// </summary>
		public ValueInfoLimit<int> InfillFRhombicSecondRibAngle { get { return this.infillFRhombicSecondRibAngle; } set { this.infillFRhombicSecondRibAngle = value; } }

		/// <summary>
		/// Fiber Anisogrid fill density.
		/// </summary>
		public ValueInfoLimit<int> InfillFAnisogridFillDensity { get { return this.infillFAnisogridFillDensity; } set { this.infillFAnisogridFillDensity = value; } }

		/// <summary>
		/// Fiber Anisogrid fill angle.
		/// </summary>
		public ValueInfoLimit<int> InfillFAnisogridFillAngle { get { return this.infillFAnisogridFillAngle; } set { this.infillFAnisogridFillAngle = value; } }

		/// <summary>
		/// Fiber Anisogrid ribs angle.
		/// </summary>
		public ValueInfoLimit<int> InfillFAnisogridRibsAngle { get { return this.infillFAnisogridRibsAngle; } set { this.infillFAnisogridRibsAngle = value; } }

		/// <summary>
		/// Fiber Isogrid fill density.
		/// </summary>
		public ValueInfoLimit<int> InfillFIsogridFillDensity { get { return this.infillFIsogridFillDensity; } set { this.infillFIsogridFillDensity = value; } }

		/// <summary>
		/// Fiber Isogrid fill angle.
		/// </summary>
		public ValueInfoLimit<int> InfillFIsogridFillAngle { get { return this.infillFIsogridFillAngle; } set { this.infillFIsogridFillAngle = value; } }

		/// <summary>
		/// Fiber Tetragrid fill density.
		/// </summary>
		public ValueInfoLimit<int> InfillFTetragridFillDensity { get { return this.infillFTetragridFillDensity; } set { this.infillFTetragridFillDensity = value; } }

		/// <summary>
		/// Fiber Tetragrid fill angle.
		/// </summary>
		public ValueInfoLimit<int> InfillFTetragridFillAngle { get { return this.infillFTetragridFillAngle; } set { this.infillFTetragridFillAngle = value; } }

		/// <summary>
		/// Fiber Tetragrid ribs angle.
		/// </summary>
		public ValueInfoLimit<int> InfillFTetragridRibsAngle { get { return this.infillFTetragridRibsAngle; } set { this.infillFTetragridRibsAngle = value; } }

		/// <summary>
		/// Fiber Tetragrid side angle.
		/// </summary>
		public ValueInfoLimit<int> InfillFTetragridSideAngle { get { return this.infillFTetragridSideAngle; } set { this.infillFTetragridSideAngle = value; } }
		/// <summary>
		/// Fiber infill angle-list.
		/// </summary>
		public ValueInfo<string> InfillFSolidAngleList { get { return this.infillFSolidAngleList; } set { this.infillFSolidAngleList = value; } }

		/// <summary>
		/// Paterns infill density in percent of maximal density.
		/// </summary>
		public ValueInfoLimit<int> InfillPCellularFillDensity { get { return this.infillPCellularFillDensity; } set { this.infillPCellularFillDensity = value; } }

		/// <summary>
		/// Pattern type of layers.
		/// </summary>
		public ValueInfo<InfillType> InfillPCellularFillType { get { return this.infillPCellularFillType; } set { this.infillPCellularFillType = value; } }

		/// <summary>
		/// Current angle of infill lines.
		/// </summary>
		public ValueInfoLimit<double> InfillPCellularFillAngle { get { return this.infillPCellularFillAngle; } set { this.infillPCellularFillAngle = value; } }

		/// <summary>
		/// Angle of infill-line-rotation per layer.
		/// </summary>
		public ValueInfoLimit<double> InfillPCellularFillAngleStep { get { return this.infillPCellularFillAngleStep; } set { this.infillPCellularFillAngleStep = value; } }
	}
}

/*
 * Holds a descriptor object for each printer setting rather than a bare value. Each property wraps
 * a ValueInfo or ValueInfoLimit whose first constructor argument is an Edition value and whose
 * second is a value of the setting's type, or a ValueDescription entry for strings. ValueInfoLimit
 * takes two more numbers after that. All descriptors are created by field initializers, so a new
 * instance is fully populated without any setup call. Each property is a plain getter and setter
 * over its own backing field, with no shared state and no required call order.
 */
using Aura.Models.Enums;
using Edition = LM.Enums.Edition;
using System;
using System.ComponentModel.DataAnnotations;

namespace Aura.Models.Limits
{
	public class PrinterLimits
	{
		/// <summary>
		/// Both arguments are the same enum member here: one is the edition argument every
		/// descriptor takes, and the other is this setting's own value.
		/// </summary>
		private ValueInfo<Edition> _edition = new ValueInfo<Edition>(LM.Enums.Edition.OPEN, LM.Enums.Edition.OPEN);
		public ValueInfo<Edition> Edition
		{
			get { return _edition; }
			set { _edition = value; }
		}

		/// <summary>
		/// The edition argument combines three members with bitwise OR into a single value, so the
		/// Edition enum is used as combinable flags. String settings pass a ValueDescription entry
		/// rather than a literal.
		/// </summary>
		private ValueInfo<string> _name = new ValueInfo<string>(LM.Enums.Edition.EXT | LM.Enums.Edition.NEAT | LM.Enums.Edition.OPEN, ValueDescription.PrinterNameLimitsValueDesc);
		public ValueInfo<string> Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// ValueInfoLimit&lt;int&gt; takes whole numbers (100, 1, 1000 here). The double-typed
		/// limits further down can carry fractions such as 0.68 or 0.01.
		/// </summary>
		private ValueInfoLimit<int> _travelSpeedXy = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 100, 1, 1000);
		public ValueInfoLimit<int> TravelSpeedXY
		{
			get { return _travelSpeedXy; }
			set { _travelSpeedXy = value; }
		}

		private ValueInfoLimit<int> _travelSpeedZ = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 20, 1, 1000);
		public ValueInfoLimit<int> TravelSpeedZ
		{
			get { return _travelSpeedZ; }
			set { _travelSpeedZ = value; }
		}

		/// <summary>
		/// The X, Y and Z area sizes share the numbers 200, 10 and 1000000 but are separate
		/// instances, so editing one axis leaves the others unchanged.
		/// </summary>
		private ValueInfoLimit<double> _areaSizeX = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 200, 10, 1000000);
		public ValueInfoLimit<double> AreaSizeX
		{
			get { return _areaSizeX; }
			set { _areaSizeX = value; }
		}

		private ValueInfoLimit<double> _areaSizeY = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 200, 10, 1000000);
		public ValueInfoLimit<double> AreaSizeY
		{
			get { return _areaSizeY; }
			set { _areaSizeY = value; }
		}

		private ValueInfoLimit<double> _areaSizeZ = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 200, 10, 1000000);
		public ValueInfoLimit<double> AreaSizeZ
		{
			get { return _areaSizeZ; }
			set { _areaSizeZ = value; }
		}

		/// <summary>
		/// Unlike the area sizes, the home positions pass a negative middle number (-1000) after
		/// the value 0.
		/// </summary>
		private ValueInfoLimit<double> _homeXpos = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0, -1000, 1000000);
		public ValueInfoLimit<double> HomeXPosition
		{
			get { return _homeXpos; }
			set { _homeXpos = value; }
		}

		private ValueInfoLimit<double> _homeYpos = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0, -1000, 1000000);
		public ValueInfoLimit<double> HomeYPosition
		{
			get { return _homeYpos; }
			set { _homeYpos = value; }
		}

		private ValueInfoLimit<double> _homeZpos = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0, -1000, 1000000);
		public ValueInfoLimit<double> HomeZPosition
		{
			get { return _homeZpos; }
			set { _homeZpos = value; }
		}

		/// <summary>
		/// The chamber flag, index and heat-up speed are three independent descriptors, and nothing
		/// in this class ties the index or speed to the flag.
		/// </summary>
		private ValueInfo<bool> _hasHeatedChamber = new ValueInfo<bool>(LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> HasHeatedChamber
		{
			get { return _hasHeatedChamber; }
			set { _hasHeatedChamber = value; }
		}

		private ValueInfoLimit<int> _heatedChamberIndex = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 0, 1, 999);
		public ValueInfoLimit<int> HeatedChamberIndex
		{
			get { return _heatedChamberIndex; }
			set { _heatedChamberIndex = value; }
		}

		private ValueInfoLimit<double> _chamberHeatupSpeed = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1, 1.1, 100);
		public ValueInfoLimit<double> ChamberHeatupSpeed
		{
			get { return _chamberHeatupSpeed; }
			set { _chamberHeatupSpeed = value; }
		}

		private ValueInfo<bool> _hasHeatedTable = new ValueInfo<bool>(LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> HasHeatedTable
		{
			get { return _hasHeatedTable; }
			set { _hasHeatedTable = value; }
		}

		/// <summary>
		/// This is a fractional double setting: 0.68, with 0.1 and 100 after it.
		/// </summary>
		private ValueInfoLimit<double> _tableHeatupSpeed = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0.68, 0.1, 100);
		public ValueInfoLimit<double> TableHeatupSpeed
		{
			get { return _tableHeatupSpeed; }
			set { _tableHeatupSpeed = value; }
		}

		/// <summary>
		/// The AdditionalRetract property is backed by the _unretract field, so a search by
		/// property name will not find the field.
		/// </summary>
		private ValueInfoLimit<double> _unretract = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0, 0, 1000);
		public ValueInfoLimit<double> AdditionalRetract
		{
			get { return _unretract; }
			set { _unretract = value; }
		}

		private ValueInfo<bool> _doUnretractBeforeToolChange = new ValueInfo<bool>(LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> DoUnretractBeforeToolChange
		{
			get { return _doUnretractBeforeToolChange; }
			set { _doUnretractBeforeToolChange = value; }
		}

		private ValueInfoLimit<double> _zLiftOnToolChange = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 10, 0, 1000);
		public ValueInfoLimit<double> ZLiftOnToolChange
		{
			get { return _zLiftOnToolChange; }
			set { _zLiftOnToolChange = value; }
		}

		/// <summary>
		/// UseAccelerations is backed by _firmwareAccelerationsUsed. It is the only bool descriptor
		/// in the class created with true; all the others start false.
		/// </summary>
		private ValueInfo<bool> _firmwareAccelerationsUsed = new ValueInfo<bool>(LM.Enums.Edition.OPEN, true);
		public ValueInfo<bool> UseAccelerations
		{
			get { return _firmwareAccelerationsUsed; }
			set { _firmwareAccelerationsUsed = value; }
		}

		/// <summary>
		/// The inset-0 and regular accelerations are a pair with identical outer numbers (50 and
		/// 10000) and values of 5000 and 3000 respectively.
		/// </summary>
		private ValueInfoLimit<int> _firmwareInset0Acceleration = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 5000, 50, 10000);
		public ValueInfoLimit<int> Inset0Acceleration
		{
			get { return _firmwareInset0Acceleration; }
			set { _firmwareInset0Acceleration = value; }
		}

		private ValueInfoLimit<int> _firmwareRegularAcceleration = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 3000, 50, 10000);
		public ValueInfoLimit<int> RegularAcceleration
		{
			get { return _firmwareRegularAcceleration; }
			set { _firmwareRegularAcceleration = value; }
		}

		private ValueInfo<bool> _firmwareJerksUsed = new ValueInfo<bool>(LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> UseJerks
		{
			get { return _firmwareJerksUsed; }
			set { _firmwareJerksUsed = value; }
		}

		/// <summary>
		/// The jerk pair mirrors the acceleration pair, with values 5 and 20 and outer numbers 1
		/// and 100.
		/// </summary>
		private ValueInfoLimit<int> _firmwareInset0Jerk = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 5, 1, 100);
		public ValueInfoLimit<int> Inset0Jerk
		{
			get { return _firmwareInset0Jerk; }
			set { _firmwareInset0Jerk = value; }
		}

		private ValueInfoLimit<int> _firmwareRegularJerk = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 20, 1, 100);
		public ValueInfoLimit<int> RegularJerk
		{
			get { return _firmwareRegularJerk; }
			set { _firmwareRegularJerk = value; }
		}

		/// <summary>
		/// The value is written as Enums.KinematicsType because the property of the same name,
		/// typed ValueInfo&lt;KinematicsType&gt;, hides the enum type inside this class. The
		/// namespace-relative Enums prefix reaches Aura.Models.Enums.
		/// </summary>
		private ValueInfo<KinematicsType> _kinematicsType = new ValueInfo<KinematicsType>(LM.Enums.Edition.OPEN, Enums.KinematicsType.CoreXY);
		public ValueInfo<KinematicsType> KinematicsType
		{
			get { return _kinematicsType; }
			set { _kinematicsType = value; }
		}

		private ValueInfoLimit<int> _blocksBufferSize = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 16, 1, 50000);
		public ValueInfoLimit<int> BlocksBufferSize
		{
			get { return _blocksBufferSize; }
			set { _blocksBufferSize = value; }
		}

		/// <summary>
		/// The default acceleration block holds five doubles sharing the outer numbers 1 and
		/// 500000. Only their values differ: 10000 for retract, 1000 for X and Y, 45 for Z and 800
		/// for E.
		/// </summary>
		private ValueInfoLimit<double> _acceleration_retract = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 10000, 1, 500000);
		public ValueInfoLimit<double> DefaultAccelerationRetract
		{
			get { return _acceleration_retract; }
			set { _acceleration_retract = value; }
		}

		private ValueInfoLimit<double>_acceleration_x = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1000, 1, 500000);
		public ValueInfoLimit<double> DefaultAccelerationX
		{
			get { return _acceleration_x; }
			set { _acceleration_x = value; }
		}

		private ValueInfoLimit<double> _acceleration_y = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1000, 1, 500000);
		public ValueInfoLimit<double> DefaultAccelerationY
		{
			get { return _acceleration_y; }
			set { _acceleration_y = value; }
		}

		private ValueInfoLimit<double> _acceleration_z = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 45, 1, 500000);
		public ValueInfoLimit<double> DefaultAccelerationZ
		{
			get { return _acceleration_z; }
			set { _acceleration_z = value; }
		}

		/// <summary>
		/// DefaultAccelerationE is backed by the field _acceleration_z_travel; the property name,
		/// not the field name, is what the class exposes.
		/// </summary>
		private ValueInfoLimit<double> _acceleration_z_travel = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 800, 1, 500000);
		public ValueInfoLimit<double> DefaultAccelerationE
		{
			get { return _acceleration_z_travel; }
			set { _acceleration_z_travel = value; }
		}

		/// <summary>
		/// Of the four jerk descriptors, X, Y and Z pass 0.01 as the middle number, while E passes
		/// 1.
		/// </summary>
		private ValueInfoLimit<double> _jerk_x = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 10, 0.01, 5000);
		public ValueInfoLimit<double> DefaultJerkX
		{
			get { return _jerk_x; }
			set { _jerk_x = value; }
		}

		private ValueInfoLimit<double> _jerk_y = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 10, 0.01, 5000);
		public ValueInfoLimit<double> DefaultJerkY
		{
			get { return _jerk_y; }
			set { _jerk_y = value; }
		}

		private ValueInfoLimit<double> _jerk_z = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0.4, 0.01, 5000);
		public ValueInfoLimit<double> DefaultJerkZ
		{
			get { return _jerk_z; }
			set { _jerk_z = value; }
		}

		/// <summary>
		/// DefaultJerkE is backed by _jerk_z_travel, following the same naming pattern as
		/// DefaultAccelerationE.
		/// </summary>
		private ValueInfoLimit<double> _jerk_z_travel = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 5, 1, 5000);
		public ValueInfoLimit<double> DefaultJerkE
		{
			get { return _jerk_z_travel; }
			set { _jerk_z_travel = value; }
		}

		/// <summary>
		/// The postprocessor type is written as Enums.PostprocessorType for the same reason as the
		/// kinematics type: the property name hides the enum name within the class.
		/// </summary>
		private ValueInfo<PostprocessorType> _post = new ValueInfo<PostprocessorType>(LM.Enums.Edition.OPEN, Enums.PostprocessorType.MARLIN);
		public ValueInfo<PostprocessorType> PostprocessorType
		{
			get { return _post; }
			set { _post = value; }
		}

		/// <summary>
		/// UseRelativeExtrusionDistances reads and writes the _absoluteCoords field, created with
		/// false. Code that refers to the field sees the same descriptor as the property.
		/// </summary>
		private ValueInfo<bool> _absoluteCoords = new ValueInfo<bool>(LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> UseRelativeExtrusionDistances
		{
			get { return _absoluteCoords; }
			set { _absoluteCoords = value; }
		}

		/// <summary>
		/// The start and end G-code descriptors use only EXT and OPEN in their edition flags,
		/// whereas Name and Description also include NEAT.
		/// </summary>
		private ValueInfo<string> _startGcode = new ValueInfo<string>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, ValueDescription.GeneralGCodeLimitsValueDesc);
		public ValueInfo<string> StartGCode
		{
			get { return _startGcode; }
			set { _startGcode = value; }
		}

		private ValueInfo<string> _endGcode = new ValueInfo<string>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, ValueDescription.GeneralGCodeLimitsValueDesc);
		public ValueInfo<string> EndGCode
		{
			get { return _endGcode; }
			set { _endGcode = value; }
		}

		private ValueInfo<string> _description = new ValueInfo<string>(LM.Enums.Edition.EXT | LM.Enums.Edition.NEAT | LM.Enums.Edition.OPEN, ValueDescription.PrinterDescriptionLimitsValueDesc);
		public ValueInfo<string> Description
		{
			get { return _description; }
			set { _description = value; }
		}

		/// <summary>
		/// Version is the only ValueInfoLimit whose edition argument combines several flags; every
		/// other limit descriptor passes OPEN alone.
		/// </summary>
		private ValueInfoLimit<int> _version = new ValueInfoLimit<int>(LM.Enums.Edition.EXT | LM.Enums.Edition.NEAT | LM.Enums.Edition.OPEN, 1, 0, 214748364);
		public ValueInfoLimit<int> Version
		{
			get { return _version; }
			set { _version = value; }
		}
	}
}

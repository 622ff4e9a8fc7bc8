/*
 * Holds one complete set of print-profile settings, each held in a private field that is created
 * with its starting value and exposed through a public property. Every field is a ValueInfo or
 * ValueInfoLimit built with, first, a combination of LM.Enums.Edition members (every combination
 * includes OPEN), then the default value, and for ValueInfoLimit two further numbers. The fields
 * are independent of one another: no member reads another, and no setter checks or converts what
 * it receives. Field initializers run for each new instance, so every ProfileLimits object starts
 * with its own copies of these defaults.
 */
using System;
using Aura.Models.Enums;
using Edition = LM.Enums.Edition;

namespace Aura.Models.Limits
{
	/// <summary>
	/// Each setting follows the same pattern: a private field with an inline initializer and a
	/// property whose getter returns the field and whose setter replaces it outright. Replacing a
	/// property swaps the whole wrapper. The edition combination and any numeric bounds therefore
	/// come from the object the caller supplies, not from the initializer below.
	/// </summary>
	public class ProfileLimits
	{
		/// <summary>
		/// Both arguments are LM.Enums.Edition.OPEN, so the edition mask and the stored value are
		/// the same member. The full LM.Enums.Edition path is used in every initializer. Inside
		/// this class the bare name Edition, used in an expression, binds to the Edition property
		/// rather than to the alias. In the type argument ValueInfo&lt;Edition&gt;, the alias still
		/// applies.
		/// </summary>
		private ValueInfo<Edition> _edition = new ValueInfo<Edition>(LM.Enums.Edition.OPEN, LM.Enums.Edition.OPEN);
		public ValueInfo<Edition> Edition
		{
			get { return _edition; }
			set { _edition = value; }
		}

		/// <summary>
		/// The default name comes from a Translator.GetCStringUTF8 lookup keyed by a number, not
		/// from a literal. The lookup is evaluated again for each new instance. The mask combines
		/// NEAT, EXT and OPEN, the widest combination used in this class.
		/// </summary>
		private ValueInfo<string> _name = new ValueInfo<string>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN,
			Translator.GetCStringUTF8(32927));
		public ValueInfo<string> Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Only OPEN is in the mask here, while the brim switches below also carry NEAT.
		/// </summary>
		private ValueInfo<bool> _isUniversal = new ValueInfo<bool>(LM.Enums.Edition.OPEN, true);
		public ValueInfo<bool> IsUniversal
		{
			get { return _isUniversal; }
			set { _isUniversal = value; }
		}

		private ValueInfo<bool> _generateBrim = new ValueInfo<bool>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, true);
		public ValueInfo<bool> GenerateBrim
		{
			get { return _generateBrim; }
			set { _generateBrim = value; }
		}

		/// <summary>
		/// GenerateBrim defaults to true and GenerateBrimInHoles to false. The two flags are
		/// separate fields with no link in this class.
		/// </summary>
		private ValueInfo<bool> _generateBrimInHoles = new ValueInfo<bool>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> GenerateBrimInHoles
		{
			get { return _generateBrimInHoles; }
			set { _generateBrimInHoles = value; }
		}

		/// <summary>
		/// For ValueInfoLimit the call reads (mask, default, a, b). In each such initializer in
		/// this class, a is below b and the default lies between them; here 0.1 &lt;= 1.3 &lt;= 10.
		/// </summary>
		private ValueInfoLimit<double> _brimEWCoeff = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1.3, 0.1, 10);
		public ValueInfoLimit<double> BrimEWCoeff
		{
			get { return _brimEWCoeff; }
			set { _brimEWCoeff = value; }
		}

		/// <summary>
		/// This triple (default 1, range 0.1 to 10) recurs for the brim, cellular and solid plastic
		/// infill, inset, first-layer, support, support-interface, overhang and skirt multipliers.
		/// FiberAfterCutExtrusionMultP further down is the exception.
		/// </summary>
		private ValueInfoLimit<double> _brimExtrusionMultP = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1, 0.1, 10);
		public ValueInfoLimit<double> BrimExtrusionMultP
		{
			get { return _brimExtrusionMultP; }
			set { _brimExtrusionMultP = value; }
		}

		/// <summary>
		/// The integer variant takes int bounds. The range here starts at 0, so a zero loop count
		/// lies within it, and the default is 10 of at most 1000.
		/// </summary>
		private ValueInfoLimit<int> _brimLoops = new ValueInfoLimit<int>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 10, 0, 1000);
		public ValueInfoLimit<int> BrimLoops
		{
			get { return _brimLoops; }
			set { _brimLoops = value; }
		}

		/// <summary>
		/// The default 0.0 sits exactly on the lower end of 0.0 to 100000.0, so this distance
		/// cannot go negative within its range.
		/// </summary>
		private ValueInfoLimit<double> _brimDistanceToPart = new ValueInfoLimit<double>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 0.0, 0.0, 100000.0);
		public ValueInfoLimit<double> BrimDistanceToPart
		{
			get { return _brimDistanceToPart; }
			set { _brimDistanceToPart = value; }
		}

		/// <summary>
		/// The triple 0.78 / 0.1 / 100 also appears in InsetXFEW and InfillFSolidEW.
		/// </summary>
		private ValueInfoLimit<double> _infillFCellularEW = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0.78, 0.1, 100);
		public ValueInfoLimit<double> InfillFCellularEW
		{
			get { return _infillFCellularEW; }
			set { _infillFCellularEW = value; }
		}

		/// <summary>
		/// The range 1 to 200 lets the percentage exceed 100. The cellular default is 80, while the
		/// matching InsetXF and InfillFSolid percentages default to 100.
		/// </summary>
		private ValueInfoLimit<double> _infillFCellularExtrusionFPercent = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 80, 1, 200);
		public ValueInfoLimit<double> InfillFCellularExtrusionFPercent
		{
			get { return _infillFCellularExtrusionFPercent; }
			set { _infillFCellularExtrusionFPercent = value; }
		}

		private ValueInfoLimit<double> _infillFCellularSpeedCoeff = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1, 0.1, 10);
		public ValueInfoLimit<double> InfillFCellularSpeedCoeff
		{
			get { return _infillFCellularSpeedCoeff; }
			set { _infillFCellularSpeedCoeff = value; }
		}

		/// <summary>
		/// The default 10.0 and bounds 0.1 to 100000.0 are repeated in
		/// InfillFSolidMinSegmentLength, so the two segment-length settings stay in step.
		/// </summary>
		private ValueInfoLimit<double> _infillFCellularMinSegmentLength = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 10.0, 0.1, 100000.0);
		public ValueInfoLimit<double> InfillFCellularMinSegmentLength
		{
			get { return _infillFCellularMinSegmentLength; }
			set { _infillFCellularMinSegmentLength = value; }
		}
		/// <summary>
		/// The range -4.0 to 4.0 is symmetric about the default 0.0, so negative values lie within
		/// it. InfillExtensionIntoPerimeters and InfillFSolidExtendIntoPerimeters use the same
		/// triple.
		/// </summary>
		private ValueInfoLimit<double> _infillFCellularExtendIntoPerimeters = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0.0, -4.0, 4.0);
		public ValueInfoLimit<double> InfillFCellularExtendIntoPerimeters
		{
			get { return _infillFCellularExtendIntoPerimeters; }
			set { _infillFCellularExtendIntoPerimeters = value; }
		}

		private ValueInfoLimit<double> _infillPCellularExtrusionMultP = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1, 0.1, 10);
		public ValueInfoLimit<double> InfillPCellularExtrusionMultP
		{
			get { return _infillPCellularExtrusionMultP; }
			set { _infillPCellularExtrusionMultP = value; }
		}

		private ValueInfoLimit<double> _infillPCellularEWCoeff = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1.2, 0.1, 10);
		public ValueInfoLimit<double> InfillPCellularEWCoeff
		{
			get { return _infillPCellularEWCoeff; }
			set { _infillPCellularEWCoeff = value; }
		}

		/// <summary>
		/// InfillType.GRID can be written with its bare name because the class has no member called
		/// InfillType. That differs from Edition and FiberPrintOrder.
		/// </summary>
		private ValueInfo<InfillType> _infillPCellularFillType = new ValueInfo<InfillType>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, InfillType.GRID);
		public ValueInfo<InfillType> InfillPCellularFillType
		{
			get { return _infillPCellularFillType; }
			set { _infillPCellularFillType = value; }
		}

		/// <summary>
		/// The density is an int from 0 to 100 with default 50. This is one of the few
		/// plastic-infill fields whose mask also includes NEAT.
		/// </summary>
		private ValueInfoLimit<int> _infillPCellularFillDensity = new ValueInfoLimit<int>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 50, 0, 100);
		public ValueInfoLimit<int> InfillPCellularFillDensity
		{
			get { return _infillPCellularFillDensity; }
			set { _infillPCellularFillDensity = value; }
		}

		/// <summary>
		/// The fill angle is a double in 0.0 to 360.0.
		/// </summary>
		private ValueInfoLimit<double> _infillPCellularFillAngle = new ValueInfoLimit<double>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 0.0, 0.0, 360.0);
		public ValueInfoLimit<double> InfillPCellularFillAngle
		{
			get { return _infillPCellularFillAngle; }
			set { _infillPCellularFillAngle = value; }
		}

		/// <summary>
		/// The step allows -360.0 to 360.0, so unlike the angle it may be negative; its default is
		/// 0.0.
		/// </summary>
		private ValueInfoLimit<double> _infillPCellularFillAngleStep = new ValueInfoLimit<double>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 0.0, -360.0, 360.0);
		public ValueInfoLimit<double> InfillPCellularFillAngleStep
		{
			get { return _infillPCellularFillAngleStep; }
			set { _infillPCellularFillAngleStep = value; }
		}

		/// <summary>
		/// The lower bound is 1, so zero lies outside this speed's range.
		/// </summary>
		private ValueInfoLimit<int> _infillPCellularSpeed = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 50, 1, 1000);
		public ValueInfoLimit<int> InfillPCellularSpeed
		{
			get { return _infillPCellularSpeed; }
			set { _infillPCellularSpeed = value; }
		}

		private ValueInfoLimit<double> _inset0ExtrusionMultP = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1, 0.1, 10);
		public ValueInfoLimit<double> Inset0ExtrusionMultP
		{
			get { return _inset0ExtrusionMultP; }
			set { _inset0ExtrusionMultP = value; }
		}

		/// <summary>
		/// The inset default of 1.05 is lower than the 1.2 used by InsetXPEWCoeff and the plastic
		/// infill coefficients, with the same 0.1 to 10 bounds.
		/// </summary>
		private ValueInfoLimit<double> _inset0EWCoeff = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1.05, 0.1, 10);
		public ValueInfoLimit<double> Inset0EWCoeff
		{
			get { return _inset0EWCoeff; }
			set { _inset0EWCoeff = value; }
		}

		/// <summary>
		/// The count runs from 0 to 10000 with default 2, so zero lies within the range.
		/// </summary>
		private ValueInfoLimit<int> _inset0Count = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 2, 0, 10000);
		public ValueInfoLimit<int> Inset0Count
		{
			get { return _inset0Count; }
			set { _inset0Count = value; }
		}

		/// <summary>
		/// Unlike InsetXPSpeed and most other speeds here, whose lower bound is 1, this range
		/// starts at 0.
		/// </summary>
		private ValueInfoLimit<int> _inset0Speed = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 40, 0, 10000);
		public ValueInfoLimit<int> Inset0Speed
		{
			get { return _inset0Speed; }
			set { _inset0Speed = value; }
		}

		/// <summary>
		/// Both contour and hole expansion take -100.0 to 100.0 around a default of 0.0, so
		/// shrinking and growing both lie within range.
		/// </summary>
		private ValueInfoLimit<double> _outerContourExpansion = new ValueInfoLimit<double>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 0.0, -100.0, 100.0);
		public ValueInfoLimit<double> OuterContourExpansion
		{
			get { return _outerContourExpansion; }
			set { _outerContourExpansion = value; }
		}
		private ValueInfoLimit<double> _holesExpansion = new ValueInfoLimit<double>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 0.0, -100.0, 100.0);
		public ValueInfoLimit<double> HolesExpansion
		{
			get { return _holesExpansion; }
			set { _holesExpansion = value; }
		}
		private ValueInfoLimit<double> _fLExtrusionMultP = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1, 0.1, 10);
		public ValueInfoLimit<double> FLExtrusionMultP
		{
			get { return _fLExtrusionMultP; }
			set { _fLExtrusionMultP = value; }
		}

		private ValueInfoLimit<double> _fLEWCoeffToNormal = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1.2, 0.1, 10);
		public ValueInfoLimit<double> FLEWCoeffToNormal
		{
			get { return _fLEWCoeffToNormal; }
			set { _fLEWCoeffToNormal = value; }
		}

		/// <summary>
		/// The thickness default 0.15 lies between 0.1 and 4.0, and FLSpeed below defaults to 20
		/// within 1 to 1000.
		/// </summary>
		private ValueInfoLimit<double> _fLThickness = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0.15, 0.1, 4.0);
		public ValueInfoLimit<double> FLThickness
		{
			get { return _fLThickness; }
			set { _fLThickness = value; }
		}

		private ValueInfoLimit<int> _fLSpeed = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 20, 1, 1000);
		public ValueInfoLimit<int> FLSpeed
		{
			get { return _fLSpeed; }
			set { _fLSpeed = value; }
		}

		/// <summary>
		/// Both interface switches default to false and carry EXT and OPEN only.
		/// </summary>
		private ValueInfo<bool> _generateSupportTopInterface = new ValueInfo<bool>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> GenerateSupportTopInterface
		{
			get { return _generateSupportTopInterface; }
			set { _generateSupportTopInterface = value; }
		}

		private ValueInfo<bool> _generateSupportBottomInterface = new ValueInfo<bool>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> GenerateSupportBottomInterface
		{
			get { return _generateSupportBottomInterface; }
			set { _generateSupportBottomInterface = value; }
		}

		/// <summary>
		/// Top and bottom interface layer counts share default 2 and bounds 1 to 1000, so zero
		/// layers lies outside the range.
		/// </summary>
		private ValueInfoLimit<int> _supportTopInterfaceLayerCount = new ValueInfoLimit<int>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 2, 1, 1000);
		public ValueInfoLimit<int> SupportTopInterfaceLayerCount
		{
			get { return _supportTopInterfaceLayerCount; }
			set { _supportTopInterfaceLayerCount = value; }
		}

		private ValueInfoLimit<int> _supportBottomInterfaceLayerCount = new ValueInfoLimit<int>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 2, 1, 1000);
		public ValueInfoLimit<int> SupportBottomInterfaceLayerCount
		{
			get { return _supportBottomInterfaceLayerCount; }
			set { _supportBottomInterfaceLayerCount = value; }
		}

		private ValueInfoLimit<double> _supportInterfaceExtrusionMultrP = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1, 0.1, 10);
		public ValueInfoLimit<double> SupportInterfaceExtrusionMultrP
		{
			get { return _supportInterfaceExtrusionMultrP; }
			set { _supportInterfaceExtrusionMultrP = value; }
		}

		/// <summary>
		/// The interface shell loops default to 3. SupportShellLoopsCount defaults to 0 with the
		/// same 0 to 10000 range.
		/// </summary>
		private ValueInfoLimit<int> _supportInterfaceShellLoopsCount = new ValueInfoLimit<int>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 3, 0, 10000);
		public ValueInfoLimit<int> SupportInterfaceShellLoopsCount
		{
			get { return _supportInterfaceShellLoopsCount; }
			set { _supportInterfaceShellLoopsCount = value; }
		}

		private ValueInfoLimit<double> _supportInterfaceEWCoeff = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1, 0.1, 10);
		public ValueInfoLimit<double> SupportInterfaceEWCoeff
		{
			get { return _supportInterfaceEWCoeff; }
			set { _supportInterfaceEWCoeff = value; }
		}

		/// <summary>
		/// Interface density starts at 1, unlike InfillPCellularFillDensity, which starts at 0. Its
		/// default of 40 also differs from SupportFillDensity's 15.
		/// </summary>
		private ValueInfoLimit<int> _supportInterfaceFillDensity = new ValueInfoLimit<int>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 40, 1, 100);
		public ValueInfoLimit<int> SupportInterfaceFillDensity
		{
			get { return _supportInterfaceFillDensity; }
			set { _supportInterfaceFillDensity = value; }
		}

		/// <summary>
		/// The interface speed shares the narrow 1 to 200 range with SupportSpeed, while most other
		/// speeds reach 1000 or 10000.
		/// </summary>
		private ValueInfoLimit<int> _supportInterfaceSpeed = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 40, 1, 200);
		public ValueInfoLimit<int> SupportInterfaceSpeed
		{
			get { return _supportInterfaceSpeed; }
			set { _supportInterfaceSpeed = value; }
		}

		/// <summary>
		/// ZIGZAG is the default, and only OPEN is in the mask.
		/// </summary>
		private ValueInfo<InterfaceSupportInfillType> _supportInterfaceFillType = new ValueInfo<InterfaceSupportInfillType>(LM.Enums.Edition.OPEN, InterfaceSupportInfillType.ZIGZAG);
		public ValueInfo<InterfaceSupportInfillType> SupportInterfaceFillType
		{
			get { return _supportInterfaceFillType; }
			set { _supportInterfaceFillType = value; }
		}

		/// <summary>
		/// The macro layer height defaults to 0.3 within 0.1 to 100. The four ratio settings that
		/// follow are separate integer fields with no arithmetic in this class.
		/// </summary>
		private ValueInfoLimit<double> _macroLayerHeight = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0.3, 0.1, 100);
		public ValueInfoLimit<double> MacroLayerHeight
		{
			get { return _macroLayerHeight; }
			set { _macroLayerHeight = value; }
		}

		/// <summary>
		/// The four ratio fields share bounds 1 to 10. Inset0RatioToMacro defaults to 4 and the
		/// other three to 2.
		/// </summary>
		private ValueInfoLimit<int> _inset0RatioToMacro = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 4, 1, 10);
		public ValueInfoLimit<int> Inset0RatioToMacro
		{
			get { return _inset0RatioToMacro; }
			set { _inset0RatioToMacro = value; }
		}

		private ValueInfoLimit<int> _insetXPRatioToMacro = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 2, 1, 10);
		public ValueInfoLimit<int> InsetXPRatioToMacro
		{
			get { return _insetXPRatioToMacro; }
			set { _insetXPRatioToMacro = value; }
		}

		private ValueInfoLimit<int> _infillRatioToMacro = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 2, 1, 10);
		public ValueInfoLimit<int> InfillRatioToMacro
		{
			get { return _infillRatioToMacro; }
			set { _infillRatioToMacro = value; }
		}

		private ValueInfoLimit<int> _supportThickRatioToMacro = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 2, 1, 10);
		public ValueInfoLimit<int> SupportThickRatioToMacro
		{
			get { return _supportThickRatioToMacro; }
			set { _supportThickRatioToMacro = value; }
		}

		/// <summary>
		/// The travel and retraction switches from here to DoWipeNozzle all default to false with
		/// mask EXT and OPEN.
		/// </summary>
		private ValueInfo<bool> _doZHop = new ValueInfo<bool>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> DoZHop
		{
			get { return _doZHop; }
			set { _doZHop = value; }
		}

		private ValueInfo<bool> _doAvoidCrossingPerimeters = new ValueInfo<bool>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> DoAvoidCrossingPerimeters
		{
			get { return _doAvoidCrossingPerimeters; }
			set { _doAvoidCrossingPerimeters = value; }
		}

		/// <summary>
		/// Both avoid-crossing coefficients have a lower bound of 0.55, not the 0.1 common
		/// elsewhere. The inner one defaults to 1.45 and the outer one to 2.5 within 0.55 to 10.0.
		/// </summary>
		private ValueInfoLimit<double> _avoidCrossingInnerOffsetCoeff = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1.45, 0.55, 10.0);
		public ValueInfoLimit<double> AvoidCrossingInnerOffsetCoeff
		{
			get { return _avoidCrossingInnerOffsetCoeff; }
			set { _avoidCrossingInnerOffsetCoeff = value; }
		}

		private ValueInfoLimit<double> _avoidCrossingOuterOffsetCoeff = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 2.5, 0.55, 10.0);
		public ValueInfoLimit<double> AvoidCrossingOuterOffsetCoeff
		{
			get { return _avoidCrossingOuterOffsetCoeff; }
			set { _avoidCrossingOuterOffsetCoeff = value; }
		}

		private ValueInfo<bool> _doRetractOnlyWhenCrossingPerimeters = new ValueInfo<bool>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> DoRetractOnlyWhenCrossingPerimeters
		{
			get { return _doRetractOnlyWhenCrossingPerimeters; }
			set { _doRetractOnlyWhenCrossingPerimeters = value; }
		}

		private ValueInfo<bool> _doRetractOnLayerChange = new ValueInfo<bool>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> DoRetractOnLayerChange
		{
			get { return _doRetractOnLayerChange; }
			set { _doRetractOnLayerChange = value; }
		}

		private ValueInfo<bool> _doCoastAtEnd = new ValueInfo<bool>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> DoCoastAtEnd
		{
			get { return _doCoastAtEnd; }
			set { _doCoastAtEnd = value; }
		}

		private ValueInfo<bool> _doWipeNozzle = new ValueInfo<bool>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> DoWipeNozzle
		{
			get { return _doWipeNozzle; }
			set { _doWipeNozzle = value; }
		}

		private ValueInfoLimit<double> _infillExtensionIntoPerimeters = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0.0, -4.0, 4.0);
		public ValueInfoLimit<double> InfillExtensionIntoPerimeters
		{
			get { return _infillExtensionIntoPerimeters; }
			set { _infillExtensionIntoPerimeters = value; }
		}

		/// <summary>
		/// The default is 30, with bounds 0 to 1000000, the widest integer range in the class.
		/// </summary>
		private ValueInfoLimit<int> _minLayerTimeForSlowing = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 30, 0, 1000000);
		public ValueInfoLimit<int> MinLayerTimeForSlowing
		{
			get { return _minLayerTimeForSlowing; }
			set { _minLayerTimeForSlowing = value; }
		}

		/// <summary>
		/// The ratio is bounded to 0.0 to 2.0, and its default sits on the lower end.
		/// </summary>
		private ValueInfoLimit<double> _trimGapRatio = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0.0, 0.0, 2.0);
		public ValueInfoLimit<double> TrimGapRatio
		{
			get { return _trimGapRatio; }
			set { _trimGapRatio = value; }
		}

		/// <summary>
		/// StartGCode and EndGCode are plain strings with no bounds. Both use an empty literal as
		/// the default and mask EXT and OPEN.
		/// </summary>
		private ValueInfo<string> _startGCode = new ValueInfo<string>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, "");
		public ValueInfo<string> StartGCode
		{
			get { return _startGCode; }
			set { _startGCode = value; }
		}

		private ValueInfo<string> _endGCode = new ValueInfo<string>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, "");
		public ValueInfo<string> EndGCode
		{
			get { return _endGCode; }
			set { _endGCode = value; }
		}

		/// <summary>
		/// The upper bound 214748364 equals int.MaxValue divided by ten, rounded down. The default
		/// is 1, and the mask includes NEAT.
		/// </summary>
		private ValueInfoLimit<int> _version = new ValueInfoLimit<int>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 1, 0, 214748364);
		public ValueInfoLimit<int> Version
		{
			get { return _version; }
			set { _version = value; }
		}

		private ValueInfo<string> _description = new ValueInfo<string>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, "");
		public ValueInfo<string> Description
		{
			get { return _description; }
			set { _description = value; }
		}

		/// <summary>
		/// GenerateOverhangInsets defaults to false while GenerateOverhangInfill defaults to true.
		/// </summary>
		private ValueInfo<bool> _generateOverhangInsets = new ValueInfo<bool>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> GenerateOverhangInsets
		{
			get { return _generateOverhangInsets; }
			set { _generateOverhangInsets = value; }
		}

		private ValueInfoLimit<double> _overhangInsetPFlowMultiplier = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1, 0.1, 10);
		public ValueInfoLimit<double> OverhangInsetPFlowMultiplier
		{
			get { return _overhangInsetPFlowMultiplier; }
			set { _overhangInsetPFlowMultiplier = value; }
		}

		private ValueInfoLimit<int> _overhangInsetPSpeed = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 30, 1, 1000);
		public ValueInfoLimit<int> OverhangInsetPSpeed
		{
			get { return _overhangInsetPSpeed; }
			set { _overhangInsetPSpeed = value; }
		}

		private ValueInfo<bool> _generateOverhangInfill = new ValueInfo<bool>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, true);
		public ValueInfo<bool> GenerateOverhangInfill
		{
			get { return _generateOverhangInfill; }
			set { _generateOverhangInfill = value; }
		}

		/// <summary>
		/// The temperature shift is an int from -100 to 100 with default 0, so both signs lie
		/// within range.
		/// </summary>
		private ValueInfoLimit<int> _overhangInfillTemperatureShift = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 0, -100, 100);
		public ValueInfoLimit<int> OverhangInfillTemperatureShift
		{
			get { return _overhangInfillTemperatureShift; }
			set { _overhangInfillTemperatureShift = value; }
		}

		private ValueInfoLimit<double> _overhangInfillPExtrusionMult = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1, 0.1, 10);
		public ValueInfoLimit<double> OverhangInfillPExtrusionMult
		{
			get { return _overhangInfillPExtrusionMult; }
			set { _overhangInfillPExtrusionMult = value; }
		}

		private ValueInfoLimit<int> _overhangInfillPSpeed = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 30, 1, 1000);
		public ValueInfoLimit<int> OverhangInfillPSpeed
		{
			get { return _overhangInfillPSpeed; }
			set { _overhangInfillPSpeed = value; }
		}

		/// <summary>
		/// The fan speed default of 100 sits on the upper end of 0 to 100. The companion
		/// OverhangInfillPOverrideFanSpeed flag defaults to false.
		/// </summary>
		private ValueInfoLimit<int> _overhangInfillPFanSpeed = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 100, 0, 100);
		public ValueInfoLimit<int> OverhangInfillPFanSpeed
		{
			get { return _overhangInfillPFanSpeed; }
			set { _overhangInfillPFanSpeed = value; }
		}

		private ValueInfo<bool> _overhangInfillPOverrideFanSpeed = new ValueInfo<bool>(LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> OverhangInfillPOverrideFanSpeed
		{
			get { return _overhangInfillPOverrideFanSpeed; }
			set { _overhangInfillPOverrideFanSpeed = value; }
		}

		private ValueInfoLimit<double> _insetXPExtrusionMultP = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1, 0.1, 10);
		public ValueInfoLimit<double> InsetXPExtrusionMultP
		{
			get { return _insetXPExtrusionMultP; }
			set { _insetXPExtrusionMultP = value; }
		}

		private ValueInfoLimit<double> _insetXPEWCoeff = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1.2, 0.1, 10);
		public ValueInfoLimit<double> InsetXPEWCoeff
		{
			get { return _insetXPEWCoeff; }
			set { _insetXPEWCoeff = value; }
		}

		/// <summary>
		/// Among the InsetXP settings, only this count carries NEAT in its mask. The default is 1
		/// of 0 to 10000.
		/// </summary>
		private ValueInfoLimit<int> _insetXPCount = new ValueInfoLimit<int>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 1, 0, 10000);
		public ValueInfoLimit<int> InsetXPCount
		{
			get { return _insetXPCount; }
			set { _insetXPCount = value; }
		}

		private ValueInfoLimit<int> _insetXPSpeed = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 50, 1, 10000);
		public ValueInfoLimit<int> InsetXPSpeed
		{
			get { return _insetXPSpeed; }
			set { _insetXPSpeed = value; }
		}

		/// <summary>
		/// The fiber switch and the fiber speeds below carry only OPEN in their masks.
		/// </summary>
		private ValueInfo<bool> _fiberDoZHopAfterCut = new ValueInfo<bool>(LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> FiberDoZHopAfterCut
		{
			get { return _fiberDoZHopAfterCut; }
			set { _fiberDoZHopAfterCut = value; }
		}

		/// <summary>
		/// The default is written as Enums.FiberPrintOrder because the property named
		/// FiberPrintOrder would otherwise capture the bare name in an expression. From namespace
		/// Aura.Models.Limits, Enums resolves to Aura.Models.Enums.
		/// </summary>
		private ValueInfo<FiberPrintOrder> _fiberPrintOrder = new ValueInfo<FiberPrintOrder>(LM.Enums.Edition.OPEN, Enums.FiberPrintOrder.FiberFirst);
		public ValueInfo<FiberPrintOrder> FiberPrintOrder
		{
			get { return _fiberPrintOrder; }
			set { _fiberPrintOrder = value; }
		}

		/// <summary>
		/// The fiber speeds come in start, normal and finish groups, each with Max, Min and
		/// MinLimit fields bounded 1 to 1000. The defaults are 8/3/2 for start, 10/5/2 for normal
		/// and 8/1/2 for finish.
		/// </summary>
		private ValueInfoLimit<int> _fiberStartMaxSpeed = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 8, 1, 1000);
		public ValueInfoLimit<int> FiberStartMaxSpeed
		{
			get { return _fiberStartMaxSpeed; }
			set { _fiberStartMaxSpeed = value; }
		}

		private ValueInfoLimit<int> _fiberStartMinSpeed = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 3, 1, 1000);
		public ValueInfoLimit<int> FiberStartMinSpeed
		{
			get { return _fiberStartMinSpeed; }
			set { _fiberStartMinSpeed = value; }
		}

		private ValueInfoLimit<int> _fiberStartMinLimitSpeed = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 2, 1, 1000);
		public ValueInfoLimit<int> FiberStartMinLimitSpeed
		{
			get { return _fiberStartMinLimitSpeed; }
			set { _fiberStartMinLimitSpeed = value; }
		}

		private ValueInfoLimit<int> _fiberNormalMaxSpeed = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 10, 1, 1000);
		public ValueInfoLimit<int> FiberNormalMaxSpeed
		{
			get { return _fiberNormalMaxSpeed; }
			set { _fiberNormalMaxSpeed = value; }
		}

		private ValueInfoLimit<int> _fiberNormalMinSpeed = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 5, 1, 1000);
		public ValueInfoLimit<int> FiberNormalMinSpeed
		{
			get { return _fiberNormalMinSpeed; }
			set { _fiberNormalMinSpeed = value; }
		}

		private ValueInfoLimit<int> _fiberNormalMinLimitSpeed = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 2, 1, 1000);
		public ValueInfoLimit<int> FiberNormalMinLimitSpeed
		{
			get { return _fiberNormalMinLimitSpeed; }
			set { _fiberNormalMinLimitSpeed = value; }
		}

		private ValueInfoLimit<int> _fiberFinishMaxSpeed = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 8, 1, 1000);
		public ValueInfoLimit<int> FiberFinishMaxSpeed
		{
			get { return _fiberFinishMaxSpeed; }
			set { _fiberFinishMaxSpeed = value; }
		}

		private ValueInfoLimit<int> _fiberFinishMinSpeed = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 1, 1, 1000);
		public ValueInfoLimit<int> FiberFinishMinSpeed
		{
			get { return _fiberFinishMinSpeed; }
			set { _fiberFinishMinSpeed = value; }
		}

		private ValueInfoLimit<int> _fiberFinishMinLimitSpeed = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 2, 1, 1000);
		public ValueInfoLimit<int> FiberFinishMinLimitSpeed
		{
			get { return _fiberFinishMinLimitSpeed; }
			set { _fiberFinishMinLimitSpeed = value; }
		}

		/// <summary>
		/// OverrideCorrectionSegmentSpeed defaults to false. The two correction values after it are
		/// doubles: speed 2 within 0.1 to 1000 and fiber feedrate 0 within 0 to 500.
		/// </summary>
		private ValueInfo<bool> _overrideCorrectionSegmentSpeed = new ValueInfo<bool>(LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> OverrideCorrectionSegmentSpeed
		{
			get { return _overrideCorrectionSegmentSpeed; }
			set { _overrideCorrectionSegmentSpeed = value; }
		}

		private ValueInfoLimit<double> _correctionMoveSpeed = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 2, 0.1, 1000);
		public ValueInfoLimit<double> CorrectionMoveSpeed
		{
			get { return _correctionMoveSpeed; }
			set { _correctionMoveSpeed = value; }
		}

		private ValueInfoLimit<double> _correctionMoveFiberFeedrate = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0, 0, 500);
		public ValueInfoLimit<double> CorrectionMoveFiberFeedrate
		{
			get { return _correctionMoveFiberFeedrate; }
			set { _correctionMoveFiberFeedrate = value; }
		}

		/// <summary>
		/// The minimum radius defaults to 5 and the maximum arc segment length to 4. Both are
		/// bounded 0.01 to 100.
		/// </summary>
		private ValueInfoLimit<double> _fiberMinRadius = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 5, 0.01, 100);
		public ValueInfoLimit<double> FiberMinRadius
		{
			get { return _fiberMinRadius; }
			set { _fiberMinRadius = value; }
		}

		private ValueInfoLimit<double> _fiberMaxArcSegmentLength = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 4, 0.01, 100);
		public ValueInfoLimit<double> FiberMaxArcSegmentLength
		{
			get { return _fiberMaxArcSegmentLength; }
			set { _fiberMaxArcSegmentLength = value; }
		}

		/// <summary>
		/// The start length defaults to 5 and the slow length to 7, both within 0.1 to 1000.
		/// </summary>
		private ValueInfoLimit<double> _fiberStartLength = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 5, 0.1, 1000);
		public ValueInfoLimit<double> FiberStartLength
		{
			get { return _fiberStartLength; }
			set { _fiberStartLength = value; }
		}

		private ValueInfoLimit<double> _fiberSlowLength = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 7, 0.1, 1000);
		public ValueInfoLimit<double> FiberSlowLength
		{
			get { return _fiberSlowLength; }
			set { _fiberSlowLength = value; }
		}

		/// <summary>
		/// The tension length (0 to 20) and feedrate (0 to 100) default to 0. The release fraction
		/// defaults to 100, its upper bound.
		/// </summary>
		private ValueInfoLimit<double> _fiberTensionLength = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0, 0, 20);
		public ValueInfoLimit<double> FiberTensionLength
		{
			get { return _fiberTensionLength; }
			set { _fiberTensionLength = value; }
		}

		private ValueInfoLimit<double> _fiberTensionFeedrate = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0, 0, 100);
		public ValueInfoLimit<double> FiberTensionFeedrate
		{
			get { return _fiberTensionFeedrate; }
			set { _fiberTensionFeedrate = value; }
		}

		private ValueInfoLimit<double> _fiberTensionReleaseFraction = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 100, 0, 100);
		public ValueInfoLimit<double> FiberTensionReleaseFraction
		{
			get { return _fiberTensionReleaseFraction; }
			set { _fiberTensionReleaseFraction = value; }
		}

		/// <summary>
		/// The range 0.01 to 1.5 is narrower than the 0.1 to 10 used by the other extrusion
		/// multipliers, and the default 1.1 lies inside it.
		/// </summary>
		private ValueInfoLimit<double> _fiberAfterCutExtrusionMultP = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1.1, 0.01, 1.5);
		public ValueInfoLimit<double> FiberAfterCutExtrusionMultP
		{
			get { return _fiberAfterCutExtrusionMultP; }
			set { _fiberAfterCutExtrusionMultP = value; }
		}

		private ValueInfo<bool> _generateFiberInfill = new ValueInfo<bool>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> GenerateFiberInfill
		{
			get { return _generateFiberInfill; }
			set { _generateFiberInfill = value; }
		}

		/// <summary>
		/// The default fiber pattern is CELLULAR_ISOGRID. The rhombic, anisogrid, isogrid and
		/// tetragrid groups that follow each have a density defaulting to 30 within 0 to 80.
		/// </summary>
		private ValueInfo<FiberInfillType> _infillFType = new ValueInfo<FiberInfillType>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, FiberInfillType.CELLULAR_ISOGRID);
		public ValueInfo<FiberInfillType> InfillFType
		{
			get { return _infillFType; }
			set { _infillFType = value; }
		}

		private ValueInfoLimit<int> _infillFRhombicFillDensity = new ValueInfoLimit<int>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 30, 0, 80);
		public ValueInfoLimit<int> InfillFRhombicFillDensity
		{
			get { return _infillFRhombicFillDensity; }
			set { _infillFRhombicFillDensity = value; }
		}

		private ValueInfoLimit<int> _infillFRhombicFirstRibAngle = new ValueInfoLimit<int>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 0, 0, 100);
		public ValueInfoLimit<int> InfillFRhombicFirstRibAngle
		{
			get { return _infillFRhombicFirstRibAngle; }
			set { _infillFRhombicFirstRibAngle = value; }
		}

		/// <summary>
		/// The second rhombic rib angle defaults to 90 within 0 to 180, while the first defaults to
		/// 0.
		/// </summary>
		private ValueInfoLimit<int> _infillFRhombicSecondRibAngle = new ValueInfoLimit<int>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 90, 0, 180);
		public ValueInfoLimit<int> InfillFRhombicSecondRibAngle
		{
			get { return _infillFRhombicSecondRibAngle; }
			set { _infillFRhombicSecondRibAngle = value; }
		}

		private ValueInfoLimit<int> _infillFAnisogridFillDensity = new ValueInfoLimit<int>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 30, 0, 80);
		public ValueInfoLimit<int> InfillFAnisogridFillDensity
		{
			get { return _infillFAnisogridFillDensity; }
			set { _infillFAnisogridFillDensity = value; }
		}

		private ValueInfoLimit<int> _infillFAnisogridFillAngle = new ValueInfoLimit<int>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 0, 0, 180);
		public ValueInfoLimit<int> InfillFAnisogridFillAngle
		{
			get { return _infillFAnisogridFillAngle; }
			set { _infillFAnisogridFillAngle = value; }
		}

		/// <summary>
		/// A ribs angle of 30 within 5 to 170 is shared with InfillFTetragridRibsAngle.
		/// </summary>
		private ValueInfoLimit<int> _infillFAnisogridRibsAngle = new ValueInfoLimit<int>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 30, 5, 170);
		public ValueInfoLimit<int> InfillFAnisogridRibsAngle
		{
			get { return _infillFAnisogridRibsAngle; }
			set { _infillFAnisogridRibsAngle = value; }
		}

		private ValueInfoLimit<int> _infillFIsogridFillDensity = new ValueInfoLimit<int>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 30, 0, 80);
		public ValueInfoLimit<int> InfillFIsogridFillDensity
		{
			get { return _infillFIsogridFillDensity; }
			set { _infillFIsogridFillDensity = value; }
		}

		private ValueInfoLimit<int> _infillFIsogridFillAngle = new ValueInfoLimit<int>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 0, 0, 180);
		public ValueInfoLimit<int> InfillFIsogridFillAngle
		{
			get { return _infillFIsogridFillAngle; }
			set { _infillFIsogridFillAngle = value; }
		}

		private ValueInfoLimit<int> _infillFTetragridFillDensity = new ValueInfoLimit<int>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 30, 0, 80);
		public ValueInfoLimit<int> InfillFTetragridFillDensity
		{
			get { return _infillFTetragridFillDensity; }
			set { _infillFTetragridFillDensity = value; }
		}

		private ValueInfoLimit<int> _infillFTetragridFillAngle = new ValueInfoLimit<int>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 0, 0, 180);
		public ValueInfoLimit<int> InfillFTetragridFillAngle
		{
			get { return _infillFTetragridFillAngle; }
			set { _infillFTetragridFillAngle = value; }
		}

		private ValueInfoLimit<int> _infillFTetragridRibsAngle = new ValueInfoLimit<int>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 30, 5, 170);
		public ValueInfoLimit<int> InfillFTetragridRibsAngle
		{
			get { return _infillFTetragridRibsAngle; }
			set { _infillFTetragridRibsAngle = value; }
		}

		/// <summary>
		/// The side angle defaults to 60, and its upper bound of 89 stays below 90.
		/// </summary>
		private ValueInfoLimit<int> _infillFTetragridSideAngle = new ValueInfoLimit<int>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 60, 10, 89);
		public ValueInfoLimit<int> InfillFTetragridSideAngle
		{
			get { return _infillFTetragridSideAngle; }
			set { _infillFTetragridSideAngle = value; }
		}

		/// <summary>
		/// Like Name, the default angle list comes from a numeric-key Translator.GetCStringUTF8
		/// lookup evaluated per instance, and it is stored as a string with no bounds.
		/// </summary>
		private ValueInfo<string> _infillFSolidAngleList = new ValueInfo<string>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, Translator.GetCStringUTF8(32903));
		public ValueInfo<string> InfillFSolidAngleList
		{
			get { return _infillFSolidAngleList; }
			set { _infillFSolidAngleList = value; }
		}

		/// <summary>
		/// Rib placement defaults to NEAR_APEX and, unlike the other anisogrid fields, omits NEAT
		/// from its mask.
		/// </summary>
		private ValueInfo<AnisogridRibPlacement> _infillFAnisogridRibPlacement = new ValueInfo<AnisogridRibPlacement>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, AnisogridRibPlacement.NEAR_APEX);
		public ValueInfo<AnisogridRibPlacement> InfillFAnisogridRibPlacement
		{
			get { return _infillFAnisogridRibPlacement; }
			set { _infillFAnisogridRibPlacement = value; }
		}

		private ValueInfo<bool> _generateFiberPerimeters = new ValueInfo<bool>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> GenerateFiberPerimeters
		{
			get { return _generateFiberPerimeters; }
			set { _generateFiberPerimeters = value; }
		}

		/// <summary>
		/// The outer and inner fiber inset counts both default to 2 within 0 to 10000, with mask
		/// NEAT, EXT and OPEN.
		/// </summary>
		private ValueInfoLimit<int> _insetFOuterCount = new ValueInfoLimit<int>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 2, 0, 10000);
		public ValueInfoLimit<int> InsetFOuterCount
		{
			get { return _insetFOuterCount; }
			set { _insetFOuterCount = value; }
		}

		private ValueInfoLimit<int> _insetFInnerCount = new ValueInfoLimit<int>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 2, 0, 10000);
		public ValueInfoLimit<int> InsetFInnerCount
		{
			get { return _insetFInnerCount; }
			set { _insetFInnerCount = value; }
		}

		/// <summary>
		/// The plastic inset counts used alongside fiber default to 1 and drop NEAT from the mask.
		/// </summary>
		private ValueInfoLimit<int> _insetXPOuterWithFiberCount = new ValueInfoLimit<int>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 1, 0, 10000);
		public ValueInfoLimit<int> InsetXPOuterWithFiberCount
		{
			get { return _insetXPOuterWithFiberCount; }
			set { _insetXPOuterWithFiberCount = value; }
		}

		private ValueInfoLimit<int> _insetXPInnerWithFiberCount = new ValueInfoLimit<int>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 1, 0, 10000);
		public ValueInfoLimit<int> InsetXPInnerWithFiberCount
		{
			get { return _insetXPInnerWithFiberCount; }
			set { _insetXPInnerWithFiberCount = value; }
		}

		private ValueInfoLimit<double> _insetXFEW = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0.78, 0.1, 100);
		public ValueInfoLimit<double> InsetXFEW
		{
			get { return _insetXFEW; }
			set { _insetXFEW = value; }
		}

		/// <summary>
		/// The percentage defaults to 100 here, versus 80 for the cellular fiber infill, with the
		/// same 1 to 200 range.
		/// </summary>
		private ValueInfoLimit<double> _insetXFExtrusionFPercent = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 100, 1, 200);
		public ValueInfoLimit<double> InsetXFExtrusionFPercent
		{
			get { return _insetXFExtrusionFPercent; }
			set { _insetXFExtrusionFPercent = value; }
		}

		private ValueInfoLimit<double> _insetXFSpeedCoeff = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1, 0.1, 10);
		public ValueInfoLimit<double> InsetXFSpeedCoeff
		{
			get { return _insetXFSpeedCoeff; }
			set { _insetXFSpeedCoeff = value; }
		}

		/// <summary>
		/// The minimum perimeter length defaults to 45.0 within 0.1 to 100000.0.
		/// </summary>
		private ValueInfoLimit<double> _minimumPerimeterLength = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 45.0, 0.1, 100000.0);
		public ValueInfoLimit<double> MinimumPerimeterLength
		{
			get { return _minimumPerimeterLength; }
			set { _minimumPerimeterLength = value; }
		}

		/// <summary>
		/// The skirt is off by default. Its distance is 6.0 within 0.0 to 1000.0, and its loops are
		/// 2 within 0 to 1000.
		/// </summary>
		private ValueInfo<bool> _generateSkirt = new ValueInfo<bool>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> GenerateSkirt
		{
			get { return _generateSkirt; }
			set { _generateSkirt = value; }
		}

		private ValueInfoLimit<double> _skirtExtrusionMultP = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1, 0.1, 10);
		public ValueInfoLimit<double> SkirtExtrusionMultP
		{
			get { return _skirtExtrusionMultP; }
			set { _skirtExtrusionMultP = value; }
		}

		private ValueInfoLimit<double> _skirtDistance = new ValueInfoLimit<double>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 6.0, 0.0, 1000.0);
		public ValueInfoLimit<double> SkirtDistance
		{
			get { return _skirtDistance; }
			set { _skirtDistance = value; }
		}

		private ValueInfoLimit<int> _skirtLoops = new ValueInfoLimit<int>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 2, 0, 1000);
		public ValueInfoLimit<int> SkirtLoops
		{
			get { return _skirtLoops; }
			set { _skirtLoops = value; }
		}

		/// <summary>
		/// The solid fiber settings copy the cellular fiber triples for width, speed coefficient,
		/// segment length and extension. Only the percentage default differs.
		/// </summary>
		private ValueInfoLimit<double> _infillFSolidEW = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0.78, 0.1, 100);
		public ValueInfoLimit<double> InfillFSolidEW
		{
			get { return _infillFSolidEW; }
			set { _infillFSolidEW = value; }
		}

		private ValueInfoLimit<double> _infillFSolidExtrusionFPercent = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 100, 1, 200);
		public ValueInfoLimit<double> InfillFSolidExtrusionFPercent
		{
			get { return _infillFSolidExtrusionFPercent; }
			set { _infillFSolidExtrusionFPercent = value; }
		}

		private ValueInfoLimit<double> _infillFSolidSpeedCoeff = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1, 0.1, 10);
		public ValueInfoLimit<double> InfillFSolidSpeedCoeff
		{
			get { return _infillFSolidSpeedCoeff; }
			set { _infillFSolidSpeedCoeff = value; }
		}

		private ValueInfoLimit<double> _infillFSolidMinSegmentLength = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 10.0, 0.1, 100000.0);
		public ValueInfoLimit<double> InfillFSolidMinSegmentLength
		{
			get { return _infillFSolidMinSegmentLength; }
			set { _infillFSolidMinSegmentLength = value; }
		}
		private ValueInfoLimit<double> _infillFSolidExtendIntoPerimeters = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 0.0, -4.0, 4.0);
		public ValueInfoLimit<double> InfillFSolidExtendIntoPerimeters
		{
			get { return _infillFSolidExtendIntoPerimeters; }
			set { _infillFSolidExtendIntoPerimeters = value; }
		}

		private ValueInfoLimit<double> _infillPSolidExtrusionMultP = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1, 0.1, 10);
		public ValueInfoLimit<double> InfillPSolidExtrusionMultP
		{
			get { return _infillPSolidExtrusionMultP; }
			set { _infillPSolidExtrusionMultP = value; }
		}

		private ValueInfoLimit<double> _infillPSolidEWCoeff = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1.2, 0.1, 10);
		public ValueInfoLimit<double> InfillPSolidEWCoeff
		{
			get { return _infillPSolidEWCoeff; }
			set { _infillPSolidEWCoeff = value; }
		}

		/// <summary>
		/// Bottom and top solid layers default to 3 within 0 to 10000.
		/// </summary>
		private ValueInfoLimit<int> _infillPSolidBottomTopLayerCount = new ValueInfoLimit<int>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 3, 0, 10000);
		public ValueInfoLimit<int> InfillPSolidBottomTopLayerCount
		{
			get { return _infillPSolidBottomTopLayerCount; }
			set { _infillPSolidBottomTopLayerCount = value; }
		}

		/// <summary>
		/// The solid fill angle defaults to 45.0 and its step to 90.0, while the cellular pair both
		/// default to 0.0. Ranges are 0 to 360 and -360 to 360.
		/// </summary>
		private ValueInfoLimit<double> _infillPSolidFillAngle = new ValueInfoLimit<double>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 45.0, 0.0, 360.0);
		public ValueInfoLimit<double> InfillPSolidFillAngle
		{
			get { return _infillPSolidFillAngle; }
			set { _infillPSolidFillAngle = value; }
		}

		private ValueInfoLimit<double> _infillPSolidFillAngleStep = new ValueInfoLimit<double>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 90.0, -360.0, 360.0);
		public ValueInfoLimit<double> InfillPSolidFillAngleStep
		{
			get { return _infillPSolidFillAngleStep; }
			set { _infillPSolidFillAngleStep = value; }
		}

		private ValueInfo<bool> _infillPSolidDoThinLayersOnTop = new ValueInfo<bool>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> InfillPSolidDoThinLayersOnTop
		{
			get { return _infillPSolidDoThinLayersOnTop; }
			set { _infillPSolidDoThinLayersOnTop = value; }
		}

		private ValueInfoLimit<int> _infillPSolidSpeed = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 50, 1, 1000);
		public ValueInfoLimit<int> InfillPSolidSpeed
		{
			get { return _infillPSolidSpeed; }
			set { _infillPSolidSpeed = value; }
		}

		/// <summary>
		/// Of the support settings, only this switch carries NEAT in its mask. It defaults to
		/// false.
		/// </summary>
		private ValueInfo<bool> _generateSupport = new ValueInfo<bool>(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> GenerateSupport
		{
			get { return _generateSupport; }
			set { _generateSupport = value; }
		}

		private ValueInfoLimit<double> _supportExtrusionMultP = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1, 0.1, 10);
		public ValueInfoLimit<double> SupportExtrusionMultP
		{
			get { return _supportExtrusionMultP; }
			set { _supportExtrusionMultP = value; }
		}

		private ValueInfoLimit<double> _supportEWCoeff = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 1, 0.1, 10);
		public ValueInfoLimit<double> SupportEWCoeff
		{
			get { return _supportEWCoeff; }
			set { _supportEWCoeff = value; }
		}

		/// <summary>
		/// TREE is the default support fill, with OPEN alone in the mask.
		/// </summary>
		private ValueInfo<SupportInfillType> _supportFillType = new ValueInfo<SupportInfillType>(LM.Enums.Edition.OPEN, SupportInfillType.TREE);
		public ValueInfo<SupportInfillType> SupportFillType
		{
			get { return _supportFillType; }
			set { _supportFillType = value; }
		}

		private ValueInfoLimit<int> _supportFillDensity = new ValueInfoLimit<int>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 15, 1, 100);
		public ValueInfoLimit<int> SupportFillDensity
		{
			get { return _supportFillDensity; }
			set { _supportFillDensity = value; }
		}

		/// <summary>
		/// The support fill angle is an int from 0 to 360, whereas the plastic infill angles are
		/// doubles over the same span.
		/// </summary>
		private ValueInfoLimit<int> _supportFillAngle = new ValueInfoLimit<int>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 90, 0, 360);
		public ValueInfoLimit<int> SupportFillAngle
		{
			get { return _supportFillAngle; }
			set { _supportFillAngle = value; }
		}

		private ValueInfoLimit<int> _supportShellLoopsCount = new ValueInfoLimit<int>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 0, 0, 10000);
		public ValueInfoLimit<int> SupportShellLoopsCount
		{
			get { return _supportShellLoopsCount; }
			set { _supportShellLoopsCount = value; }
		}

		private ValueInfoLimit<int> _supportSpeed = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 40, 1, 200);
		public ValueInfoLimit<int> SupportSpeed
		{
			get { return _supportSpeed; }
			set { _supportSpeed = value; }
		}

		/// <summary>
		/// Air gaps are on by default. The top and bottom gaps that follow are ints defaulting to 2
		/// within 0 to 1000.
		/// </summary>
		private ValueInfo<bool> _supportDoAirgaps = new ValueInfo<bool>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, true);
		public ValueInfo<bool> SupportDoAirgaps
		{
			get { return _supportDoAirgaps; }
			set { _supportDoAirgaps = value; }
		}

		private ValueInfoLimit<int> _supportAirGapTop = new ValueInfoLimit<int>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 2, 0, 1000);
		public ValueInfoLimit<int> SupportAirGapTop
		{
			get { return _supportAirGapTop; }
			set { _supportAirGapTop = value; }
		}

		private ValueInfoLimit<int> _supportAirGapBottom = new ValueInfoLimit<int>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 2, 0, 1000);
		public ValueInfoLimit<int> SupportAirGapBottom
		{
			get { return _supportAirGapBottom; }
			set { _supportAirGapBottom = value; }
		}

		/// <summary>
		/// The XY distance defaults to 0.7 within 0.0 to 1000.0.
		/// </summary>
		private ValueInfoLimit<double> _supportXYDistance = new ValueInfoLimit<double>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 0.7, 0.0, 1000.0);
		public ValueInfoLimit<double> SupportXYDistance
		{
			get { return _supportXYDistance; }
			set { _supportXYDistance = value; }
		}
		/// <summary>
		/// Support expansion has a lower bound of 0.0, unlike OuterContourExpansion's -100.0, so
		/// only growth lies within its range.
		/// </summary>
		private ValueInfoLimit<double> _supportExpansion = new ValueInfoLimit<double>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 0.0, 0.0, 1000.0);
		public ValueInfoLimit<double> SupportExpansion
		{
			get { return _supportExpansion; }
			set { _supportExpansion = value; }
		}
		/// <summary>
		/// The coefficient defaults to 0.5 within 0.0 to 1000.0.
		/// </summary>
		private ValueInfoLimit<double> _selfSupportDistanceCoeff = new ValueInfoLimit<double>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, 0.5, 0.0, 1000.0);
		public ValueInfoLimit<double> SelfSupportDistanceCoeff
		{
			get { return _selfSupportDistanceCoeff; }
			set { _selfSupportDistanceCoeff = value; }
		}

		/// <summary>
		/// Internal support defaults to true with mask EXT and OPEN.
		/// </summary>
		private ValueInfo<bool> _generateInternalSupport = new ValueInfo<bool>(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN, true);
		public ValueInfo<bool> GenerateInternalSupport
		{
			get { return _generateInternalSupport; }
			set { _generateInternalSupport = value; }
		}

		/// <summary>
		/// The wipe tower switch and all of its settings below carry only OPEN in their masks.
		/// </summary>
		private ValueInfo<bool> _generateWipeTower = new ValueInfo<bool>(LM.Enums.Edition.OPEN, false);
		public ValueInfo<bool> GenerateWipeTower
		{
			get { return _generateWipeTower; }
			set { _generateWipeTower = value; }
		}

		/// <summary>
		/// X defaults to 20.0 and Y to 30.0, both within 0.0 to 1000000.0.
		/// </summary>
		private ValueInfoLimit<double> _wipeTowerPosX = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 20.0, 0.0, 1000000.0);
		public ValueInfoLimit<double> WipeTowerPosX
		{
			get { return _wipeTowerPosX; }
			set { _wipeTowerPosX = value; }
		}

		private ValueInfoLimit<double> _wipeTowerPosY = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 30.0, 0.0, 1000000.0);
		public ValueInfoLimit<double> WipeTowerPosY
		{
			get { return _wipeTowerPosY; }
			set { _wipeTowerPosY = value; }
		}

		/// <summary>
		/// Width and length share default 10.0 and a lower bound of 1.0, so a zero size lies
		/// outside their ranges.
		/// </summary>
		private ValueInfoLimit<double> _wipeTowerWidth = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 10.0, 1.0, 1000000.0);
		public ValueInfoLimit<double> WipeTowerWidth
		{
			get { return _wipeTowerWidth; }
			set { _wipeTowerWidth = value; }
		}

		private ValueInfoLimit<double> _wipeTowerLength = new ValueInfoLimit<double>(LM.Enums.Edition.OPEN, 10.0, 1.0, 1000000.0);
		public ValueInfoLimit<double> WipeTowerLength
		{
			get { return _wipeTowerLength; }
			set { _wipeTowerLength = value; }
		}

		/// <summary>
		/// The tower loops default to 4 within 1 to 100.
		/// </summary>
		private ValueInfoLimit<int> _wipeTowerLoopsCount = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 4, 1, 100);
		public ValueInfoLimit<int> WipeTowerLoopsCount
		{
			get { return _wipeTowerLoopsCount; }
			set { _wipeTowerLoopsCount = value; }
		}

		/// <summary>
		/// The tower brim loops default to 24, and the lower bound is 5. BrimLoops, by contrast,
		/// runs from 0 to 1000.
		/// </summary>
		private ValueInfoLimit<int> _wipeTowerBrimLoopsCount = new ValueInfoLimit<int>(LM.Enums.Edition.OPEN, 24, 5, 100);
		public ValueInfoLimit<int> WipeTowerBrimLoopsCount
		{
			get { return _wipeTowerBrimLoopsCount; }
			set { _wipeTowerBrimLoopsCount = value; }
		}
	}
}

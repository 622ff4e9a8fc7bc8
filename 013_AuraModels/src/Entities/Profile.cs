using System;
using System.Collections.Generic;
using System.Linq;

using Aura.Models.Enums;
using Edition = LM.Enums.Edition;
using Aura.Models.Limits;

namespace Aura.Models.Entities
{
	/// <summary>
	/// Represents a slicing profile entity.
	/// </summary>
	public class Profile : ISetting
	{
		/// <summary>
		/// Gets the identifier of the profile.
		/// </summary>
		/// <value>The identifier.</value>
		public virtual Guid Id { get; }

		/// <summary>
		/// Gets or sets the edition of the profile.
		/// </summary>
		public Edition Edition
		{
			get;
			private init;
		}

		/// <summary>
		/// Gets or sets whether the profile is Belmeto approved
		/// </summary>
		public virtual bool IsBelmetoApproved
		{
			get;
			private init;
		}

		/// <summary>
		/// Version of the seetings-
		/// </summary>
		public virtual int Version { get; set; }

		/// <summary>
		/// Gets or sets the name of the profile.
		/// </summary>
		public virtual string Name { get; set; }

		/// <summary>
		/// Gets or sets the name of the program's static parameters if they have been redefined.
		/// </summary>
		public virtual string NameOver { get; set; }

		/// <summary>
		/// Gets or sets whether the profile has universal settings which can be used for different types of objects.
		/// </summary>
		public virtual bool IsUniversal { get; set; }

		/// <summary>
		/// Gets or sets whether the profile has universal settings which can be used for different types of objects if they have been redefined.
		/// </summary>
		public virtual bool? IsUniversalOver { get; set; }

		/// <summary>
		/// Gets or sets whether to generate brim.
		/// </summary>
		public virtual bool GenerateBrim { get; set; }

		/// <summary>
		/// Gets or set whether to generate brim if it has been redefined.
		/// </summary>
		public virtual bool? GenerateBrimOver { get; set; }

		/// <summary>
		/// Gets or sets whether to generate brim in holes.
		/// </summary>
		public virtual bool GenerateBrimInHoles { get; set; }

		/// <summary>
		/// Gets or sets whether to generate brim in holes if it has been redefined.
		/// </summary>
		public virtual bool? GenerateBrimInHolesOver { get; set; }

		/// <summary>
		/// Gets or sets the ratio of the nozzle's extrusion flow depth to width when printing brim.
		/// </summary>
		public virtual double BrimEWCoeff { get; set; }

		/// <summary>
		/// Gets or sets the ratio of the nozzle's extrusion flow depth to width when printing brim if it has been redefined.
		/// </summary>
		public virtual double? BrimEWCoeffOver { get; set; }

		/// <summary>
		/// Gets or sets the multiplier of the extrusion flow when printing brim.
		/// </summary>
		public virtual double BrimExtrusionMultP { get; set; }

		/// <summary>
		/// Gets or sets the multiplier of the extrusion flow when printing brim if it has been redefined.
		/// </summary>
		public virtual double? BrimExtrusionMultPOver { get; set; }

		/// <summary>
		/// Gets or sets the number of concentric loops when printing brim.
		/// </summary>
		public virtual int BrimLoops { get; set; }

		/// <summary>
		/// Gets or sets the number of concentric loops when printing brim if it has been redefined.
		/// </summary>
		public virtual int? BrimLoopsOver { get; set; }

		/// <summary>
		/// Gets or sets the distance between the brim's first loop and the part.
		/// </summary>
		public virtual double BrimDistanceToPart { get; set; }

		/// <summary>
		/// Gets or sets the distance between the brim's first loop and the part if it has been redefined.
		/// </summary>
		public virtual double? BrimDistanceToPartOver { get; set; }

		/// <summary>
		/// Gets or sets the base width of the FCellular infill extrusion.
		/// </summary>
		public virtual double InfillFCellularEW { get; set; }

		/// <summary>
		/// Gets or sets the base width of the FCellular infill extrusion if it has been redefined.
		/// </summary>
		public virtual double? InfillFCellularEWOver { get; set; }

		/// <summary>
		/// Gets or sets the base extrusion multiplier of the FCellular infill.
		/// </summary>
		public virtual double InfillFCellularExtrusionFPercent { get; set; }

		/// <summary>
		/// Gets or sets the base extrusion multiplier of the FCellular infill if it has been redefined.
		/// </summary>
		public virtual double? InfillFCellularExtrusionFPercentOver { get; set; }

		/// <summary>
		/// Gets or sets the base speed coefficient of the FCellular infill.
		/// </summary>
		public virtual double InfillFCellularSpeedCoeff { get; set; }

		/// <summary>
		/// Gets or sets the base speed coefficient of the FCellular infill if it has been redefined.
		/// </summary>
		public virtual double? InfillFCellularSpeedCoeffOver { get; set; }

		/// <summary>
		/// Gets or sets the minimum segment length of the FCellular infill.
		/// </summary>
		public virtual double InfillFCellularMinSegmentLength { get; set; }

		/// <summary>
		/// Gets or sets the minimum segment length of the FCellular infill if it has been redefined.
		/// </summary>
		public virtual double? InfillFCellularMinSegmentLengthOver { get; set; }

		/// <summary>
		/// Gets or sets the FCellular infill's extension into perimeters.
		/// </summary>
		public virtual double InfillFCellularExtendIntoPerimeters { get; set; }

		/// <summary>
		/// Gets or sets the FCellular infill's extension into perimeters if it has been redefined.
		/// </summary>
		public virtual double? InfillFCellularExtendIntoPerimetersOver { get; set; }

		/// <summary>
		/// Gets or sets the multiplier of the PCellular infill extrusion.
		/// </summary>
		public virtual double InfillPCellularExtrusionMultP { get; set; }

		/// <summary>
		/// Gets or sets the multiplier of the PCellular infill extrusion if it has been redefined.
		/// </summary>
		public virtual double? InfillPCellularExtrusionMultPOver { get; set; }

		/// <summary>
		/// Gets or sets the ratio of the nozzle's extrusion flow depth to width when printing the PCellular infill.
		/// </summary>
		public virtual double InfillPCellularEWCoeff { get; set; }

		/// <summary>
		/// Gets or sets the ratio of the nozzle's extrusion flow depth to width when printing the PCellular infill if it has been redefined.
		/// </summary>
		public virtual double? InfillPCellularEWCoeffOver { get; set; }

		/// <summary>
		/// Gets or sets the PCellular infill's type.
		/// </summary>
		public virtual InfillType InfillPCellularFillType { get; set; }

		/// <summary>
		/// Gets or sets the PCellular infill's type if it has been redefined.
		/// </summary>
		public virtual InfillType? InfillPCellularFillTypeOver { get; set; }

		/// <summary>
		/// Gets or sets the PCellular infill's density.
		/// </summary>
		public virtual int InfillPCellularFillDensity { get; set; }

		/// <summary>
		/// Gets or sets the PCellular infill's density if it has been redefined.
		/// </summary>
		public virtual int? InfillPCellularFillDensityOver { get; set; }

		/// <summary>
		/// Gets or sets the PCellular infill's fill angle.
		/// </summary>
		public virtual double InfillPCellularFillAngle { get; set; }

		/// <summary>
		/// Gets or sets the PCellular infill's fill angle if it has been redefined.
		/// </summary>
		public virtual double? InfillPCellularFillAngleOver { get; set; }

		/// <summary>
		/// Gets or sets the step of the PCellular infill's fill angle between layers.
		/// </summary>
		public virtual double InfillPCellularFillAngleStep { get; set; }

		/// <summary>
		/// Gets or sets the step of the PCellular infill's fill angle between layers if it has been redefined.
		/// </summary>
		public virtual double? InfillPCellularFillAngleStepOver { get; set; }

		/// <summary>
		/// Gets or sets the speed of the PCellular infill extrusion.
		/// </summary>
		public virtual int InfillPCellularSpeed { get; set; }

		/// <summary>
		/// Gets or sets the speed of the PCellular infill extrusion if it has been redefined.
		/// </summary>
		public virtual int? InfillPCellularSpeedOver { get; set; }

		/// <summary>
		/// Gets or sets the multiplier of the 0-inset extrusion.
		/// </summary>
		public virtual double Inset0ExtrusionMultP { get; set; }

		/// <summary>
		/// Gets or sets the multiplier of the 0-inset extrusion if it has been redefined.
		/// </summary>
		public virtual double? Inset0ExtrusionMultPOver { get; set; }

		/// <summary>
		/// Gets or sets the ratio of the nozzle's extrusion flow depth to width of the 0-inset extrusion.
		/// </summary>
		public virtual double Inset0EWCoeff { get; set; }

		/// <summary>
		/// Gets or sets the ratio of the nozzle's extrusion flow depth to width of the 0-inset extrusion if it has been redefined.
		/// </summary>
		public virtual double? Inset0EWCoeffOver { get; set; }

		/// <summary>
		/// Gets or sets the number of the 0-inset extrusion.
		/// </summary>
		public virtual int Inset0Count { get; set; }

		/// <summary>
		/// Gets or sets the number of the 0-inset extrusion if it has been redefined.
		/// </summary>
		public virtual int? Inset0CountOver { get; set; }

		/// <summary>
		/// Gets or sets the speed of the 0-inset extrusion.
		/// </summary>
		public virtual int Inset0Speed { get; set; }

		/// <summary>
		/// Gets or sets the speed of the 0-inset extrusion if it has been redefined.
		/// </summary>
		public virtual int? Inset0SpeedOver { get; set; }

		/// <summary>
		/// Gets or sets the expansion of the outer part's contour.
		/// </summary>
		public virtual double OuterContourExpansion { get; set; }

		/// <summary>
		/// Gets or sets the expansion of the outer part's contour if it has been redefined.
		/// </summary>
		public virtual double? OuterContourExpansionOver { get; set; }

		/// <summary>
		/// Gets or sets the expansion of the part's holes.
		/// </summary>
		public virtual double HolesExpansion { get; set; }

		/// <summary>
		/// Gets or sets the expansion of the part's holes if it has been redefined.
		/// </summary>
		public virtual double? HolesExpansionOver { get; set; }

		/// <summary>
		/// Gets or sets the multiplier of the first layer extrusion.
		/// </summary>
		public virtual double FLExtrusionMultP { get; set; }

		/// <summary>
		/// Gets or sets the multiplier of the first layer extrusion if it has been redefined.
		/// </summary>
		public virtual double? FLExtrusionMultPOver { get; set; }

		/// <summary>
		/// Gets or sets the ratio of the nozzle's extrusion flow depth to width of the first layer extrusion.
		/// </summary>
		public virtual double FLEWCoeff { get; set; }

		/// <summary>
		/// Gets or sets the ratio of the nozzle's extrusion flow depth to width of the first layer extrusion if it has been redefined.
		/// </summary>
		public virtual double? FLEWCoeffOver { get; set; }

		/// <summary>
		/// Gets or sets the thickness of the first layer.
		/// </summary>
		public virtual double FLThickness { get; set; }

		/// <summary>
		/// Gets or sets the thickness of the first layer if it has been redefined.
		/// </summary>
		public virtual double? FLThicknessOver { get; set; }

		/// <summary>
		/// Gets or sets the speed of the first layer extrusion.
		/// </summary>
		public virtual int FLSpeed { get; set; }

		/// <summary>
		/// Gets or sets the speed of the first layer extrusion if it has been redefined.
		/// </summary>
		public virtual int? FLSpeedOver { get; set; }

		/// <summary>
		/// Gets or sets whether to generate top support interface.
		/// </summary>
		public virtual bool GenerateSupportTopInterface { get; set; }

		/// <summary>
		/// Gets or sets whether to generate top support interface if it has been redefined.
		/// </summary>
		public virtual bool? GenerateSupportTopInterfaceOver { get; set; }

		/// <summary>
		/// Gets or sets whether to generate bottom support interface.
		/// </summary>
		public virtual bool GenerateSupportBottomInterface { get; set; }

		/// <summary>
		/// Gets or sets whether to generate bottom support interface if it has been redefined.
		/// </summary>
		public virtual bool? GenerateSupportBottomInterfaceOver { get; set; }

		/// <summary>
		/// Gets or sets the number of top support interface layers.
		/// </summary>
		public virtual int SupportTopInterfaceLayerCount { get; set; }

		/// <summary>
		/// Gets or sets the number of top support interface layers if it has been redefined.
		/// </summary>
		public virtual int? SupportTopInterfaceLayerCountOver { get; set; }

		/// <summary>
		/// Gets or sets the number of bottom support interface layers.
		/// </summary>
		public virtual int SupportBottomInterfaceLayerCount { get; set; }

		/// <summary>
		/// Gets or sets the number of bottom support interface layers if it has been redefined.
		/// </summary>
		public virtual int? SupportBottomInterfaceLayerCountOver { get; set; }

		/// <summary>
		/// Gets or sets the multiplier of the support interface extrusion.
		/// </summary>
		public virtual double SupportInterfaceExtrusionMultrP { get; set; }

		/// <summary>
		/// Gets or sets the multiplier of the support interface extrusion if it has been redefined.
		/// </summary>
		public virtual double? SupportInterfaceExtrusionMultrPOver { get; set; }

		/// <summary>
		/// Gets or sets the number of contours in the support interfaces.
		/// </summary>
		public virtual int SupportInterfaceShellLoopsCount { get; set; }

		/// <summary>
		/// Gets or sets the number of contours in the support interfaces if if it has been redefined.
		/// </summary>
		public virtual int? SupportInterfaceShellLoopsCountOver { get; set; }

		/// <summary>
		/// Gets or sets the ratio of the nozzle's extrusion flow depth to width of the support interface extrusion.
		/// </summary>
		public virtual double SupportInterfaceEWCoeff { get; set; }

		/// <summary>
		/// Gets or sets the ratio of the nozzle's extrusion flow depth to width of the support interface extrusion if it has been redefined.
		/// </summary>
		public virtual double? SupportInterfaceEWCoeffOver { get; set; }

		/// <summary>
		/// Gets or sets the density of the support interface infill.
		/// </summary>
		public virtual int SupportInterfaceFillDensity { get; set; }

		/// <summary>
		/// Gets or sets the density of the support interface infill if it has been redefined.
		/// </summary>
		public virtual int? SupportInterfaceFillDensityOver { get; set; }

		/// <summary>
		/// Gets or sets the speed of the support interface extrusion.
		/// </summary>
		public virtual int SupportInterfaceSpeed { get; set; }

		/// <summary>
		/// Gets or sets the speed of the support interface extrusion if it has been redefined.
		/// </summary>
		public virtual int? SupportInterfaceSpeedOver { get; set; }

		/// <summary>
		/// Gets or sets the type of the support interface infill.
		/// </summary>
		public virtual InterfaceSupportInfillType SupportInterfaceFillType { get; set; }

		/// <summary>
		/// Gets or sets the type of the support interface infill if it has been redefined.
		/// </summary>
		public virtual InterfaceSupportInfillType? SupportInterfaceFillTypeOver { get; set; }

		/// <summary>
		/// Gets or sets the height of the macro layer.
		/// </summary>
		public virtual double MacroLayerHeight { get; set; }

		/// <summary>
		/// Gets or sets the height of the macro layer if it has been redefined.
		/// </summary>
		public virtual double? MacroLayerHeightOver { get; set; }

		/// <summary>
		/// Gets or sets the number of the 0-inset extrusions in a single inset macro layer.
		/// </summary>
		public virtual int Inset0RatioToMacro { get; set; }

		/// <summary>
		/// Gets or sets the number of the 0-inset extrusions in a single inset macro layer if it has been redefined.
		/// </summary>
		public virtual int? Inset0RatioToMacroOver { get; set; }

		/// <summary>
		/// Gets or sets the number of inset extrusions for each solid point in a single inset macro layer.
		/// </summary>
		public virtual int InsetXPRatioToMacro { get; set; }

		/// <summary>
		/// Gets or sets the number of inset extrusions for each solid point in a single inset macro layer if it has been redefined.
		/// </summary>
		public virtual int? InsetXPRatioToMacroOver { get; set; }

		/// <summary>
		/// Gets or sets the number of infill extrusions in a single inset macro layer.
		/// </summary>
		public virtual int InfillRatioToMacro { get; set; }

		/// <summary>
		/// Gets or sets the number of infill extrusions in a single inset macro layer if it has been redefined.
		/// </summary>
		public virtual int? InfillRatioToMacroOver { get; set; }

		/// <summary>
		/// Gets or sets how many times support structures' layers are thicker then the model's.
		/// </summary>
		public virtual int SupportThickRatioToMacro { get; set; }

		/// <summary>
		/// Gets or sets how manyentimes support structures' layers are thicker then the model's if it has been redefined.
		/// </summary>
		public virtual int? SupportThickRatioToMacroOver { get; set; }

		/// <summary>
		/// Gets or sets whether to do z-hops.
		/// </summary>
		public virtual bool DoZHop { get; set; }

		/// <summary>
		/// Gets or sets whether to do z-hops if it has been redefined.
		/// </summary>
		public virtual bool? DoZHopOver { get; set; }

		/// <summary>
		/// Gets or sets whether to do avoid crossing perimeters when moving between parts.
		/// </summary>
		public virtual bool DoAvoidCrossingPerimeters { get; set; }

		/// <summary>
		/// Gets or sets whether to do avoid crossing perimeters when moving between parts if it has been redefined.
		/// </summary>
		public virtual bool? DoAvoidCrossingPerimetersOver { get; set; }

		/// <summary>
		/// Gets or sets a coefficient which determines how far do inner perimeters avoid crossing.
		/// </summary>
		public virtual double AvoidCrossingInnerOffsetCoeff { get; set; }

		/// <summary>
		/// Gets or sets a coefficient which determines how far do inner perimeters avoid crossing if it has been redefined.
		/// </summary>
		public virtual double? AvoidCrossingInnerOffsetCoeffOver { get; set; }

		/// <summary>
		/// Gets or sets a coefficient which determines how far do outer perimeters avoid crossing.
		/// </summary>
		public virtual double AvoidCrossingOuterOffsetCoeff { get; set; }

		/// <summary>
		/// Gets or sets a coefficient which determines how far do outer perimeters avoid crossing if it has been redefined.
		/// </summary>
		public virtual double? AvoidCrossingOuterOffsetCoeffOver { get; set; }

		/// <summary>
		/// Gets or sets whether to retract filament only when crossing perimeters or retract every time.
		/// </summary>
		public virtual bool DoRetractOnlyWhenCrossingPerimeters { get; set; }

		/// <summary>
		/// Gets or sets whether to retract filament only when crossing perimeters or retract every time if has been redefined.
		/// </summary>
		public virtual bool? DoRetractOnlyWhenCrossingPerimetersOver { get; set; }

		/// <summary>
		/// Gets or sets whether to retcact filament when changing layers.
		/// </summary>
		public virtual bool DoRetractOnLayerChange { get; set; }

		/// <summary>
		/// Gets or sets whether to retcact filament when changing layers if it has been redefined.
		/// </summary>
		public virtual bool? DoRetractOnLayerChangeOver { get; set; }

		/// <summary>
		/// Gets or sets whether to coast and wipe at the end of extrusions.
		/// </summary>
		public virtual bool DoCoastAtEnd { get; set; }

		/// <summary>
		/// Gets or sets whether to coast and wipe at the end of extrusions.
		/// </summary>
		public virtual bool? DoCoastAtEndOver { get; set; }

		/// <summary>
		/// Gets or sets whether to wipe on the sides of the build platform before retraction.
		/// </summary>
		public virtual bool DoWipeNozzle { get; set; }

		/// <summary>
		/// Gets or sets whether to wipe on the sides of the build platform before retraction if it has been redefined.
		/// </summary>
		public virtual bool? DoWipeNozzleOver { get; set; }

		/// <summary>
		/// Gets or sets an additional part of the infill which is extended into perimeters.
		/// </summary>
		public virtual double InfillExtensionIntoPerimeters { get; set; }

		/// <summary>
		/// Gets or sets an additional part of the infill which is extended into perimeters if it has been redefined.
		/// </summary>
		public virtual double? InfillExtensionIntoPerimetersOver { get; set; }

		/// <summary>
		/// Gets or sets the minimum time of layer extrudion in order to start gradually slow down extrustion speed.
		/// </summary>
		public virtual int MinLayerTimeForSlowing { get; set; }

		/// <summary>
		/// Gets or sets the minimum time of layer extrudion in order to start gradually slow down extrustion speed if it has been redefined.
		/// </summary>
		public virtual int? MinLayerTimeForSlowingOver { get; set; }

		/// <summary>
		/// Gets or sets the portion of an extrusion which will be printed with with speed that decreases from the initial speed to0 by the end
		/// </summary>
		public virtual double TrimGapRatio { get; set; }

		/// <summary>
		/// Gets or sets the portion of an extrusion which will be printed with with speed that decreases from the initial speed to0 by the end if it has been redefined.
		/// </summary>
		public virtual double? TrimGapRatioOver { get; set; }

		/// <summary>
		/// Gets or sets the profile's start g-code.
		/// </summary>
		public virtual string StartGCode { get; set; }

		/// <summary>
		/// Gets or sets the profile's start g-code if it has been redefined.
		/// </summary>
		public virtual string StartGCodeOver { get; set; }

		/// <summary>
		/// Gets or sets the profile's end g-code.
		/// </summary>
		public virtual string EndGCode { get; set; }

		/// <summary>
		/// Gets or sets the profile's end g-code if it has been redefined.
		/// </summary>
		public virtual string EndGCodeOver { get; set; }

		/// <summary>
		/// Gets or sets the profile's short description.
		/// </summary>
		public virtual string Description { get; set; }

		/// <summary>
		/// Gets or sets the profile's short description if it has been redefined.
		/// </summary>
		public virtual string DescriptionOver { get; set; }

		/// <summary>
		/// Gets or sets whether to generate overhang perimeter insets.
		/// </summary>
		public virtual bool GenerateOverhangInsets { get; set; }

		/// <summary>
		/// Gets or sets whether to generate overhang perimeter insets if it has been redefined.
		/// </summary>
		public virtual bool? GenerateOverhangInsetsOver { get; set; }

		/// <summary>
		/// Gets or sets a coefficient by which the extrusion flow of processed overhang insets is multiplied.
		/// </summary>
		public virtual double OverhangInsetPFlowMultiplier { get; set; }

		/// <summary>
		/// Gets or sets a coefficient by which the extrusion flow of processed overhang insets is multiplied if it has been redefined.
		/// </summary>
		public virtual double? OverhangInsetPFlowMultiplierOver { get; set; }

		/// <summary>
		/// Gets or sets a speed of processed overhang perimeter insets.
		/// </summary>
		public virtual int OverhangInsetPSpeed { get; set; }

		/// <summary>
		/// Gets or sets a speed of processed overhang perimeter insets if it has been redefined.
		/// </summary>
		public virtual int? OverhangInsetPSpeedOver { get; set; }

		/// <summary>
		/// Gets or sets whether to generate overhang infill.
		/// </summary>
		public virtual bool GenerateOverhangInfill { get; set; }

		/// <summary>
		/// Gets or sets whether to generate overhang infill if it has been redefined.
		/// </summary>
		public virtual bool? GenerateOverhangInfillOver { get; set; }

		/// <summary>
		/// Gets or sets a value by which the temperature is changed when generating overhang infill.
		/// </summary>
		public virtual int OverhangInfillTemperatureShift { get; set; }

		/// <summary>
		/// Gets or sets a value by which the temperature is changed when generating overhang infill if it has been redefined.
		/// </summary>
		public virtual int? OverhangInfillTemperatureShiftOver { get; set; }

		/// <summary>
		/// Gets or sets the coeff of extrusion of the overhang infill.
		/// </summary>
		public virtual double OverhangInfillPExtrusionMult { get; set; }

		/// <summary>
		/// Gets or sets the coeff of extrusion of the overhang infill if it has been redefined.
		/// </summary>
		public virtual double? OverhangInfillPExtrusionMultOver { get; set; }

		/// <summary>
		/// Gets or sets the speed of the overhang infill.
		/// </summary>
		public virtual int OverhangInfillPSpeed { get; set; }

		/// <summary>
		/// Gets or sets the speed of the overhang infill if it has been redefined.
		/// </summary>
		public virtual int? OverhangInfillPSpeedOver { get; set; }

		/// <summary>
		/// Gets or sets the fan speed for the overhang perimeter infill.
		/// </summary>
		public virtual int OverhangInfillPFanSpeed { get; set; }

		/// <summary>
		/// Gets or sets the fan speed for the overhang perimeter infill if it has been redefined.
		/// </summary>
		public virtual int? OverhangInfillPFanSpeedOver { get; set; }

		/// <summary>
		/// Gets or sets whether to use the fan speed from the profile for the overhang infill.
		/// </summary>
		public virtual bool OverhangInfillPOverrideFanSpeed { get; set; }

		/// <summary>
		/// Gets or sets whether to use the fan speed from the profile for the overhang infill if it has been redefined.
		/// </summary>
		public virtual bool? OverhangInfillPOverrideFanSpeedOver { get; set; }

		/// <summary>
		/// Gets or sets the multiplier of the inset X extrusion.
		/// </summary>
		public virtual double InsetXPExtrusionMultP { get; set; }

		/// <summary>
		/// Gets or sets the multiplier of the inset X extrusion if it has been redefined.
		/// </summary>
		public virtual double? InsetXPExtrusionMultPOver { get; set; }

		/// <summary>
		/// Gets or sets the ratio of the nozzle's extrusion flow depth to width of the Inset X extrusion.
		/// </summary>
		public virtual double InsetXPEWCoeff { get; set; }

		/// <summary>
		/// Gets or sets the ratio of the nozzle's extrusion flow depth to width of the Inset X extrusion if it has been redefined.
		/// </summary>
		public virtual double? InsetXPEWCoeffOver { get; set; }

		/// <summary>
		/// Gets or sets the number of the Inset X extrusions.
		/// </summary>
		public virtual int InsetXPCount { get; set; }

		/// <summary>
		/// Gets or sets the number of the Inset X extrusions if it has been redefined.
		/// </summary>
		public virtual int? InsetXPCountOver { get; set; }

		/// <summary>
		/// Gets or sets the speed of the Inset X extrusion.
		/// </summary>
		public virtual int InsetXPSpeed { get; set; }

		/// <summary>
		/// Gets or sets the speed of the Inset X extrusion if it has been redefined.
		/// </summary>
		public virtual int? InsetXPSpeedOver { get; set; }

		/// <summary>
		/// Gets or sets whether to retract, 
		/// </summary>
		public virtual bool FiberDoZHopAfterCut { get; set; }

		/// <summary>
		/// Gets or sets whether to retract, if it has been redefined.
		/// </summary>
		public virtual bool? FiberDoZHopAfterCutOver { get; set; }

		/// <summary>
		/// Gets or sets the order in which layers are modified.
		/// </summary>
		public virtual FiberPrintOrder FiberPrintOrder { get; set; }

		/// <summary>
		/// Gets or sets the order in which layers are modified if it has been redefined.
		/// </summary>
		public virtual FiberPrintOrder? FiberPrintOrderOver { get; set; }

		/// <summary>
		/// Gets or sets the maximum speed of extrusion start areas.
		/// </summary>
		public virtual int FiberStartMaxSpeed { get; set; }

		/// <summary>
		/// Gets or sets the maximum speed of extrusion start areas
		/// </summary>
		public virtual int? FiberStartMaxSpeedOver { get; set; }

		/// <summary>
		/// Gets or sets the minimum speed of extrusion start areas.
		/// </summary>
		public virtual int FiberStartMinSpeed { get; set; }

		/// <summary>
		/// Gets or sets the minimum speed of extrusion start areas if it has been redefined.
		/// </summary>
		public virtual int? FiberStartMinSpeedOver { get; set; }

		/// <summary>
		/// Gets or sets the minimum speed to which start areas can decelerate.
		/// </summary>
		public virtual int FiberStartMinLimitSpeed { get; set; }

		/// <summary>
		/// Gets or sets the minimum speed to which start areas can decelerate if it has been redefined.
		/// </summary>
		public virtual int? FiberStartMinLimitSpeedOver { get; set; }

		/// <summary>
		/// Gets or sets the maximum speed of extrusion normal areas.
		/// </summary>
		public virtual int FiberNormalMaxSpeed { get; set; }

		/// <summary>
		/// Gets or sets the maximum speed of extrusion normal areas if it has been redefined.
		/// </summary>
		public virtual int? FiberNormalMaxSpeedOver { get; set; }

		/// <summary>
		/// Gets or sets the minimum speed of extrusion normal areas.
		/// </summary>
		public virtual int FiberNormalMinSpeed { get; set; }

		/// <summary>
		/// Gets or sets the minimum speed of extrusion normal areas if it has been redefined.
		/// </summary>
		public virtual int? FiberNormalMinSpeedOver { get; set; }

		/// <summary>
		/// Gets or sets the minimum speed to which normal areas can decelerate.
		/// </summary>
		public virtual int FiberNormalMinLimitSpeed { get; set; }

		/// <summary>
		/// Gets or sets the minimum speed to which normal areas can decelerate if it has been redefined.
		/// </summary>
		public virtual int? FiberNormalMinLimitSpeedOver { get; set; }

		/// <summary>
		/// Gets or sets the maximum speed of extrusion normal areas.
		/// </summary>
		public virtual int FiberFinishMaxSpeed { get; set; }

		/// <summary>
		/// Gets or sets the maximum speed of extrusion normal areas if it has been redefined.
		/// </summary>
		public virtual int? FiberFinishMaxSpeedOver { get; set; }

		/// <summary>
		/// Gets or sets the minimum speed of extrusion normal areas.
		/// </summary>
		public virtual int FiberFinishMinSpeed { get; set; }

		/// <summary>
		/// Gets or sets the minimum speed of extrusion normal areas if it has been redefined.
		/// </summary>
		public virtual int? FiberFinishMinSpeedOver { get; set; }

		/// <summary>
		/// Gets or sets the minimum speed to which normal areas can decelerate.
		/// </summary>
		public virtual int FiberFinishMinLimitSpeed { get; set; }

		/// <summary>
		/// Gets or sets the minimum speed to which normal areas can decelerate if it has been redefined.
		/// </summary>
		public virtual int? FiberFinishMinLimitSpeedOver { get; set; }

		/// <summary>
		/// Gets or sets whether to override movement speed of the correction segments.
		/// </summary>
		public virtual bool OverrideCorrectionSegmentSpeed { get; set; }

		/// <summary>
		/// Gets or sets whether to override movement speed of the correction segments if it has been redefined.
		/// </summary>
		public virtual bool? OverrideCorrectionSegmentSpeedOver { get; set; }

		/// <summary>
		/// Gets or sets the movement speed of the correction segments.
		/// </summary>
		public virtual double CorrectionMoveSpeed { get; set; }

		/// <summary>
		/// Gets or sets the movement speed of the correction segments if it has been redefined.
		/// </summary>
		public virtual double? CorrectionMoveSpeedOver { get; set; }

		/// <summary>
		/// Gets or sets the movement feedrate of the correction segments.
		/// </summary>
		public virtual double CorrectionMoveFiberFeedrate { get; set; }

		/// <summary>
		/// Gets or sets the movement feedrate of the correction segments if it has been redefined.
		/// </summary>
		public virtual double? CorrectionMoveFiberFeedrateOver { get; set; }

		/// <summary>
		/// Gets or sets the minimum allowed radius of the correction segments.
		/// </summary>
		public virtual double FiberMinRadius { get; set; }

		/// <summary>
		/// Gets or sets the minimum allowed radius of the correction segments if it has been redefined.
		/// </summary>
		public virtual double? FiberMinRadiusOver { get; set; }

		/// <summary>
		/// Gets or sets the maximum length of correction segments.
		/// </summary>
		public virtual double FiberMaxArcSegmentLength { get; set; }

		/// <summary>
		/// Gets or sets the maximum length of correction segments if it has been redefined.
		/// </summary>
		public virtual double? FiberMaxArcSegmentLengthOver { get; set; }

		/// <summary>
		/// Gets or sets the length of the start area after starting the extrusion.
		/// </summary>
		public virtual double FiberStartLength { get; set; }

		/// <summary>
		/// Gets or sets the length of the start area after starting the extrusion if it has been redefined.
		/// </summary>
		public virtual double? FiberStartLengthOver { get; set; }

		/// <summary>
		/// Gets or sets the slow area after the corners of the extrusions.
		/// </summary>
		public virtual double FiberSlowLength { get; set; }

		/// <summary>
		/// Gets or sets the slow area after the corners of the extrusions if it has been redefined.
		/// </summary>
		public virtual double? FiberSlowLengthOver { get; set; }

		/// <summary>
		/// Gets or sets the length of the tensioning area at the end of fiber laying.
		/// </summary>
		public virtual double FiberTensionLength { get; set; }

		/// <summary>
		/// Gets or sets the length of the tensioning area at the end of fiber laying if it has been redefined.
		/// </summary>
		public virtual double? FiberTensionLengthOver { get; set; }

		/// <summary>
		/// Gets or sets the feed rate of the filament after laying the fiber.
		/// </summary>
		public virtual double FiberTensionFeedrate { get; set; }

		/// <summary>
		/// Gets or sets the feed rate of the filament after laying the fiber if it has been redefined.
		/// </summary>
		public virtual double? FiberTensionFeedrateOver { get; set; }

		/// <summary>
		/// Gets or sets the amount of fiber to release when cutting.
		/// </summary>
		public virtual double FiberTensionReleaseFraction { get; set; }

		/// <summary>
		/// Gets or sets the amount of fiber to release when cutting if it has been redefined.
		/// </summary>
		public virtual double? FiberTensionReleaseFractionOver { get; set; }


		/// <summary>
		/// Gets or sets the filament extrusion coefficient after cutting the fiber.
		/// </summary>
		public virtual double FiberAfterCutExtrusionMultP { get; set; }

		/// <summary>
		/// Gets or sets the filament extrusion coefficient after cutting the fiber if it has been redefined.
		/// </summary>
		public virtual double? FiberAfterCutExtrusionMultPOver { get; set; }

		/// <summary>
		/// Gets or sets the generation of infill (F - dimension).
		/// </summary>
		public virtual bool GenerateFiberInfill { get; set; }

		/// <summary>
		/// Gets or sets the generation of infill (F - dimension) if it has been redefined.
		/// </summary>
		public virtual bool? GenerateFiberInfillOver { get; set; }

		/// <summary>
		/// Gets or sets the type of fiber infill dimension (F - dimension).
		/// </summary>
		public virtual FiberInfillType InfillFType { get; set; }

		/// <summary>
		/// Gets or sets the type of fiber infill dimension (F - dimension) if it has been redefined.
		/// </summary>
		public virtual FiberInfillType? InfillFTypeOver { get; set; }

		/// <summary>
		/// Gets or sets the fill density of the rhombic pattern (F - dimension).
		/// </summary>
		public virtual int InfillFRhombicFillDensity { get; set; }

		/// <summary>
		/// Gets or sets the fill density of the rhombic pattern (F - dimension) if it has been redefined.
		/// </summary>
		public virtual int? InfillFRhombicFillDensityOver { get; set; }

		/// <summary>
		/// Gets or sets the angle of the first rib of the rhombic pattern (F - dimension).
		/// </summary>
		public virtual int InfillFRhombicFirstRibAngle { get; set; }

		/// <summary>
		/// Gets or sets the angle of the first rib of the rhombic pattern (F - dimension) if it has been redefined.
		/// </summary>
		public virtual int? InfillFRhombicFirstRibAngleOver { get; set; }

		/// <summary>
		/// Gets or sets the angle of the second rib of the rhombic pattern (F - dimension).
		/// </summary>
		public virtual int InfillFRhombicSecondRibAngle { get; set; }

		/// <summary>
		/// Gets or sets the angle of the second rib of the rhombic pattern (F - dimension) if it has been redefined.
		/// </summary>
		public virtual int? InfillFRhombicSecondRibAngleOver { get; set; }

		/// <summary>
		/// Gets or sets the fill density of the anisogrid pattern (F - dimension).
		/// </summary>
		public virtual int InfillFAnisogridFillDensity { get; set; }

		/// <summary>
		/// Gets or sets the fill density of the anisogrid pattern (F - dimension) if it has been redefined.
		/// </summary>
		public virtual int? InfillFAnisogridFillDensityOver { get; set; }

		/// <summary>
		/// Gets or sets the fill angle of the anisogrid pattern (F - dimension).
		/// </summary>
		public virtual int InfillFAnisogridFillAngle { get; set; }

		/// <summary>
		/// Gets or sets the fill angle of the anisogrid pattern (F - dimension) if it has been redefined.
		/// </summary>
		public virtual int? InfillFAnisogridFillAngleOver { get; set; }

		/// <summary>
		/// Gets or sets the rib angle of the anisogrid pattern (F - dimension).
		/// </summary>
		public virtual int InfillFAnisogridRibsAngle { get; set; }

		/// <summary>
		/// Gets or sets the rib angle of the anisogrid pattern (F - dimension) if it has been redefined.
		/// </summary>
		public virtual int? InfillFAnisogridRibsAngleOver { get; set; }

		/// <summary>
		/// Gets or sets the fill density of the isogrid pattern (F - dimension).
		/// </summary>
		public virtual int InfillFIsogridFillDensity { get; set; }

		/// <summary>
		/// Gets or sets the fill density of the isogrid pattern (F - dimension) if it has been redefined.
		/// </summary>
		public virtual int? InfillFIsogridFillDensityOver { get; set; }

		/// <summary>
		/// Gets or sets the fill angle of the isogrid pattern (F - dimension).
		/// </summary>
		public virtual int InfillFIsogridFillAngle { get; set; }

		/// <summary>
		/// Gets or sets the fill angle of the isogrid pattern (F - dimension) if it has been redefined.
		/// </summary>
		public virtual int? InfillFIsogridFillAngleOver { get; set; }

		/// <summary>
		/// Gets or sets the fill density of the tetragrid pattern (F - dimension).
		/// </summary>
		public virtual int InfillFTetragridFillDensity { get; set; }

		/// <summary>
		/// Gets or sets the fill density of the tetragrid pattern (F - dimension) if it has been redefined.
		/// </summary>
		public virtual int? InfillFTetragridFillDensityOver { get; set; }

		/// <summary>
		/// Gets or sets the fill angle of the isogrid pattern (F - dimension).
		/// </summary>
		public virtual int InfillFTetragridFillAngle { get; set; }

		/// <summary>
		/// Gets or sets the fill angle of the isogrid pattern (F - dimension) if it has been redefined.
		/// </summary>
		public virtual int? InfillFTetragridFillAngleOver { get; set; }

		/// <summary>
		/// Gets or sets the rib angle of the isogrid pattern (F - dimension).
		/// </summary>
		public virtual int InfillFTetragridRibsAngle { get; set; }

		/// <summary>
		/// Gets or sets the rib angle of the isogrid pattern (F - dimension) if it has been redefined.
		/// </summary>
		public virtual int? InfillFTetragridRibsAngleOver { get; set; }

		/// <summary>
		/// Gets or sets the side angle of the isogrid pattern (F - dimension).
		/// </summary>
		public virtual int InfillFTetragridSideAngle { get; set; }

		/// <summary>
		/// Gets or sets the side angle of the isogrid pattern (F - dimension) if it has been redefined.
		/// </summary>
		public virtual int? InfillFTetragridSideAngleOver { get; set; }

		/// <summary>
		/// Gets or sets the list of fill angles for solid pattern (F - dimension).
		/// </summary>
		public virtual string InfillFSolidAngleList { get; set; }

		/// <summary>
		/// Gets or sets the list of fill angles for solid pattern (F - dimension) if it has been redefined.
		/// </summary>
		public virtual string InfillFSolidAngleListOver { get; set; }

		/// <summary>
		/// Gets or sets the layer on which ribs are laid in anisogrid infill (F - dimension).
		/// </summary>
		public virtual AnisogridRibPlacement InfillFAnisogridRibPlacement { get; set; }

		/// <summary>
		/// Gets or sets the layer on which ribs are laid in anisogrid infill (F - dimension) if it has been redefined.
		/// </summary>
		public virtual AnisogridRibPlacement? InfillFAnisogridRibPlacementOver { get; set; }

		/// <summary>
		/// Gets or sets the generation of perimeters (F - dimension).
		/// </summary>
		public virtual bool GenerateFiberPerimeters { get; set; }

		/// <summary>
		/// Gets or sets the generation of perimeters (F - dimension) if it has been redefined.
		/// </summary>
		public virtual bool? GenerateFiberPerimetersOver { get; set; }

		/// <summary>
		/// Gets or sets number of external fiber-filled perimeters (F - dimension).
		/// </summary>
		public virtual int InsetFOuterCount { get; set; }

		/// <summary>
		/// Gets or sets number of external fiber-filled perimeters (F - dimension) if it has been redefined.
		/// </summary>
		public virtual int? InsetFOuterCountOver { get; set; }

		/// <summary>
		/// Gets or sets number of internal fiber-filled perimeters (F - dimension).
		/// </summary>
		public virtual int InsetFInnerCount { get; set; }

		/// <summary>
		/// Gets or sets number of internal fiber-filled perimeters (F - dimension) if it has been redefined.
		/// </summary>
		public virtual int? InsetFInnerCountOver { get; set; }

		/// <summary>
		/// Gets or sets number of outer perimeters with fiber (X+P).
		/// </summary>
		public virtual int InsetXPOuterWithFiberCount { get; set; }

		/// <summary>
		/// Gets or sets number of outer perimeters with fiber (X+P) if it has been redefined.
		/// </summary>
		public virtual int? InsetXPOuterWithFiberCountOver { get; set; }

		/// <summary>
		/// Gets or sets number of inner perimeters with fiber (X+P).
		/// </summary>
		public virtual int InsetXPInnerWithFiberCount { get; set; }

		/// <summary>
		/// Gets or sets number of inner perimeters with fiber (X+P) if it has been redefined.
		/// </summary>
		public virtual int? InsetXPInnerWithFiberCountOver { get; set; }

		/// <summary>
		/// Gets or sets coefficient (width/height) of plastic extrusions in the fiber perimeters.
		/// </summary>
		public virtual double InsetXFEW { get; set; }

		/// <summary>
		/// Gets or sets coefficient (width/height) of plastic extrusions in the fiber perimeters if it has been redefined.
		/// </summary>
		public virtual double? InsetXFEWOver { get; set; }

		/// <summary>
		/// Gets or sets volume of plastic extruded in the fiber perimeters.
		/// </summary>
		public virtual double InsetXFExtrusionFPercent { get; set; }

		/// <summary>
		/// Gets or sets volume of plastic extruded in the fiber perimeters if it has been redefined.
		/// </summary>
		public virtual double? InsetXFExtrusionFPercentOver { get; set; }

		/// <summary>
		/// Gets or sets the fiber perimeters print speed coefficient.
		/// </summary>
		public virtual double InsetXFSpeedCoeff { get; set; }

		/// <summary>
		/// Gets or sets the fiber perimeters print speed coefficient if it has been redefined.
		/// </summary>
		public virtual double? InsetXFSpeedCoeffOver { get; set; }

		/// <summary>
		/// Gets or sets the length threshold below which perimeters are not generated.
		/// </summary>
		public virtual double MinimumPerimeterLength { get; set; }

		/// <summary>
		/// Gets or sets the length threshold below which perimeters are not generated if it has been redefined.
		/// </summary>
		public virtual double? MinimumPerimeterLengthOver { get; set; }

		/// <summary>
		/// Gets or sets the generation of skirt.
		/// </summary>
		public virtual bool GenerateSkirt { get; set; }

		/// <summary>
		/// Gets or sets the generation of skirt if it has been redefined.
		/// </summary>
		public virtual bool? GenerateSkirtOver { get; set; }

		/// <summary>
		/// Gets or sets the print volume coefficient of the skirt.
		/// </summary>
		public virtual double SkirtExtrusionMultP { get; set; }

		/// <summary>
		/// Gets or sets the print volume coefficient of the skirt if it has been redefined.
		/// </summary>
		public virtual double? SkirtExtrusionMultPOver { get; set; }

		/// <summary>
		/// Gets or sets the distance between part and the skirt.
		/// </summary>
		public virtual double SkirtDistance { get; set; }

		/// <summary>
		/// Gets or sets the distance between part and the skirt if it has been redefined.
		/// </summary>
		public virtual double? SkirtDistanceOver { get; set; }

		/// <summary>
		/// Gets or sets number of closed skirt loops.
		/// </summary>
		public virtual int SkirtLoops { get; set; }

		/// <summary>
		/// Gets or sets number of closed skirt loops if it has been redefined.
		/// </summary>
		public virtual int? SkirtLoopsOver { get; set; }

		/// <summary>
		/// Gets or sets the coefficient of width of plastic extrusions in the fiber-filled infill (F - dimension).
		/// </summary>
		public virtual double InfillFSolidEW { get; set; }

		/// <summary>
		/// Gets or sets the coefficient of width of plastic extrusions in the fiber-filled infill if it has been redefined.
		/// </summary>
		public virtual double? InfillFSolidEWOver { get; set; }

		/// <summary>
		/// Gets or sets the volume of plastic in the fiber-filled infill.
		/// </summary>
		public virtual double InfillFSolidExtrusionFPercent { get; set; }

		/// <summary>
		/// Gets or sets the volume of plastic in the fiber-filled infill if it has been redefined.
		/// </summary>
		public virtual double? InfillFSolidExtrusionFPercentOver { get; set; }

		/// <summary>
		/// Gets or sets the print speed coefficient of the fiber-filled infill.
		/// </summary>
		public virtual double InfillFSolidSpeedCoeff { get; set; }

		/// <summary>
		/// Gets or sets the print speed coefficient of the fiber-filled infill if it has been redefined.
		/// </summary>
		public virtual double? InfillFSolidSpeedCoeffOver { get; set; }

		/// <summary>
		/// Gets or sets the the minimum length of the fiber-filled segment of the infill.
		/// </summary>
		public virtual double InfillFSolidMinSegmentLength { get; set; }

		/// <summary>
		/// Gets or sets the the minimum length of the fiber-filled segment of the infill if it has not been redefined.
		/// </summary>
		public virtual double? InfillFSolidMinSegmentLengthOver { get; set; }

		/// <summary>
		/// Gets or sets fiber-filled infill lines extension at each end.
		/// </summary>
		public virtual double InfillFSolidExtendIntoPerimeters { get; set; }

		/// <summary>
		/// Gets or sets fiber-filled infill lines extension at each end if it has been redefined.
		/// </summary>
		public virtual double? InfillFSolidExtendIntoPerimetersOver { get; set; }

		/// <summary>
		/// Gets or sets the plastic extrusion volume coefficient of the plastic infill.
		/// </summary>
		public virtual double InfillPSolidExtrusionMultP { get; set; }

		/// <summary>
		/// Gets or sets the plastic extrusion volume coefficient of the plastic infill if it has been redefined.
		/// </summary>
		public virtual double? InfillPSolidExtrusionMultPOver { get; set; }

		/// <summary>
		/// Gets or sets the ratio of plastic extrusion width to height in the plastic infill.
		/// </summary>
		public virtual double InfillPSolidEWCoeff { get; set; }

		/// <summary>
		/// Gets or sets the ratio of plastic extrusion width to height in the plastic infill if it has been redefined.
		/// </summary>
		public virtual double? InfillPSolidEWCoeffOver { get; set; }

		/// <summary>
		/// Gets or sets the number of layers filled in pure plastic on the top and bottom of the model.
		/// </summary>
		public virtual int InfillSBottomTopLayerCount { get; set; }

		/// <summary>
		/// Gets or sets the number of layers filled in pure plastic on the top and bottom of the model if it has been redefined.
		/// </summary>
		public virtual int? InfillSBottomTopLayerCountOver { get; set; }

		/// <summary>
		/// Gets or sets the angle of filling the plastic infill.
		/// </summary>
		public virtual double InfillPSolidFillAngle { get; set; }

		/// <summary>
		/// Gets or sets the angle of filling the plastic infill if it has been redefined.
		/// </summary>
		public virtual double? InfillPSolidFillAngleOver { get; set; }

		/// <summary>
		/// Gets or sets the layer increment of the angle of filling the plastic infill when printing a model.
		/// </summary>
		public virtual double InfillPSolidFillAngleStep { get; set; }

		/// <summary>
		/// Gets or sets the layer increment of the angle of filling the plastic infill when printing a model if it has been redefined.
		/// </summary>
		public virtual double? InfillPSolidFillAngleStepOver { get; set; }

		/// <summary>
		/// Gets or sets whether to generate thin layers at the top of the model.
		/// </summary>
		public virtual bool InfillPSolidDoThinLayersOnTop { get; set; }

		/// <summary>
		/// Gets or sets whether to generate thin layers at the top of the model if it has been redefined.
		/// </summary>
		public virtual bool? InfillPSolidDoThinLayersOnTopOver { get; set; }

		/// <summary>
		/// Gets or sets the print speed of the pure plastic infill.
		/// </summary>
		public virtual int InfillPSolidSpeed { get; set; }

		/// <summary>
		/// Gets or sets the print speed of the pure plastic infill if it has been redefined.
		/// </summary>
		public virtual int? InfillPSolidSpeedOver { get; set; }

		/// <summary>
		/// Gets or sets the generation of support.
		/// </summary>
		public virtual bool GenerateSupport { get; set; }

		/// <summary>
		/// Gets or sets the generation of support if it has been redefined.
		/// </summary>
		public virtual bool? GenerateSupportOver { get; set; }

		/// <summary>
		/// Gets or sets the extrusion coefficient of the supports.
		/// </summary>
		public virtual double SupportExtrusionMultP { get; set; }

		/// <summary>
		/// Gets or sets the extrusion coefficient of the supports if it has been redefined.
		/// </summary>
		public virtual double? SupportExtrusionMultPOver { get; set; }

		/// <summary>
		/// Gets or sets the ratio of the width to height of the support.
		/// </summary>
		public virtual double SupportEWCoeff { get; set; }

		/// <summary>
		/// Gets or sets the ratio of the width to height of the support if it has been redefined.
		/// </summary>
		public virtual double? SupportEWCoeffOver { get; set; }

		/// <summary>
		/// Gets or sets the support infill type.
		/// </summary>
		public virtual SupportInfillType SupportFillType { get; set; }

		/// <summary>
		/// Gets or sets the support infill type if it has been redefined.
		/// </summary>
		public virtual SupportInfillType? SupportFillTypeOver { get; set; }

		/// <summary>
		/// Gets or sets the support infill density.
		/// </summary>
		public virtual int SupportFillDensity { get; set; }

		/// <summary>
		/// Gets or sets the support infill density if it has been redefined.
		/// </summary>
		public virtual int? SupportFillDensityOver { get; set; }

		/// <summary>
		/// Gets or sets the filling angle of support.
		/// </summary>
		public virtual int SupportFillAngle { get; set; }

		/// <summary>
		/// Gets or sets the filling angle of support if it has been redefined.
		/// </summary>
		public virtual int? SupportFillAngleOver { get; set; }

		/// <summary>
		/// Gets or sets the number of support extrusions.
		/// </summary>
		public virtual int SupportShellLoopsCount { get; set; }

		/// <summary>
		/// Gets or sets the number of support extrusions if it has been redefined.
		/// </summary>
		public virtual int? SupportShellLoopsCountOver { get; set; }

		/// <summary>
		/// Gets or sets the printing speed of the support.
		/// </summary>
		public virtual int SupportSpeed { get; set; }

		/// <summary>
		/// Gets or sets the printing speed of the support if it has been redefined.
		/// </summary>
		public virtual int? SupportSpeedOver { get; set; }

		/// <summary>
		/// Gets or sets whether to generate airgaps.
		/// </summary>
		public virtual bool SupportDoAirgaps { get; set; }

		/// <summary>
		/// Gets or sets whether to generate top airgaps if it has been redefined
		/// </summary>
		public virtual bool? SupportDoAirgapsOver { get; set; }

		/// <summary>
		/// Gets or sets the airgap at the top of the support.
		/// </summary>
		public virtual int SupportAirGapTop { get; set; }

		/// <summary>
		/// Gets or sets the airgap at the top of the support if it has been redefined.
		/// </summary>
		public virtual int? SupportAirGapTopOver { get; set; }

		/// <summary>
		/// Gets or sets the airgap at the bottom of the support.
		/// </summary>
		public virtual int SupportAirGapBottom { get; set; }

		/// <summary>
		/// Gets or sets the airgap at the bottom of the support if it has been redefined.
		/// </summary>
		public virtual int? SupportAirGapBottomOver { get; set; }

		/// <summary>
		/// Gets or sets the minimum distance between the surfaces of the model and the supports.
		/// </summary>
		public virtual double SupportXYDistance { get; set; }

		/// <summary>
		/// Gets or sets the minimum distance between the surfaces of the model and the supports if it has been redefined.
		/// </summary>
		public virtual double? SupportXYDistanceOver { get; set; }

		/// <summary>
		/// Gets or sets the expansion of the support.
		/// </summary>
		public virtual double SupportExpansion { get; set; }

		/// <summary>
		/// Gets or sets the expansion of the support if it has been redefined.
		/// </summary>
		public virtual double? SupportExpansionOver { get; set; }

		/// <summary>
		/// Gets or sets the coefficient of self-support zone at the times of the thickness of the support's layer.
		/// </summary>
		public virtual double SelfSupportDistanceCoeff { get; set; }

		/// <summary>
		/// Gets or sets the coefficient of self-support zone at the times of the thickness of the support's layer if it has been redefined.
		/// </summary>
		public virtual double? SelfSupportDistanceCoeffOver { get; set; }

		/// <summary>
		/// Gets or sets whether to generate internal support.
		/// </summary>
		public virtual bool GenerateInternalSupport { get; set; }

		/// <summary>
		/// Gets or sets whether to generate internal support if it has been redefined.
		/// </summary>
		public virtual bool? GenerateInternalSupportOver { get; set; }

		/// <summary>
		/// Gets or sets whether to generate wipe tower.
		/// </summary>
		public virtual bool GenerateWipeTower { get; set; }

		/// <summary>
		/// Gets or sets whether to generate wipe tower if it has been redefined.
		/// </summary>
		public virtual bool? GenerateWipeTowerOver { get; set; }

		/// <summary>
		/// Gets or sets the X-coordinate of the wipe tower.
		/// </summary>
		public virtual double WipeTowerPosX { get; set; }

		/// <summary>
		/// Gets or sets the X-coordinate of the wipe tower if it has been redefined.
		/// </summary>
		public virtual double? WipeTowerPosXOver { get; set; }

		/// <summary>
		/// Gets or sets the Y-coordinate of the wipe tower.
		/// </summary>
		public virtual double WipeTowerPosY { get; set; }

		/// <summary>
		/// Gets or sets the Y-coordinate of the wipe tower if it has been redefined.
		/// </summary>
		public virtual double? WipeTowerPosYOver { get; set; }

		/// <summary>
		/// Gets or sets the width of the wipe tower.
		/// </summary>
		public virtual double WipeTowerWidth { get; set; }

		/// <summary>
		/// Gets or sets the width of the wipe tower if it has been redefined.
		/// </summary>
		public virtual double? WipeTowerWidthOver { get; set; }

		/// <summary>
		/// Gets or sets the length of the wipe tower.
		/// </summary>
		public virtual double WipeTowerLength { get; set; }

		/// <summary>
		/// Gets or sets the length of the wipe tower if it has been redefined.
		/// </summary>
		public virtual double? WipeTowerLengthOver { get; set; }

		/// <summary>
		/// Gets or sets the number of inset loops on the wipe tower.
		/// </summary>
		public virtual int WipeTowerLoopsCount { get; set; }

		/// <summary>
		/// Gets or sets the number of inset loops on the wipe tower if it has been redefined.
		/// </summary>
		public virtual int? WipeTowerLoopsCountOver { get; set; }

		/// <summary>
		/// Gets or sets the number of brim loops on the wipe tower.
		/// </summary>
		public virtual int WipeTowerBrimLoopsCount { get; set; }

		/// <summary>
		/// Gets or sets the number of brim loops on the wipe tower if it has been redefined.
		/// </summary>
		public virtual int? WipeTowerBrimLoopsCountOver { get; set; }

		/// <summary>
		/// Gets or sets the profile materials.
		/// </summary>
		public IEnumerable<ProfileMaterial> ProfileMaterials { get; set; }

		/// <summary>
		/// Checking whether the angle settings are correct separated by "/" 
		/// </summary>
		/// <param name="angleStr">An instance of <see cref="string"/> angle string.</param>
		/// <param name="cultureInfo">Culture info</param>
		/// <returns>Whether the angle settings are correct</returns>
		/// <returns>"true" if the angle settings are specified correctly, otherwise - "false"</returns>
		public static (bool, List<int>) CheckAngles (string angleStr, System.Globalization.CultureInfo cultureInfo = null )
		{
			// A null culture falls back to the invariant culture, so "12.5" parses the same on
			// every machine. Under a culture whose decimal separator is a comma, "12,5" is read as
			// twelve and a half and "12.5" is rejected.
			cultureInfo ??= System.Globalization.CultureInfo.InvariantCulture;

			// This list is returned to the caller and holds the angles in the order they appear in
			// the string.
			List<int> angleList = new List<int>();

			// An empty string counts as a valid list of no angles and returns (true, empty list).
			// A null string throws ArgumentNullException from Any() before any parsing is done.
			if (!angleStr.Any())
				return (true, angleList);
			
			// Each piece between slashes is parsed on its own. Doubled, leading or trailing
			// slashes give empty pieces, and an empty piece fails both parses, so "0//90" or
			// "0/90/" makes the whole check fail.
			string[] angles = angleStr.Split('/');

			for ( int i = 0; i < angles.Length; i++ )
			{
				// No trimming is done, and the number styles given do not allow whitespace, so "0
				// / 90" fails.
				string s = angles[i];
				int sInt;
				// Integer parsing is tried first so whole numbers keep their exact value.
				// AllowDecimalPoint lets "45.0" pass as 45, but int.TryParse rejects a nonzero
				// fraction such as "45.5", which falls through to the double branch.
				if ( !int.TryParse(s, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, cultureInfo, out sInt) )
				{
					double sDb;
					// The same number styles apply here, so exponents and thousands separators are
					// rejected in both branches. A value too large for int also ends up here and
					// then fails the cast below.
					if ( double.TryParse(s, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, cultureInfo, out sDb) )
					{
						// Math.Round uses banker's rounding, so ties go to the even integer: 45.5
						// becomes 46, 44.5 becomes 44, and -0.5 becomes 0.
						angleList.Add((int)Math.Round(sDb));
					}
					else
					{
						// One bad piece rejects the whole string. A fresh empty list is returned,
						// not the partial list, so callers never see angles parsed before the
						// error.
						return (false, new List<int>());
					}
				}
				else
				{
					// Negative angles and duplicate angles are kept as given. There is no range
					// check and no de-duplication.
					angleList.Add(sInt);
				}
			}
			// Reached only when every piece parsed, so the list has exactly one angle per
			// slash-separated piece.
			return(true, angleList);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Aura.Models.Entities.Profile"/> class.
		/// </summary>
		protected Profile()
		{

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Aura.Models.Entities.Profile"/> class with the specified unique identifier.
		/// </summary>
		/// <param name="id">An instance of <see cref="T:Guid"/> class that represents a unique identifier.</param>
		public Profile(Guid id)
		{
			// Only the identifier is set. Every other setting keeps its CLR default (0, false,
			// null or the first enum member) until assigned, and every override starts as null.
			Id = id;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Profile"/> class.
		/// </summary>
		public Profile(
			Guid id, Edition edition, bool isBelmetoApproved, int version, string name, string nameOver, bool isUniversal, bool? isUniversalOver, bool generateBrim, bool? generateBrimOver, bool generateBrimInHoles, bool? generateBrimInHolesOver, double brimEWCoeff, double? brimEWCoeffOver, double brimExtrusionMultP, double? brimExtrusionMultPOver, int brimLoops, int? brimLoopsOver, double brimDistanceToPart, double? brimDistanceToPartOver, double infillFCellularEW, double? infillFCellularEWOver, double infillFCellularExtrusionFPercent, double? infillFCellularExtrusionFPercentOver, double infillFCellularSpeedCoeff, double? infillFCellularSpeedCoeffOver, double infillFCellularMinSegmentLength, double? infillFCellularMinSegmentLengthOver, double infillFCellularExtendIntoPerimeters, double? infillFCellularExtendIntoPerimetersOver, double infillPCellularExtrusionMultP, double? infillPCellularExtrusionMultPOver, double infillPCellularEWCoeff, double? infillPCellularEWCoeffOver, InfillType infillPCellularFillType, InfillType? infillPCellularFillTypeOver, int infillPCellularFillDensity, int? infillPCellularFillDensityOver, double infillPCellularFillAngle, double? infillPCellularFillAngleOver, double infillPCellularFillAngleStep, double? infillPCellularFillAngleStepOver, int infillPCellularSpeed, int? infillPCellularSpeedOver, double inset0ExtrusionMultP, double? inset0ExtrusionMultPOver, double inset0EWCoeff, double? inset0EWCoeffOver, int inset0Count, int? inset0CountOver, int inset0Speed, int? inset0SpeedOver, double outerContourExpansion, double? outerContourExpansionOver, double holesExpansion, double? holesExpansionOver, double flExtrusionMultP, double? flExtrusionMultPOver, double flewCoeff, double? flewCoeffOver, double flThickness, double? flThicknessOver, int flSpeed, int? flSpeedOver, bool generateSupportTopInterface, bool? generateSupportTopInterfaceOver, bool generateSupportBottomInterface, bool? generateSupportBottomInterfaceOver, int supportTopInterfaceLayerCount, int? supportTopInterfaceLayerCountOver, int supportBottomInterfaceLayerCount, int? supportBottomInterfaceLayerCountOver, double supportInterfaceExtrusionMultrP, double? supportInterfaceExtrusionMultrPOver, int supportInterfaceShellLoopsCount, int? supportInterfaceShellLoopsCountOver, double supportInterfaceEWCoeff, double? supportInterfaceEWCoeffOver, int supportInterfaceFillDensity, int? supportInterfaceFillDensityOver, int supportInterfaceSpeed, int? supportInterfaceSpeedOver, InterfaceSupportInfillType supportInterfaceFillType, InterfaceSupportInfillType? supportInterfaceFillTypeOver, double macroLayerHeight, double? macroLayerHeightOver, int inset0RatioToMacro, int? inset0RatioToMacroOver, int insetXPRatioToMacro, int? insetXPRatioToMacroOver, int infillRatioToMacro, int? infillRatioToMacroOver, int supportThickRatioToMacro, int? supportThickRatioToMacroOver, bool doZHop, bool? doZHopOver, bool doAvoidCrossingPerimeters, bool? doAvoidCrossingPerimetersOver, double avoidCrossingInnerOffsetCoeff, double? avoidCrossingInnerOffsetCoeffOver, double avoidCrossingOuterOffsetCoeff, double? avoidCrossingOuterOffsetCoeffOver, bool doRetractOnlyWhenCrossingPerimeters, bool? doRetractOnlyWhenCrossingPerimetersOver, bool doRetractOnLayerChange, bool? doRetractOnLayerChangeOver, bool doCoastAtEnd, bool? doCoastAtEndOver, bool doWipeNozzle, bool? doWipeNozzleOver, double infillExtensionIntoPerimeters, double? infillExtensionIntoPerimetersOver, int minLayerTimeForSlowing, int? minLayerTimeForSlowingOver, double trimGapRatio, double? trimGapRatioOver, string startGCode, string startGCodeOver, string endGCode, string endGCodeOver, string description, string descriptionOver, bool generateOverhangInsets, bool? generateOverhangInsetsOver, double overhangInsetPFlowMultiplier, double? overhangInsetPFlowMultiplierOver, int overhangInsetPSpeed, int? overhangInsetPSpeedOver, bool generateOverhangInfill, bool? generateOverhangInfillOver, int overhangInfillTemperatureShift, int? overhangInfillTemperatureShiftOver, double overhangInfillPExtrusionMult, double? overhangInfillPExtrusionMultOver, int overhangInfillPSpeed, int? overhangInfillPSpeedOver, int overhangInfillPFanSpeed, int? overhangInfillPFanSpeedOver, bool overhangInfillPOverrideFanSpeed, bool? overhangInfillPOverrideFanSpeedOver, double insetXPExtrusionMultP, double? insetXPExtrusionMultPOver, double insetXpewCoeff, double? insetXpewCoeffOver, int insetXPCount, int? insetXPCountOver, int insetXPSpeed, int? insetXPSpeedOver, bool fiberDoZHopAfterCut, bool? fiberDoZHopAfterCutOver, FiberPrintOrder fiberPrintOrder, FiberPrintOrder? fiberPrintOrderOver, int fiberStartMaxSpeed, int? fiberStartMaxSpeedOver, int fiberStartMinSpeed, int? fiberStartMinSpeedOver, int fiberStartMinLimitSpeed, int? fiberStartMinLimitSpeedOver, int fiberNormalMaxSpeed, int? fiberNormalMaxSpeedOver, int fiberNormalMinSpeed, int? fiberNormalMinSpeedOver, int fiberNormalMinLimitSpeed, int? fiberNormalMinLimitSpeedOver, int fiberFinishMaxSpeed, int? fiberFinishMaxSpeedOver, int fiberFinishMinSpeed, int? fiberFinishMinSpeedOver, int fiberFinishMinLimitSpeed, int? fiberFinishMinLimitSpeedOver, bool overrideCorrectionSegmentSpeed, bool? overrideCorrectionSegmentSpeedOver, double correctionMoveSpeed, double? correctionMoveSpeedOver, double correctionMoveFiberFeedrate, double? correctionMoveFiberFeedrateOver, double fiberMinRadius, double? fiberMinRadiusOver, double fiberMaxArcSegmentLength, double? fiberMaxArcSegmentLengthOver, double fiberStartLength, double? fiberStartLengthOver, double fiberSlowLength, double? fiberSlowLengthOver, double fiberTensionLength, double? fiberTensionLengthOver, double fiberTensionFeedrate, double? fiberTensionFeedrateOver, double fiberTensionReleaseFraction, double? fiberTensionReleaseFractionOver, double fiberAfterCutExtrusionMultP, double? fiberAfterCutExtrusionMultPOver, bool generateFiberInfill, bool? generateFiberInfillOver, FiberInfillType infillFType, FiberInfillType? infillFTypeOver, int infillFRhombicFillDensity, int? infillFRhombicFillDensityOver, int infillFRhombicFirstRibAngle, int? infillFRhombicFirstRibAngleOver, int infillFRhombicSecondRibAngle, int? infillFRhombicSecondRibAngleOver, int infillFAnisogridFillDensity, int? infillFAnisogridFillDensityOver, int infillFAnisogridFillAngle, int? infillFAnisogridFillAngleOver, int infillFAnisogridRibsAngle, int? infillFAnisogridRibsAngleOver, int infillFIsogridFillDensity, int? infillFIsogridFillDensityOver, int infillFIsogridFillAngle, int? infillFIsogridFillAngleOver, int infillFTetragridFillDensity, int? infillFTetragridFillDensityOver, int infillFTetragridFillAngle, int? infillFTetragridFillAngleOver, int infillFTetragridRibsAngle, int? infillFTetragridRibsAngleOver, int infillFTetragridSideAngle, int? infillFTetragridSideAngleOver, string infillFSolidAngleList, string infillFSolidAngleListOver, AnisogridRibPlacement infillFAnisogridRibPlacement, AnisogridRibPlacement? infillFAnisogridRibPlacementOver, bool generateFiberPerimeters, bool? generateFiberPerimetersOver, int insetFOuterCount, int? insetFOuterCountOver, int insetFInnerCount, int? insetFInnerCountOver, int insetXPOuterWithFiberCount, int? insetXPOuterWithFiberCountOver, int insetXPInnerWithFiberCount, int? insetXPInnerWithFiberCountOver, double insetXfew, double? insetXfewOver, double insetXFExtrusionFPercent, double? insetXFExtrusionFPercentOver, double insetXFSpeedCoeff, double? insetXFSpeedCoeffOver, double minimumPerimeterLength, double? minimumPerimeterLengthOver, bool generateSkirt, bool? generateSkirtOver, double skirtExtrusionMultP, double? skirtExtrusionMultPOver, double skirtDistance, double? skirtDistanceOver, int skirtLoops, int? skirtLoopsOver, double infillFSolidEW, double? infillFSolidEWOver, double infillFSolidExtrusionFPercent, double? infillFSolidExtrusionFPercentOver, double infillFSolidSpeedCoeff, double? infillFSolidSpeedCoeffOver, double infillFSolidMinSegmentLength, double? infillFSolidMinSegmentLengthOver, double infillFSolidExtendIntoPerimeters, double? infillFSolidExtendIntoPerimetersOver, double infillPSolidExtrusionMultP, double? infillPSolidExtrusionMultPOver, double infillPSolidEWCoeff, double? infillPSolidEWCoeffOver, int infillSBottomTopLayerCount, int? infillSBottomTopLayerCountOver, double infillPSolidFillAngle, double? infillPSolidFillAngleOver, double infillPSolidFillAngleStep, double? infillPSolidFillAngleStepOver, bool infillPSolidDoThinLayersOnTop, bool? infillPSolidDoThinLayersOnTopOver, int infillPSolidSpeed, int? infillPSolidSpeedOver, bool generateSupport, bool? generateSupportOver, double supportExtrusionMultP, double? supportExtrusionMultPOver, double supportEWCoeff, double? supportEWCoeffOver, SupportInfillType supportFillType, SupportInfillType? supportFillTypeOver, int supportFillDensity, int? supportFillDensityOver, int supportFillAngle, int? supportFillAngleOver, int supportShellLoopsCount, int? supportShellLoopsCountOver, int supportSpeed, int? supportSpeedOver, bool supportDoAirgaps, bool? supportDoAirgapsOver, int supportAirGapTop, int? supportAirGapTopOver, int supportAirGapBottom, int? supportAirGapBottomOver, double supportXYDistance, double? supportXYDistanceOver, double supportExpansion, double? supportExpansionOver, double selfSupportDistanceCoeff, double? selfSupportDistanceCoeffOver, bool generateInternalSupport, bool? generateInternalSupportOver, bool generateWipeTower, bool? generateWipeTowerOver, double wipeTowerPosX, double? wipeTowerPosXOver, double wipeTowerPosY, double? wipeTowerPosYOver, double wipeTowerWidth, double? wipeTowerWidthOver, double wipeTowerLength, double? wipeTowerLengthOver, int wipeTowerLoopsCount, int? wipeTowerLoopsCountOver, int wipeTowerBrimLoopsCount, int? wipeTowerBrimLoopsCountOver)
		{
			// Each setting takes a base value plus an override, and the override is stored as
			// given, not merged into the base. A non-null override stays pending until FixChanges
			// or FixChangesSetup applies it.
			Id = id;

			// Edition and IsBelmetoApproved have init-only setters, so they can be set only here,
			// in an object initializer (as in Create), or by a serializer.
			Edition = edition;
			IsBelmetoApproved = isBelmetoApproved;
			Version = version;
			Name = name;
			NameOver = nameOver;
			IsUniversal = isUniversal;
			IsUniversalOver = isUniversalOver;
			GenerateBrim = generateBrim;
			GenerateBrimOver = generateBrimOver;
			GenerateBrimInHoles = generateBrimInHoles;
			GenerateBrimInHolesOver = generateBrimInHolesOver;
			BrimEWCoeff = brimEWCoeff;
			BrimEWCoeffOver = brimEWCoeffOver;
			BrimExtrusionMultP = brimExtrusionMultP;
			BrimExtrusionMultPOver = brimExtrusionMultPOver;
			BrimLoops = brimLoops;
			BrimLoopsOver = brimLoopsOver;
			BrimDistanceToPart = brimDistanceToPart;
			BrimDistanceToPartOver = brimDistanceToPartOver;
			InfillFCellularEW = infillFCellularEW;
			InfillFCellularEWOver = infillFCellularEWOver;
			InfillFCellularExtrusionFPercent = infillFCellularExtrusionFPercent;
			InfillFCellularExtrusionFPercentOver = infillFCellularExtrusionFPercentOver;
			InfillFCellularSpeedCoeff = infillFCellularSpeedCoeff;
			InfillFCellularSpeedCoeffOver = infillFCellularSpeedCoeffOver;
			InfillFCellularMinSegmentLength = infillFCellularMinSegmentLength;
			InfillFCellularMinSegmentLengthOver = infillFCellularMinSegmentLengthOver;
			InfillFCellularExtendIntoPerimeters = infillFCellularExtendIntoPerimeters;
			InfillFCellularExtendIntoPerimetersOver = infillFCellularExtendIntoPerimetersOver;
			InfillPCellularExtrusionMultP = infillPCellularExtrusionMultP;
			InfillPCellularExtrusionMultPOver = infillPCellularExtrusionMultPOver;
			InfillPCellularEWCoeff = infillPCellularEWCoeff;
			InfillPCellularEWCoeffOver = infillPCellularEWCoeffOver;
			InfillPCellularFillType = infillPCellularFillType;
			InfillPCellularFillTypeOver = infillPCellularFillTypeOver;
			InfillPCellularFillDensity = infillPCellularFillDensity;
			InfillPCellularFillDensityOver = infillPCellularFillDensityOver;
			InfillPCellularFillAngle = infillPCellularFillAngle;
			InfillPCellularFillAngleOver = infillPCellularFillAngleOver;
			InfillPCellularFillAngleStep = infillPCellularFillAngleStep;
			InfillPCellularFillAngleStepOver = infillPCellularFillAngleStepOver;
			InfillPCellularSpeed = infillPCellularSpeed;
			InfillPCellularSpeedOver = infillPCellularSpeedOver;
			Inset0ExtrusionMultP = inset0ExtrusionMultP;
			Inset0ExtrusionMultPOver = inset0ExtrusionMultPOver;
			Inset0EWCoeff = inset0EWCoeff;
			Inset0EWCoeffOver = inset0EWCoeffOver;
			Inset0Count = inset0Count;
			Inset0CountOver = inset0CountOver;
			Inset0Speed = inset0Speed;
			Inset0SpeedOver = inset0SpeedOver;
			OuterContourExpansion = outerContourExpansion;
			OuterContourExpansionOver = outerContourExpansionOver;
			HolesExpansion = holesExpansion;
			HolesExpansionOver = holesExpansionOver;
			FLExtrusionMultP = flExtrusionMultP;
			FLExtrusionMultPOver = flExtrusionMultPOver;
			// The parameter name is lower-cased differently from the property name (FLEWCoeff),
			// which matters for serializers that bind constructor arguments by name.
			FLEWCoeff = flewCoeff;
			FLEWCoeffOver = flewCoeffOver;
			FLThickness = flThickness;
			FLThicknessOver = flThicknessOver;
			FLSpeed = flSpeed;
			FLSpeedOver = flSpeedOver;
			GenerateSupportTopInterface = generateSupportTopInterface;
			GenerateSupportTopInterfaceOver = generateSupportTopInterfaceOver;
			GenerateSupportBottomInterface = generateSupportBottomInterface;
			GenerateSupportBottomInterfaceOver = generateSupportBottomInterfaceOver;
			SupportTopInterfaceLayerCount = supportTopInterfaceLayerCount;
			SupportTopInterfaceLayerCountOver = supportTopInterfaceLayerCountOver;
			SupportBottomInterfaceLayerCount = supportBottomInterfaceLayerCount;
			SupportBottomInterfaceLayerCountOver = supportBottomInterfaceLayerCountOver;
			SupportInterfaceExtrusionMultrP = supportInterfaceExtrusionMultrP;
			SupportInterfaceExtrusionMultrPOver = supportInterfaceExtrusionMultrPOver;
			SupportInterfaceShellLoopsCount = supportInterfaceShellLoopsCount;
			SupportInterfaceShellLoopsCountOver = supportInterfaceShellLoopsCountOver;
			SupportInterfaceEWCoeff = supportInterfaceEWCoeff;
			SupportInterfaceEWCoeffOver = supportInterfaceEWCoeffOver;
			SupportInterfaceFillDensity = supportInterfaceFillDensity;
			SupportInterfaceFillDensityOver = supportInterfaceFillDensityOver;
			SupportInterfaceSpeed = supportInterfaceSpeed;
			SupportInterfaceSpeedOver = supportInterfaceSpeedOver;
			SupportInterfaceFillType = supportInterfaceFillType;
			SupportInterfaceFillTypeOver = supportInterfaceFillTypeOver;
			MacroLayerHeight = macroLayerHeight;
			MacroLayerHeightOver = macroLayerHeightOver;
			Inset0RatioToMacro = inset0RatioToMacro;
			Inset0RatioToMacroOver = inset0RatioToMacroOver;
			InsetXPRatioToMacro = insetXPRatioToMacro;
			InsetXPRatioToMacroOver = insetXPRatioToMacroOver;
			InfillRatioToMacro = infillRatioToMacro;
			InfillRatioToMacroOver = infillRatioToMacroOver;
			SupportThickRatioToMacro = supportThickRatioToMacro;
			SupportThickRatioToMacroOver = supportThickRatioToMacroOver;
			DoZHop = doZHop;
			DoZHopOver = doZHopOver;
			DoAvoidCrossingPerimeters = doAvoidCrossingPerimeters;
			DoAvoidCrossingPerimetersOver = doAvoidCrossingPerimetersOver;
			AvoidCrossingInnerOffsetCoeff = avoidCrossingInnerOffsetCoeff;
			AvoidCrossingInnerOffsetCoeffOver = avoidCrossingInnerOffsetCoeffOver;
			AvoidCrossingOuterOffsetCoeff = avoidCrossingOuterOffsetCoeff;
			AvoidCrossingOuterOffsetCoeffOver = avoidCrossingOuterOffsetCoeffOver;
			DoRetractOnlyWhenCrossingPerimeters = doRetractOnlyWhenCrossingPerimeters;
			DoRetractOnlyWhenCrossingPerimetersOver = doRetractOnlyWhenCrossingPerimetersOver;
			DoRetractOnLayerChange = doRetractOnLayerChange;
			DoRetractOnLayerChangeOver = doRetractOnLayerChangeOver;
			DoCoastAtEnd = doCoastAtEnd;
			DoCoastAtEndOver = doCoastAtEndOver;
			DoWipeNozzle = doWipeNozzle;
			DoWipeNozzleOver = doWipeNozzleOver;
			InfillExtensionIntoPerimeters = infillExtensionIntoPerimeters;
			InfillExtensionIntoPerimetersOver = infillExtensionIntoPerimetersOver;
			MinLayerTimeForSlowing = minLayerTimeForSlowing;
			MinLayerTimeForSlowingOver = minLayerTimeForSlowingOver;
			TrimGapRatio = trimGapRatio;
			TrimGapRatioOver = trimGapRatioOver;
			StartGCode = startGCode;
			StartGCodeOver = startGCodeOver;
			EndGCode = endGCode;
			EndGCodeOver = endGCodeOver;
			Description = description;
			DescriptionOver = descriptionOver;
			GenerateOverhangInsets = generateOverhangInsets;
			GenerateOverhangInsetsOver = generateOverhangInsetsOver;
			OverhangInsetPFlowMultiplier = overhangInsetPFlowMultiplier;
			OverhangInsetPFlowMultiplierOver = overhangInsetPFlowMultiplierOver;
			OverhangInsetPSpeed = overhangInsetPSpeed;
			OverhangInsetPSpeedOver = overhangInsetPSpeedOver;
			GenerateOverhangInfill = generateOverhangInfill;
			GenerateOverhangInfillOver = generateOverhangInfillOver;
			OverhangInfillTemperatureShift = overhangInfillTemperatureShift;
			OverhangInfillTemperatureShiftOver = overhangInfillTemperatureShiftOver;
			OverhangInfillPExtrusionMult = overhangInfillPExtrusionMult;
			OverhangInfillPExtrusionMultOver = overhangInfillPExtrusionMultOver;
			OverhangInfillPSpeed = overhangInfillPSpeed;
			OverhangInfillPSpeedOver = overhangInfillPSpeedOver;
			OverhangInfillPFanSpeed = overhangInfillPFanSpeed;
			OverhangInfillPFanSpeedOver = overhangInfillPFanSpeedOver;
			OverhangInfillPOverrideFanSpeed = overhangInfillPOverrideFanSpeed;
			OverhangInfillPOverrideFanSpeedOver = overhangInfillPOverrideFanSpeedOver;
			InsetXPExtrusionMultP = insetXPExtrusionMultP;
			InsetXPExtrusionMultPOver = insetXPExtrusionMultPOver;
			// The parameter name insetXpewCoeff differs in case from the property InsetXPEWCoeff;
			// the same applies to insetXfew and InsetXFEW below.
			InsetXPEWCoeff = insetXpewCoeff;
			InsetXPEWCoeffOver = insetXpewCoeffOver;
			InsetXPCount = insetXPCount;
			InsetXPCountOver = insetXPCountOver;
			InsetXPSpeed = insetXPSpeed;
			InsetXPSpeedOver = insetXPSpeedOver;
			FiberDoZHopAfterCut = fiberDoZHopAfterCut;
			FiberDoZHopAfterCutOver = fiberDoZHopAfterCutOver;
			FiberPrintOrder = fiberPrintOrder;
			FiberPrintOrderOver = fiberPrintOrderOver;
			FiberStartMaxSpeed = fiberStartMaxSpeed;
			FiberStartMaxSpeedOver = fiberStartMaxSpeedOver;
			FiberStartMinSpeed = fiberStartMinSpeed;
			FiberStartMinSpeedOver = fiberStartMinSpeedOver;
			FiberStartMinLimitSpeed = fiberStartMinLimitSpeed;
			FiberStartMinLimitSpeedOver = fiberStartMinLimitSpeedOver;
			FiberNormalMaxSpeed = fiberNormalMaxSpeed;
			FiberNormalMaxSpeedOver = fiberNormalMaxSpeedOver;
			FiberNormalMinSpeed = fiberNormalMinSpeed;
			FiberNormalMinSpeedOver = fiberNormalMinSpeedOver;
			FiberNormalMinLimitSpeed = fiberNormalMinLimitSpeed;
			FiberNormalMinLimitSpeedOver = fiberNormalMinLimitSpeedOver;
			FiberFinishMaxSpeed = fiberFinishMaxSpeed;
			FiberFinishMaxSpeedOver = fiberFinishMaxSpeedOver;
			FiberFinishMinSpeed = fiberFinishMinSpeed;
			FiberFinishMinSpeedOver = fiberFinishMinSpeedOver;
			FiberFinishMinLimitSpeed = fiberFinishMinLimitSpeed;
			FiberFinishMinLimitSpeedOver = fiberFinishMinLimitSpeedOver;
			OverrideCorrectionSegmentSpeed = overrideCorrectionSegmentSpeed;
			OverrideCorrectionSegmentSpeedOver = overrideCorrectionSegmentSpeedOver;
			CorrectionMoveSpeed = correctionMoveSpeed;
			CorrectionMoveSpeedOver = correctionMoveSpeedOver;
			CorrectionMoveFiberFeedrate = correctionMoveFiberFeedrate;
			CorrectionMoveFiberFeedrateOver = correctionMoveFiberFeedrateOver;
			FiberMinRadius = fiberMinRadius;
			FiberMinRadiusOver = fiberMinRadiusOver;
			FiberMaxArcSegmentLength = fiberMaxArcSegmentLength;
			FiberMaxArcSegmentLengthOver = fiberMaxArcSegmentLengthOver;
			FiberStartLength = fiberStartLength;
			FiberStartLengthOver = fiberStartLengthOver;
			FiberSlowLength = fiberSlowLength;
			FiberSlowLengthOver = fiberSlowLengthOver;
			FiberTensionLength = fiberTensionLength;
			FiberTensionLengthOver = fiberTensionLengthOver;
			FiberTensionFeedrate = fiberTensionFeedrate;
			FiberTensionFeedrateOver = fiberTensionFeedrateOver;
			FiberTensionReleaseFraction = fiberTensionReleaseFraction;
			FiberTensionReleaseFractionOver = fiberTensionReleaseFractionOver;
			FiberAfterCutExtrusionMultP = fiberAfterCutExtrusionMultP;
			FiberAfterCutExtrusionMultPOver = fiberAfterCutExtrusionMultPOver;
			GenerateFiberInfill = generateFiberInfill;
			GenerateFiberInfillOver = generateFiberInfillOver;
			InfillFType = infillFType;
			InfillFTypeOver = infillFTypeOver;
			InfillFRhombicFillDensity = infillFRhombicFillDensity;
			InfillFRhombicFillDensityOver = infillFRhombicFillDensityOver;
			InfillFRhombicFirstRibAngle = infillFRhombicFirstRibAngle;
			InfillFRhombicFirstRibAngleOver = infillFRhombicFirstRibAngleOver;
			InfillFRhombicSecondRibAngle = infillFRhombicSecondRibAngle;
			InfillFRhombicSecondRibAngleOver = infillFRhombicSecondRibAngleOver;
			InfillFAnisogridFillDensity = infillFAnisogridFillDensity;
			InfillFAnisogridFillDensityOver = infillFAnisogridFillDensityOver;
			InfillFAnisogridFillAngle = infillFAnisogridFillAngle;
			InfillFAnisogridFillAngleOver = infillFAnisogridFillAngleOver;
			InfillFAnisogridRibsAngle = infillFAnisogridRibsAngle;
			InfillFAnisogridRibsAngleOver = infillFAnisogridRibsAngleOver;
			InfillFIsogridFillDensity = infillFIsogridFillDensity;
			InfillFIsogridFillDensityOver = infillFIsogridFillDensityOver;
			InfillFIsogridFillAngle = infillFIsogridFillAngle;
			InfillFIsogridFillAngleOver = infillFIsogridFillAngleOver;
			InfillFTetragridFillDensity = infillFTetragridFillDensity;
			InfillFTetragridFillDensityOver = infillFTetragridFillDensityOver;
			InfillFTetragridFillAngle = infillFTetragridFillAngle;
			InfillFTetragridFillAngleOver = infillFTetragridFillAngleOver;
			InfillFTetragridRibsAngle = infillFTetragridRibsAngle;
			InfillFTetragridRibsAngleOver = infillFTetragridRibsAngleOver;
			InfillFTetragridSideAngle = infillFTetragridSideAngle;
			InfillFTetragridSideAngleOver = infillFTetragridSideAngleOver;
			InfillFSolidAngleList = infillFSolidAngleList;
			InfillFSolidAngleListOver = infillFSolidAngleListOver;
			InfillFAnisogridRibPlacement = infillFAnisogridRibPlacement;
			InfillFAnisogridRibPlacementOver = infillFAnisogridRibPlacementOver;
			GenerateFiberPerimeters = generateFiberPerimeters;
			GenerateFiberPerimetersOver = generateFiberPerimetersOver;
			InsetFOuterCount = insetFOuterCount;
			InsetFOuterCountOver = insetFOuterCountOver;
			InsetFInnerCount = insetFInnerCount;
			InsetFInnerCountOver = insetFInnerCountOver;
			InsetXPOuterWithFiberCount = insetXPOuterWithFiberCount;
			InsetXPOuterWithFiberCountOver = insetXPOuterWithFiberCountOver;
			InsetXPInnerWithFiberCount = insetXPInnerWithFiberCount;
			InsetXPInnerWithFiberCountOver = insetXPInnerWithFiberCountOver;
			InsetXFEW = insetXfew;
			InsetXFEWOver = insetXfewOver;
			InsetXFExtrusionFPercent = insetXFExtrusionFPercent;
			InsetXFExtrusionFPercentOver = insetXFExtrusionFPercentOver;
			InsetXFSpeedCoeff = insetXFSpeedCoeff;
			InsetXFSpeedCoeffOver = insetXFSpeedCoeffOver;
			MinimumPerimeterLength = minimumPerimeterLength;
			MinimumPerimeterLengthOver = minimumPerimeterLengthOver;
			GenerateSkirt = generateSkirt;
			GenerateSkirtOver = generateSkirtOver;
			SkirtExtrusionMultP = skirtExtrusionMultP;
			SkirtExtrusionMultPOver = skirtExtrusionMultPOver;
			SkirtDistance = skirtDistance;
			SkirtDistanceOver = skirtDistanceOver;
			SkirtLoops = skirtLoops;
			SkirtLoopsOver = skirtLoopsOver;
			InfillFSolidEW = infillFSolidEW;
			InfillFSolidEWOver = infillFSolidEWOver;
			InfillFSolidExtrusionFPercent = infillFSolidExtrusionFPercent;
			InfillFSolidExtrusionFPercentOver = infillFSolidExtrusionFPercentOver;
			InfillFSolidSpeedCoeff = infillFSolidSpeedCoeff;
			InfillFSolidSpeedCoeffOver = infillFSolidSpeedCoeffOver;
			InfillFSolidMinSegmentLength = infillFSolidMinSegmentLength;
			InfillFSolidMinSegmentLengthOver = infillFSolidMinSegmentLengthOver;
			InfillFSolidExtendIntoPerimeters = infillFSolidExtendIntoPerimeters;
			InfillFSolidExtendIntoPerimetersOver = infillFSolidExtendIntoPerimetersOver;
			InfillPSolidExtrusionMultP = infillPSolidExtrusionMultP;
			InfillPSolidExtrusionMultPOver = infillPSolidExtrusionMultPOver;
			InfillPSolidEWCoeff = infillPSolidEWCoeff;
			InfillPSolidEWCoeffOver = infillPSolidEWCoeffOver;
			InfillSBottomTopLayerCount = infillSBottomTopLayerCount;
			InfillSBottomTopLayerCountOver = infillSBottomTopLayerCountOver;
			InfillPSolidFillAngle = infillPSolidFillAngle;
			InfillPSolidFillAngleOver = infillPSolidFillAngleOver;
			InfillPSolidFillAngleStep = infillPSolidFillAngleStep;
			InfillPSolidFillAngleStepOver = infillPSolidFillAngleStepOver;
			InfillPSolidDoThinLayersOnTop = infillPSolidDoThinLayersOnTop;
			InfillPSolidDoThinLayersOnTopOver = infillPSolidDoThinLayersOnTopOver;
			InfillPSolidSpeed = infillPSolidSpeed;
			InfillPSolidSpeedOver = infillPSolidSpeedOver;
			GenerateSupport = generateSupport;
			GenerateSupportOver = generateSupportOver;
			SupportExtrusionMultP = supportExtrusionMultP;
			SupportExtrusionMultPOver = supportExtrusionMultPOver;
			SupportEWCoeff = supportEWCoeff;
			SupportEWCoeffOver = supportEWCoeffOver;
			SupportFillType = supportFillType;
			SupportFillTypeOver = supportFillTypeOver;
			SupportFillDensity = supportFillDensity;
			SupportFillDensityOver = supportFillDensityOver;
			SupportFillAngle = supportFillAngle;
			SupportFillAngleOver = supportFillAngleOver;
			SupportShellLoopsCount = supportShellLoopsCount;
			SupportShellLoopsCountOver = supportShellLoopsCountOver;
			SupportSpeed = supportSpeed;
			SupportSpeedOver = supportSpeedOver;
			SupportDoAirgaps = supportDoAirgaps;
			SupportDoAirgapsOver = supportDoAirgapsOver;
			SupportAirGapTop = supportAirGapTop;
			SupportAirGapTopOver = supportAirGapTopOver;
			SupportAirGapBottom = supportAirGapBottom;
			SupportAirGapBottomOver = supportAirGapBottomOver;
			SupportXYDistance = supportXYDistance;
			SupportXYDistanceOver = supportXYDistanceOver;
			SupportExpansion = supportExpansion;
			SupportExpansionOver = supportExpansionOver;
			SelfSupportDistanceCoeff = selfSupportDistanceCoeff;
			SelfSupportDistanceCoeffOver = selfSupportDistanceCoeffOver;
			GenerateInternalSupport = generateInternalSupport;
			GenerateInternalSupportOver = generateInternalSupportOver;
			GenerateWipeTower = generateWipeTower;
			GenerateWipeTowerOver = generateWipeTowerOver;
			WipeTowerPosX = wipeTowerPosX;
			WipeTowerPosXOver = wipeTowerPosXOver;
			WipeTowerPosY = wipeTowerPosY;
			WipeTowerPosYOver = wipeTowerPosYOver;
			WipeTowerWidth = wipeTowerWidth;
			WipeTowerWidthOver = wipeTowerWidthOver;
			WipeTowerLength = wipeTowerLength;
			WipeTowerLengthOver = wipeTowerLengthOver;
			WipeTowerLoopsCount = wipeTowerLoopsCount;
			WipeTowerLoopsCountOver = wipeTowerLoopsCountOver;
			WipeTowerBrimLoopsCount = wipeTowerBrimLoopsCount;
			WipeTowerBrimLoopsCountOver = wipeTowerBrimLoopsCountOver;
		}

		/// <summary>
		/// Fixes the accepted changes for all nullable properties whose value are not <c>null</c> and resets all nullable properties to their default values. 
		/// </summary>
		public virtual void FixChanges()
		{
			// Every override is applied before ResetChanges runs. Doing the reset first would wipe
			// the overrides and turn this method into a pure discard.
			if (NameOver != null)
			{
				// For string settings a non-null override wins even when it is empty, so an empty
				// NameOver does replace Name.
				Name = NameOver;
			}
			// A nullable override of false or 0 is still non-null, so it is applied; only null
			// means "not overridden".
			if (IsUniversalOver != null) IsUniversal = IsUniversalOver.Value;
			if (GenerateBrimOver != null) GenerateBrim = GenerateBrimOver.Value;
			if (GenerateBrimInHolesOver != null) GenerateBrimInHoles = GenerateBrimInHolesOver.Value;
			if (BrimEWCoeffOver != null) BrimEWCoeff = BrimEWCoeffOver.Value;
			if (BrimExtrusionMultPOver != null) BrimExtrusionMultP = BrimExtrusionMultPOver.Value;
			if (BrimLoopsOver != null) BrimLoops = BrimLoopsOver.Value;
			if (BrimDistanceToPartOver != null) BrimDistanceToPart = BrimDistanceToPartOver.Value;
			if (InfillFCellularEWOver != null) InfillFCellularEW = InfillFCellularEWOver.Value;
			if (InfillFCellularExtrusionFPercentOver != null) InfillFCellularExtrusionFPercent = InfillFCellularExtrusionFPercentOver.Value;
			if (InfillFCellularSpeedCoeffOver != null) InfillFCellularSpeedCoeff = InfillFCellularSpeedCoeffOver.Value;
			if (InfillFCellularMinSegmentLengthOver != null) InfillFCellularMinSegmentLength = InfillFCellularMinSegmentLengthOver.Value;
			if (InfillFCellularExtendIntoPerimetersOver != null) InfillFCellularExtendIntoPerimeters = InfillFCellularExtendIntoPerimetersOver.Value;
			if (InfillPCellularExtrusionMultPOver != null) InfillPCellularExtrusionMultP = InfillPCellularExtrusionMultPOver.Value;
			if (InfillPCellularEWCoeffOver != null) InfillPCellularEWCoeff = InfillPCellularEWCoeffOver.Value;
			if (InfillPCellularFillTypeOver != null) InfillPCellularFillType = InfillPCellularFillTypeOver.Value;
			if (InfillPCellularFillDensityOver != null) InfillPCellularFillDensity = InfillPCellularFillDensityOver.Value;
			if (InfillPCellularFillAngleOver != null) InfillPCellularFillAngle = InfillPCellularFillAngleOver.Value;
			if (InfillPCellularFillAngleStepOver != null) InfillPCellularFillAngleStep = InfillPCellularFillAngleStepOver.Value;
			if (InfillPCellularSpeedOver != null) InfillPCellularSpeed = InfillPCellularSpeedOver.Value;
			if (Inset0ExtrusionMultPOver != null) Inset0ExtrusionMultP = Inset0ExtrusionMultPOver.Value;
			if (Inset0EWCoeffOver != null) Inset0EWCoeff = Inset0EWCoeffOver.Value;
			if (Inset0CountOver != null) Inset0Count = Inset0CountOver.Value;
			if (Inset0SpeedOver != null) Inset0Speed = Inset0SpeedOver.Value;
			if (OuterContourExpansionOver != null) OuterContourExpansion = OuterContourExpansionOver.Value;
			if (HolesExpansionOver != null) HolesExpansion = HolesExpansionOver.Value;
			if (FLExtrusionMultPOver != null) FLExtrusionMultP = FLExtrusionMultPOver.Value;
			if (FLEWCoeffOver != null) FLEWCoeff = FLEWCoeffOver.Value;
			if (FLThicknessOver != null) FLThickness = FLThicknessOver.Value;
			if (FLSpeedOver != null) FLSpeed = FLSpeedOver.Value;
			if (GenerateSupportTopInterfaceOver != null) GenerateSupportTopInterface = GenerateSupportTopInterfaceOver.Value;
			if (GenerateSupportBottomInterfaceOver != null) GenerateSupportBottomInterface = GenerateSupportBottomInterfaceOver.Value;
			if (SupportTopInterfaceLayerCountOver != null) SupportTopInterfaceLayerCount = SupportTopInterfaceLayerCountOver.Value;
			if (SupportBottomInterfaceLayerCountOver != null) SupportBottomInterfaceLayerCount = SupportBottomInterfaceLayerCountOver.Value;
			if (SupportInterfaceExtrusionMultrPOver != null) SupportInterfaceExtrusionMultrP = SupportInterfaceExtrusionMultrPOver.Value;
			if (SupportInterfaceShellLoopsCountOver != null) SupportInterfaceShellLoopsCount = SupportInterfaceShellLoopsCountOver.Value;
			if (SupportInterfaceEWCoeffOver != null) SupportInterfaceEWCoeff = SupportInterfaceEWCoeffOver.Value;
			if (SupportInterfaceFillDensityOver != null) SupportInterfaceFillDensity = SupportInterfaceFillDensityOver.Value;
			if (SupportInterfaceSpeedOver != null) SupportInterfaceSpeed = SupportInterfaceSpeedOver.Value;
			if (SupportInterfaceFillTypeOver != null) SupportInterfaceFillType = SupportInterfaceFillTypeOver.Value;
			if (MacroLayerHeightOver != null) MacroLayerHeight = MacroLayerHeightOver.Value;
			if (Inset0RatioToMacroOver != null) Inset0RatioToMacro = Inset0RatioToMacroOver.Value;
			if (InsetXPRatioToMacroOver != null) InsetXPRatioToMacro = InsetXPRatioToMacroOver.Value;
			if (InfillRatioToMacroOver != null) InfillRatioToMacro = InfillRatioToMacroOver.Value;
			if (SupportThickRatioToMacroOver != null) SupportThickRatioToMacro = SupportThickRatioToMacroOver.Value;
			if (DoZHopOver != null) DoZHop = DoZHopOver.Value;
			if (DoAvoidCrossingPerimetersOver != null) DoAvoidCrossingPerimeters = DoAvoidCrossingPerimetersOver.Value;
			if (AvoidCrossingInnerOffsetCoeffOver != null) AvoidCrossingInnerOffsetCoeff = AvoidCrossingInnerOffsetCoeffOver.Value;
			if (AvoidCrossingOuterOffsetCoeffOver != null) AvoidCrossingOuterOffsetCoeff = AvoidCrossingOuterOffsetCoeffOver.Value;
			if (DoRetractOnlyWhenCrossingPerimetersOver != null) DoRetractOnlyWhenCrossingPerimeters = DoRetractOnlyWhenCrossingPerimetersOver.Value;
			if (DoRetractOnLayerChangeOver != null) DoRetractOnLayerChange = DoRetractOnLayerChangeOver.Value;
			if (DoCoastAtEndOver != null) DoCoastAtEnd = DoCoastAtEndOver.Value;
			if (DoWipeNozzleOver != null) DoWipeNozzle = DoWipeNozzleOver.Value;
			if (InfillExtensionIntoPerimetersOver != null) InfillExtensionIntoPerimeters = InfillExtensionIntoPerimetersOver.Value;
			if (MinLayerTimeForSlowingOver != null) MinLayerTimeForSlowing = MinLayerTimeForSlowingOver.Value;
			if (TrimGapRatioOver != null) TrimGapRatio = TrimGapRatioOver.Value;
			// The g-code and description overrides are strings, so they are copied directly
			// without .Value, and an empty string counts as an override.
			if (StartGCodeOver != null) StartGCode = StartGCodeOver;
			if (EndGCodeOver != null) EndGCode = EndGCodeOver;
			if (DescriptionOver != null) Description = DescriptionOver;
			if (GenerateOverhangInsetsOver != null) GenerateOverhangInsets = GenerateOverhangInsetsOver.Value;
			if (OverhangInsetPFlowMultiplierOver != null) OverhangInsetPFlowMultiplier = OverhangInsetPFlowMultiplierOver.Value;
			if (OverhangInsetPSpeedOver != null) OverhangInsetPSpeed = OverhangInsetPSpeedOver.Value;
			if (GenerateOverhangInfillOver != null) GenerateOverhangInfill = GenerateOverhangInfillOver.Value;
			if (OverhangInfillTemperatureShiftOver != null) OverhangInfillTemperatureShift = OverhangInfillTemperatureShiftOver.Value;
			if (OverhangInfillPExtrusionMultOver != null) OverhangInfillPExtrusionMult = OverhangInfillPExtrusionMultOver.Value;
			if (OverhangInfillPSpeedOver != null) OverhangInfillPSpeed = OverhangInfillPSpeedOver.Value;
			if (OverhangInfillPFanSpeedOver != null) OverhangInfillPFanSpeed = OverhangInfillPFanSpeedOver.Value;
			if (OverhangInfillPOverrideFanSpeedOver != null) OverhangInfillPOverrideFanSpeed = OverhangInfillPOverrideFanSpeedOver.Value;
			if (InsetXPExtrusionMultPOver != null) InsetXPExtrusionMultP = InsetXPExtrusionMultPOver.Value;
			if (InsetXPEWCoeffOver != null) InsetXPEWCoeff = InsetXPEWCoeffOver.Value;
			if (InsetXPCountOver != null) InsetXPCount = InsetXPCountOver.Value;
			if (InsetXPSpeedOver != null) InsetXPSpeed = InsetXPSpeedOver.Value;
			if (FiberDoZHopAfterCutOver != null) FiberDoZHopAfterCut = FiberDoZHopAfterCutOver.Value;
			if (FiberPrintOrderOver != null) FiberPrintOrder = FiberPrintOrderOver.Value;
			if (FiberStartMaxSpeedOver != null) FiberStartMaxSpeed = FiberStartMaxSpeedOver.Value;
			if (FiberStartMinSpeedOver != null) FiberStartMinSpeed = FiberStartMinSpeedOver.Value;
			if (FiberStartMinLimitSpeedOver != null) FiberStartMinLimitSpeed = FiberStartMinLimitSpeedOver.Value;
			if (FiberNormalMaxSpeedOver != null) FiberNormalMaxSpeed = FiberNormalMaxSpeedOver.Value;
			if (FiberNormalMinSpeedOver != null) FiberNormalMinSpeed = FiberNormalMinSpeedOver.Value;
			if (FiberNormalMinLimitSpeedOver != null) FiberNormalMinLimitSpeed = FiberNormalMinLimitSpeedOver.Value;
			if (FiberFinishMaxSpeedOver != null) FiberFinishMaxSpeed = FiberFinishMaxSpeedOver.Value;
			if (FiberFinishMinSpeedOver != null) FiberFinishMinSpeed = FiberFinishMinSpeedOver.Value;
			if (FiberFinishMinLimitSpeedOver != null) FiberFinishMinLimitSpeed = FiberFinishMinLimitSpeedOver.Value;
			if (OverrideCorrectionSegmentSpeedOver != null) OverrideCorrectionSegmentSpeed = OverrideCorrectionSegmentSpeedOver.Value;
			if (CorrectionMoveSpeedOver != null) CorrectionMoveSpeed = CorrectionMoveSpeedOver.Value;
			if (CorrectionMoveFiberFeedrateOver != null) CorrectionMoveFiberFeedrate = CorrectionMoveFiberFeedrateOver.Value;
			if (FiberMinRadiusOver != null) FiberMinRadius = FiberMinRadiusOver.Value;
			if (FiberMaxArcSegmentLengthOver != null) FiberMaxArcSegmentLength = FiberMaxArcSegmentLengthOver.Value;
			if (FiberStartLengthOver != null) FiberStartLength = FiberStartLengthOver.Value;
			if (FiberSlowLengthOver != null) FiberSlowLength = FiberSlowLengthOver.Value;
			if (FiberTensionLengthOver != null) FiberTensionLength = FiberTensionLengthOver.Value;
			if (FiberTensionFeedrateOver != null) FiberTensionFeedrate = FiberTensionFeedrateOver.Value;
			if (FiberTensionReleaseFractionOver != null) FiberTensionReleaseFraction = FiberTensionReleaseFractionOver.Value;
			if (FiberAfterCutExtrusionMultPOver != null) FiberAfterCutExtrusionMultP = FiberAfterCutExtrusionMultPOver.Value;
			if (GenerateFiberInfillOver != null) GenerateFiberInfill = GenerateFiberInfillOver.Value;
			if (InfillFTypeOver != null) InfillFType = InfillFTypeOver.Value;
			if (InfillFRhombicFillDensityOver != null) InfillFRhombicFillDensity = InfillFRhombicFillDensityOver.Value;
			if (InfillFRhombicFirstRibAngleOver != null) InfillFRhombicFirstRibAngle = InfillFRhombicFirstRibAngleOver.Value;
			if (InfillFRhombicSecondRibAngleOver != null) InfillFRhombicSecondRibAngle = InfillFRhombicSecondRibAngleOver.Value;
			if (InfillFAnisogridFillDensityOver != null) InfillFAnisogridFillDensity = InfillFAnisogridFillDensityOver.Value;
			if (InfillFAnisogridFillAngleOver != null) InfillFAnisogridFillAngle = InfillFAnisogridFillAngleOver.Value;
			if (InfillFAnisogridRibsAngleOver != null) InfillFAnisogridRibsAngle = InfillFAnisogridRibsAngleOver.Value;
			if (InfillFIsogridFillDensityOver != null) InfillFIsogridFillDensity = InfillFIsogridFillDensityOver.Value;
			if (InfillFIsogridFillAngleOver != null) InfillFIsogridFillAngle = InfillFIsogridFillAngleOver.Value;
			if (InfillFTetragridFillDensityOver != null) InfillFTetragridFillDensity = InfillFTetragridFillDensityOver.Value;
			if (InfillFTetragridFillAngleOver != null) InfillFTetragridFillAngle = InfillFTetragridFillAngleOver.Value;
			if (InfillFTetragridRibsAngleOver != null) InfillFTetragridRibsAngle = InfillFTetragridRibsAngleOver.Value;
			if (InfillFTetragridSideAngleOver != null) InfillFTetragridSideAngle = InfillFTetragridSideAngleOver.Value;
			// The angle list is copied as stored here; it is not run through CheckAngles at this
			// point.
			if (InfillFSolidAngleListOver != null) InfillFSolidAngleList = InfillFSolidAngleListOver;
			if (InfillFAnisogridRibPlacementOver != null) InfillFAnisogridRibPlacement = InfillFAnisogridRibPlacementOver.Value;
			if (GenerateFiberPerimetersOver != null) GenerateFiberPerimeters = GenerateFiberPerimetersOver.Value;
			if (InsetFOuterCountOver != null) InsetFOuterCount = InsetFOuterCountOver.Value;
			if (InsetFInnerCountOver != null) InsetFInnerCount = InsetFInnerCountOver.Value;
			if (InsetXPOuterWithFiberCountOver != null) InsetXPOuterWithFiberCount = InsetXPOuterWithFiberCountOver.Value;
			if (InsetXPInnerWithFiberCountOver != null) InsetXPInnerWithFiberCount = InsetXPInnerWithFiberCountOver.Value;
			if (InsetXFEWOver != null) InsetXFEW = InsetXFEWOver.Value;
			if (InsetXFExtrusionFPercentOver != null) InsetXFExtrusionFPercent = InsetXFExtrusionFPercentOver.Value;
			if (InsetXFSpeedCoeffOver != null) InsetXFSpeedCoeff = InsetXFSpeedCoeffOver.Value;
			if (MinimumPerimeterLengthOver != null) MinimumPerimeterLength = MinimumPerimeterLengthOver.Value;
			if (GenerateSkirtOver != null) GenerateSkirt = GenerateSkirtOver.Value;
			if (SkirtExtrusionMultPOver != null) SkirtExtrusionMultP = SkirtExtrusionMultPOver.Value;
			if (SkirtDistanceOver != null) SkirtDistance = SkirtDistanceOver.Value;
			if (SkirtLoopsOver != null) SkirtLoops = SkirtLoopsOver.Value;
			if (InfillFSolidEWOver != null) InfillFSolidEW = InfillFSolidEWOver.Value;
			if (InfillFSolidExtrusionFPercentOver != null) InfillFSolidExtrusionFPercent = InfillFSolidExtrusionFPercentOver.Value;
			if (InfillFSolidSpeedCoeffOver != null) InfillFSolidSpeedCoeff = InfillFSolidSpeedCoeffOver.Value;
			if (InfillFSolidMinSegmentLengthOver != null) InfillFSolidMinSegmentLength = InfillFSolidMinSegmentLengthOver.Value;
			if (InfillFSolidExtendIntoPerimetersOver != null) InfillFSolidExtendIntoPerimeters = InfillFSolidExtendIntoPerimetersOver.Value;
			if (InfillPSolidExtrusionMultPOver != null) InfillPSolidExtrusionMultP = InfillPSolidExtrusionMultPOver.Value;
			if (InfillPSolidEWCoeffOver != null) InfillPSolidEWCoeff = InfillPSolidEWCoeffOver.Value;
			if (InfillSBottomTopLayerCountOver != null) InfillSBottomTopLayerCount = InfillSBottomTopLayerCountOver.Value;
			if (InfillPSolidFillAngleOver != null) InfillPSolidFillAngle = InfillPSolidFillAngleOver.Value;
			if (InfillPSolidFillAngleStepOver != null) InfillPSolidFillAngleStep = InfillPSolidFillAngleStepOver.Value;
			if (InfillPSolidDoThinLayersOnTopOver != null) InfillPSolidDoThinLayersOnTop = InfillPSolidDoThinLayersOnTopOver.Value;
			if (InfillPSolidSpeedOver != null) InfillPSolidSpeed = InfillPSolidSpeedOver.Value;
			if (GenerateSupportOver != null) GenerateSupport = GenerateSupportOver.Value;
			if (SupportExtrusionMultPOver != null) SupportExtrusionMultP = SupportExtrusionMultPOver.Value;
			if (SupportEWCoeffOver != null) SupportEWCoeff = SupportEWCoeffOver.Value;
			if (SupportFillTypeOver != null) SupportFillType = SupportFillTypeOver.Value;
			if (SupportFillDensityOver != null) SupportFillDensity = SupportFillDensityOver.Value;
			if (SupportFillAngleOver != null) SupportFillAngle = SupportFillAngleOver.Value;
			if (SupportShellLoopsCountOver != null) SupportShellLoopsCount = SupportShellLoopsCountOver.Value;
			if (SupportSpeedOver != null) SupportSpeed = SupportSpeedOver.Value;
			if (SupportDoAirgapsOver != null) SupportDoAirgaps = SupportDoAirgapsOver.Value;
			if (SupportAirGapTopOver != null) SupportAirGapTop = SupportAirGapTopOver.Value;
			if (SupportAirGapBottomOver != null) SupportAirGapBottom = SupportAirGapBottomOver.Value;
			if (SupportXYDistanceOver != null) SupportXYDistance = SupportXYDistanceOver.Value;
			if (SupportExpansionOver != null) SupportExpansion = SupportExpansionOver.Value;
			if (SelfSupportDistanceCoeffOver != null) SelfSupportDistanceCoeff = SelfSupportDistanceCoeffOver.Value;
			if (GenerateInternalSupportOver != null) GenerateInternalSupport = GenerateInternalSupportOver.Value;
			if (GenerateWipeTowerOver != null) GenerateWipeTower = GenerateWipeTowerOver.Value;
			if (WipeTowerPosXOver != null) WipeTowerPosX = WipeTowerPosXOver.Value;
			if (WipeTowerPosYOver != null) WipeTowerPosY = WipeTowerPosYOver.Value;
			if (WipeTowerWidthOver != null) WipeTowerWidth = WipeTowerWidthOver.Value;
			if (WipeTowerLengthOver != null) WipeTowerLength = WipeTowerLengthOver.Value;
			if (WipeTowerLoopsCountOver != null) WipeTowerLoopsCount = WipeTowerLoopsCountOver.Value;
			if (WipeTowerBrimLoopsCountOver != null) WipeTowerBrimLoopsCount = WipeTowerBrimLoopsCountOver.Value;

			// Clears every override, including ones whose base value was just updated, so
			// afterwards the base properties are the only source of truth. Version, Edition and
			// ProfileMaterials are not touched.
			ResetChanges();
		}

		/// <summary>
		/// Fixes the accepted changes for setup settings
		/// </summary>
		public virtual void FixChangesSetup()
		{
			// Only this setup subset is applied, and it must match the field list in
			// ResetChangesSetup. A field added here but not there stays pending after being
			// applied; a field added there but not here is discarded without being applied.
			if (GenerateFiberPerimetersOver != null) GenerateFiberPerimeters = GenerateFiberPerimetersOver.Value;
			if (GenerateFiberInfillOver != null) GenerateFiberInfill = GenerateFiberInfillOver.Value;
			if (Inset0CountOver != null) Inset0Count = Inset0CountOver.Value;
			if (InsetXPCountOver != null) InsetXPCount = InsetXPCountOver.Value;
			if (InsetFOuterCountOver != null) InsetFOuterCount = InsetFOuterCountOver.Value;
			if (InsetFInnerCountOver != null) InsetFInnerCount = InsetFInnerCountOver.Value;
			if (InsetXPOuterWithFiberCountOver != null) InsetXPOuterWithFiberCount = InsetXPOuterWithFiberCountOver.Value;
			if (InsetXPInnerWithFiberCountOver != null) InsetXPInnerWithFiberCount = InsetXPInnerWithFiberCountOver.Value;
			if (InfillPCellularFillDensityOver != null) InfillPCellularFillDensity = InfillPCellularFillDensityOver.Value;
			if (InfillFTypeOver != null) InfillFType = InfillFTypeOver.Value;
			if (InfillFRhombicFillDensityOver != null) InfillFRhombicFillDensity = InfillFRhombicFillDensityOver.Value;
			if (InfillFRhombicFirstRibAngleOver != null) InfillFRhombicFirstRibAngle = InfillFRhombicFirstRibAngleOver.Value;
			if (InfillFRhombicSecondRibAngleOver != null) InfillFRhombicSecondRibAngle = InfillFRhombicSecondRibAngleOver.Value;
			if (InfillFAnisogridFillDensityOver != null) InfillFAnisogridFillDensity = InfillFAnisogridFillDensityOver.Value;
			if (InfillFAnisogridFillAngleOver != null) InfillFAnisogridFillAngle = InfillFAnisogridFillAngleOver.Value;
			if (InfillFAnisogridRibsAngleOver != null) InfillFAnisogridRibsAngle = InfillFAnisogridRibsAngleOver.Value;
			if (InfillFIsogridFillDensityOver != null) InfillFIsogridFillDensity = InfillFIsogridFillDensityOver.Value;
			if (InfillFIsogridFillAngleOver != null) InfillFIsogridFillAngle = InfillFIsogridFillAngleOver.Value;
			if (InfillFTetragridFillDensityOver != null) InfillFTetragridFillDensity = InfillFTetragridFillDensityOver.Value;
			if (InfillFTetragridFillAngleOver != null) InfillFTetragridFillAngle = InfillFTetragridFillAngleOver.Value;
			if (InfillFTetragridRibsAngleOver != null) InfillFTetragridRibsAngle = InfillFTetragridRibsAngleOver.Value;
			if (InfillFTetragridSideAngleOver != null) InfillFTetragridSideAngle = InfillFTetragridSideAngleOver.Value;
			if (InfillFSolidAngleListOver != null) InfillFSolidAngleList = InfillFSolidAngleListOver;
			if (InfillSBottomTopLayerCountOver != null) InfillSBottomTopLayerCount = InfillSBottomTopLayerCountOver.Value;
			if (GenerateBrimOver != null) GenerateBrim = GenerateBrimOver.Value;
			if (GenerateSkirtOver != null) GenerateSkirt = GenerateSkirtOver.Value;
			if (GenerateSupportOver != null) GenerateSupport = GenerateSupportOver.Value;

			// Only the setup overrides are cleared. Overrides for every other setting stay pending
			// for a later FixChanges or ResetChanges.
			ResetChangesSetup();
		}

		/// <summary>
		/// Resets the accepted changes for all nullable properties.
		/// </summary>
		public virtual void ResetChanges()
		{
			// This drops every override without applying it. Base values are left as they are, so
			// the profile goes back to its last applied state.
			NameOver = null;
			IsUniversalOver = null;
			GenerateBrimOver = null;
			GenerateBrimInHolesOver = null;
			BrimEWCoeffOver = null;
			BrimExtrusionMultPOver = null;
			BrimLoopsOver = null;
			BrimDistanceToPartOver = null;
			InfillFCellularEWOver = null;
			InfillFCellularExtrusionFPercentOver = null;
			InfillFCellularSpeedCoeffOver = null;
			InfillFCellularMinSegmentLengthOver = null;
			InfillFCellularExtendIntoPerimetersOver = null;
			InfillPCellularExtrusionMultPOver = null;
			InfillPCellularEWCoeffOver = null;
			InfillPCellularFillTypeOver = null;
			InfillPCellularFillDensityOver = null;
			InfillPCellularFillAngleOver = null;
			InfillPCellularFillAngleStepOver = null;
			InfillPCellularSpeedOver = null;
			Inset0ExtrusionMultPOver = null;
			Inset0EWCoeffOver = null;
			Inset0CountOver = null;
			Inset0SpeedOver = null;
			OuterContourExpansionOver = null;
			HolesExpansionOver = null;
			FLExtrusionMultPOver = null;
			FLEWCoeffOver = null;
			FLThicknessOver = null;
			FLSpeedOver = null;
			GenerateSupportTopInterfaceOver = null;
			GenerateSupportBottomInterfaceOver = null;
			SupportTopInterfaceLayerCountOver = null;
			SupportBottomInterfaceLayerCountOver = null;
			SupportInterfaceExtrusionMultrPOver = null;
			SupportInterfaceShellLoopsCountOver = null;
			SupportInterfaceEWCoeffOver = null;
			SupportInterfaceFillDensityOver = null;
			SupportInterfaceSpeedOver = null;
			SupportInterfaceFillTypeOver = null;
			MacroLayerHeightOver = null;
			Inset0RatioToMacroOver = null;
			InsetXPRatioToMacroOver = null;
			InfillRatioToMacroOver = null;
			SupportThickRatioToMacroOver = null;
			DoZHopOver = null;
			DoAvoidCrossingPerimetersOver = null;
			AvoidCrossingInnerOffsetCoeffOver = null;
			AvoidCrossingOuterOffsetCoeffOver = null;
			DoRetractOnlyWhenCrossingPerimetersOver = null;
			DoRetractOnLayerChangeOver = null;
			DoCoastAtEndOver = null;
			DoWipeNozzleOver = null;
			InfillExtensionIntoPerimetersOver = null;
			MinLayerTimeForSlowingOver = null;
			TrimGapRatioOver = null;
			StartGCodeOver = null;
			EndGCodeOver = null;
			DescriptionOver = null;
			GenerateOverhangInsetsOver = null;
			OverhangInsetPFlowMultiplierOver = null;
			OverhangInsetPSpeedOver = null;
			GenerateOverhangInfillOver = null;
			OverhangInfillTemperatureShiftOver = null;
			OverhangInfillPExtrusionMultOver = null;
			OverhangInfillPSpeedOver = null;
			OverhangInfillPFanSpeedOver = null;
			OverhangInfillPOverrideFanSpeedOver = null;
			InsetXPExtrusionMultPOver = null;
			InsetXPEWCoeffOver = null;
			InsetXPCountOver = null;
			InsetXPSpeedOver = null;
			FiberDoZHopAfterCutOver = null;
			FiberPrintOrderOver = null;
			FiberStartMaxSpeedOver = null;
			FiberStartMinSpeedOver = null;
			FiberStartMinLimitSpeedOver = null;
			FiberNormalMaxSpeedOver = null;
			FiberNormalMinSpeedOver = null;
			FiberNormalMinLimitSpeedOver = null;
			FiberFinishMaxSpeedOver = null;
			FiberFinishMinSpeedOver = null;
			FiberFinishMinLimitSpeedOver = null;
			OverrideCorrectionSegmentSpeedOver = null;
			CorrectionMoveSpeedOver = null;
			CorrectionMoveFiberFeedrateOver = null;
			FiberMinRadiusOver = null;
			FiberMaxArcSegmentLengthOver = null;
			FiberStartLengthOver = null;
			FiberSlowLengthOver = null;
			FiberTensionLengthOver = null;
			FiberTensionFeedrateOver = null;
			FiberTensionReleaseFractionOver = null;
			FiberAfterCutExtrusionMultPOver = null;
			GenerateFiberInfillOver = null;
			InfillFTypeOver = null;
			InfillFRhombicFillDensityOver = null;
			InfillFRhombicFirstRibAngleOver = null;
			InfillFRhombicSecondRibAngleOver = null;
			InfillFAnisogridFillDensityOver = null;
			InfillFAnisogridFillAngleOver = null;
			InfillFAnisogridRibsAngleOver = null;
			InfillFIsogridFillDensityOver = null;
			InfillFIsogridFillAngleOver = null;
			InfillFTetragridFillDensityOver = null;
			InfillFTetragridFillAngleOver = null;
			InfillFTetragridRibsAngleOver = null;
			InfillFTetragridSideAngleOver = null;
			InfillFSolidAngleListOver = null;
			InfillFAnisogridRibPlacementOver = null;
			GenerateFiberPerimetersOver = null;
			InsetFOuterCountOver = null;
			InsetFInnerCountOver = null;
			InsetXPOuterWithFiberCountOver = null;
			InsetXPInnerWithFiberCountOver = null;
			InsetXFEWOver = null;
			InsetXFExtrusionFPercentOver = null;
			InsetXFSpeedCoeffOver = null;
			MinimumPerimeterLengthOver = null;
			GenerateSkirtOver = null;
			SkirtExtrusionMultPOver = null;
			SkirtDistanceOver = null;
			SkirtLoopsOver = null;
			InfillFSolidEWOver = null;
			InfillFSolidExtrusionFPercentOver = null;
			InfillFSolidSpeedCoeffOver = null;
			InfillFSolidMinSegmentLengthOver = null;
			InfillFSolidExtendIntoPerimetersOver = null;
			InfillPSolidExtrusionMultPOver = null;
			InfillPSolidEWCoeffOver = null;
			InfillSBottomTopLayerCountOver = null;
			InfillPSolidFillAngleOver = null;
			InfillPSolidFillAngleStepOver = null;
			InfillPSolidDoThinLayersOnTopOver = null;
			InfillPSolidSpeedOver = null;
			GenerateSupportOver = null;
			SupportExtrusionMultPOver = null;
			SupportEWCoeffOver = null;
			SupportFillTypeOver = null;
			SupportFillDensityOver = null;
			SupportFillAngleOver = null;
			SupportShellLoopsCountOver = null;
			SupportSpeedOver = null;
			SupportDoAirgapsOver = null;
			SupportAirGapTopOver = null;
			SupportAirGapBottomOver = null;
			SupportXYDistanceOver = null;
			SupportExpansionOver = null;
			SelfSupportDistanceCoeffOver = null;
			GenerateInternalSupportOver = null;
			GenerateWipeTowerOver = null;
			WipeTowerPosXOver = null;
			WipeTowerPosYOver = null;
			WipeTowerWidthOver = null;
			WipeTowerLengthOver = null;
			WipeTowerLoopsCountOver = null;
			WipeTowerBrimLoopsCountOver = null;
		}

		/// <summary>
		/// Resets the accepted changes for setup settings.
		/// </summary>
		public virtual void ResetChangesSetup()
		{
			// This set must stay identical to the fields applied in FixChangesSetup, so that
			// applying the setup subset and then clearing it leaves no setup override behind.
			GenerateFiberPerimetersOver = null;
			GenerateFiberInfillOver = null;
			Inset0CountOver = null;
			InsetXPCountOver = null;
			InsetFOuterCountOver = null;
			InsetFInnerCountOver = null;
			InsetXPOuterWithFiberCountOver = null;
			InsetXPInnerWithFiberCountOver = null;
			InfillPCellularFillDensityOver = null;
			InfillFTypeOver = null;
			InfillFRhombicFillDensityOver = null;
			InfillFRhombicFirstRibAngleOver = null;
			InfillFRhombicSecondRibAngleOver = null;
			InfillFAnisogridFillDensityOver = null;
			InfillFAnisogridFillAngleOver = null;
			InfillFAnisogridRibsAngleOver = null;
			InfillFIsogridFillDensityOver = null;
			InfillFIsogridFillAngleOver = null;
			InfillFTetragridFillDensityOver = null;
			InfillFTetragridFillAngleOver = null;
			InfillFTetragridRibsAngleOver = null;
			InfillFTetragridSideAngleOver = null;
			InfillFSolidAngleListOver = null;
			InfillSBottomTopLayerCountOver = null;
			GenerateBrimOver = null;
			GenerateSkirtOver = null;
			GenerateSupportOver = null;
		}

		/// <summary>
		/// Creates with default limits.
		/// </summary>
		public static Profile Create()
		{
			// A fresh limits object is built for each call, and each setting takes the
			// DefaultValue of its matching limit entry.
			var p = new ProfileLimits();

			// Each call gets a new random Guid, so two profiles made by Create never share an
			// identifier. Every override is left null, and ProfileMaterials stays null.
			return new Profile(Guid.NewGuid())
			{
				Edition = p.Edition.DefaultValue,
				IsBelmetoApproved = false,
				Version = p.Version.DefaultValue,
				Name = p.Name.DefaultValue,
				IsUniversal = p.IsUniversal.DefaultValue,
				GenerateBrim = p.GenerateBrim.DefaultValue,
				GenerateBrimInHoles = p.GenerateBrimInHoles.DefaultValue,
				BrimEWCoeff = p.BrimEWCoeff.DefaultValue,
				BrimExtrusionMultP = p.BrimExtrusionMultP.DefaultValue,
				BrimLoops = p.BrimLoops.DefaultValue,
				BrimDistanceToPart = p.BrimDistanceToPart.DefaultValue,
				InfillFCellularEW = p.InfillFCellularEW.DefaultValue,
				InfillFCellularExtrusionFPercent = p.InfillFCellularExtrusionFPercent.DefaultValue,
				InfillFCellularSpeedCoeff = p.InfillFCellularSpeedCoeff.DefaultValue,
				InfillFCellularMinSegmentLength = p.InfillFCellularMinSegmentLength.DefaultValue,
				InfillFCellularExtendIntoPerimeters = p.InfillFCellularExtendIntoPerimeters.DefaultValue,
				InfillPCellularExtrusionMultP = p.InfillPCellularExtrusionMultP.DefaultValue,
				InfillPCellularEWCoeff = p.InfillPCellularEWCoeff.DefaultValue,
				InfillPCellularFillType = p.InfillPCellularFillType.DefaultValue,
				InfillPCellularFillDensity = p.InfillPCellularFillDensity.DefaultValue,
				InfillPCellularFillAngle = p.InfillPCellularFillAngle.DefaultValue,
				InfillPCellularFillAngleStep = p.InfillPCellularFillAngleStep.DefaultValue,
				InfillPCellularSpeed = p.InfillPCellularSpeed.DefaultValue,
				Inset0ExtrusionMultP = p.Inset0ExtrusionMultP.DefaultValue,
				Inset0EWCoeff = p.Inset0EWCoeff.DefaultValue,
				Inset0Count = p.Inset0Count.DefaultValue,
				Inset0Speed = p.Inset0Speed.DefaultValue,
				OuterContourExpansion = p.OuterContourExpansion.DefaultValue,
				HolesExpansion = p.HolesExpansion.DefaultValue,
				FLExtrusionMultP = p.FLExtrusionMultP.DefaultValue,
				FLEWCoeff = p.FLEWCoeffToNormal.DefaultValue,
				FLThickness = p.FLThickness.DefaultValue,
				FLSpeed = p.FLSpeed.DefaultValue,
				GenerateSupportTopInterface = p.GenerateSupportTopInterface.DefaultValue,
				GenerateSupportBottomInterface = p.GenerateSupportBottomInterface.DefaultValue,
				SupportTopInterfaceLayerCount = p.SupportTopInterfaceLayerCount.DefaultValue,
				SupportBottomInterfaceLayerCount = p.SupportBottomInterfaceLayerCount.DefaultValue,
				SupportInterfaceExtrusionMultrP = p.SupportInterfaceExtrusionMultrP.DefaultValue,
				SupportInterfaceShellLoopsCount = p.SupportInterfaceShellLoopsCount.DefaultValue,
				SupportInterfaceEWCoeff = p.SupportInterfaceEWCoeff.DefaultValue,
				SupportInterfaceFillDensity = p.SupportInterfaceFillDensity.DefaultValue,
				SupportInterfaceSpeed = p.SupportInterfaceSpeed.DefaultValue,
				SupportInterfaceFillType = p.SupportInterfaceFillType.DefaultValue,
				MacroLayerHeight = p.MacroLayerHeight.DefaultValue,
				Inset0RatioToMacro = p.Inset0RatioToMacro.DefaultValue,
				InsetXPRatioToMacro = p.InsetXPRatioToMacro.DefaultValue,
				InfillRatioToMacro = p.InfillRatioToMacro.DefaultValue,
				SupportThickRatioToMacro = p.SupportThickRatioToMacro.DefaultValue,
				DoZHop = p.DoZHop.DefaultValue,
				DoAvoidCrossingPerimeters = p.DoAvoidCrossingPerimeters.DefaultValue,
				AvoidCrossingInnerOffsetCoeff = p.AvoidCrossingInnerOffsetCoeff.DefaultValue,
				AvoidCrossingOuterOffsetCoeff = p.AvoidCrossingOuterOffsetCoeff.DefaultValue,
				DoRetractOnlyWhenCrossingPerimeters = p.DoRetractOnlyWhenCrossingPerimeters.DefaultValue,
				DoRetractOnLayerChange = p.DoRetractOnLayerChange.DefaultValue,
				DoCoastAtEnd = p.DoCoastAtEnd.DefaultValue,
				DoWipeNozzle = p.DoWipeNozzle.DefaultValue,
				InfillExtensionIntoPerimeters = p.InfillExtensionIntoPerimeters.DefaultValue,
				MinLayerTimeForSlowing = p.MinLayerTimeForSlowing.DefaultValue,
				TrimGapRatio = p.TrimGapRatio.DefaultValue,
				StartGCode = p.StartGCode.DefaultValue,
				EndGCode = p.EndGCode.DefaultValue,
				Description = p.Description.DefaultValue,
				GenerateOverhangInsets = p.GenerateOverhangInsets.DefaultValue,
				OverhangInsetPFlowMultiplier = p.OverhangInsetPFlowMultiplier.DefaultValue,
				OverhangInsetPSpeed = p.OverhangInsetPSpeed.DefaultValue,
				GenerateOverhangInfill = p.GenerateOverhangInfill.DefaultValue,
				OverhangInfillTemperatureShift = p.OverhangInfillTemperatureShift.DefaultValue,
				OverhangInfillPExtrusionMult = p.OverhangInfillPExtrusionMult.DefaultValue,
				OverhangInfillPSpeed = p.OverhangInfillPSpeed.DefaultValue,
				OverhangInfillPFanSpeed = p.OverhangInfillPFanSpeed.DefaultValue,
				OverhangInfillPOverrideFanSpeed = p.OverhangInfillPOverrideFanSpeed.DefaultValue,
				InsetXPExtrusionMultP = p.InsetXPExtrusionMultP.DefaultValue,
				InsetXPEWCoeff = p.InsetXPEWCoeff.DefaultValue,
				InsetXPCount = p.InsetXPCount.DefaultValue,
				InsetXPSpeed = p.InsetXPSpeed.DefaultValue,
				FiberDoZHopAfterCut = p.FiberDoZHopAfterCut.DefaultValue,
				FiberPrintOrder = p.FiberPrintOrder.DefaultValue,
				FiberStartMaxSpeed = p.FiberStartMaxSpeed.DefaultValue,
				FiberStartMinSpeed = p.FiberStartMinSpeed.DefaultValue,
				FiberStartMinLimitSpeed = p.FiberStartMinLimitSpeed.DefaultValue,
				FiberNormalMaxSpeed = p.FiberNormalMaxSpeed.DefaultValue,
				FiberNormalMinSpeed = p.FiberNormalMinSpeed.DefaultValue,
				FiberNormalMinLimitSpeed = p.FiberNormalMinLimitSpeed.DefaultValue,
				FiberFinishMaxSpeed = p.FiberFinishMaxSpeed.DefaultValue,
				FiberFinishMinSpeed = p.FiberFinishMinSpeed.DefaultValue,
				FiberFinishMinLimitSpeed = p.FiberFinishMinLimitSpeed.DefaultValue,
				OverrideCorrectionSegmentSpeed = p.OverrideCorrectionSegmentSpeed.DefaultValue,
				CorrectionMoveSpeed = p.CorrectionMoveSpeed.DefaultValue,
				CorrectionMoveFiberFeedrate = p.CorrectionMoveFiberFeedrate.DefaultValue,
				FiberMinRadius = p.FiberMinRadius.DefaultValue,
				FiberMaxArcSegmentLength = p.FiberMaxArcSegmentLength.DefaultValue,
				FiberStartLength = p.FiberStartLength.DefaultValue,
				FiberSlowLength = p.FiberSlowLength.DefaultValue,
				FiberTensionLength = p.FiberTensionLength.DefaultValue,
				FiberTensionFeedrate = p.FiberTensionFeedrate.DefaultValue,
				FiberTensionReleaseFraction = p.FiberTensionReleaseFraction.DefaultValue,
				FiberAfterCutExtrusionMultP = p.FiberAfterCutExtrusionMultP.DefaultValue,
				GenerateFiberInfill = p.GenerateFiberInfill.DefaultValue,
				InfillFType = p.InfillFType.DefaultValue,
				InfillFRhombicFillDensity = p.InfillFRhombicFillDensity.DefaultValue,
				InfillFRhombicFirstRibAngle = p.InfillFRhombicFirstRibAngle.DefaultValue,
				InfillFRhombicSecondRibAngle = p.InfillFRhombicSecondRibAngle.DefaultValue,
				InfillFAnisogridFillDensity = p.InfillFAnisogridFillDensity.DefaultValue,
				InfillFAnisogridFillAngle = p.InfillFAnisogridFillAngle.DefaultValue,
				InfillFAnisogridRibsAngle = p.InfillFAnisogridRibsAngle.DefaultValue,
				InfillFIsogridFillDensity = p.InfillFIsogridFillDensity.DefaultValue,
				InfillFIsogridFillAngle = p.InfillFIsogridFillAngle.DefaultValue,
				InfillFTetragridFillDensity = p.InfillFTetragridFillDensity.DefaultValue,
				InfillFTetragridFillAngle = p.InfillFTetragridFillAngle.DefaultValue,
				InfillFTetragridRibsAngle = p.InfillFTetragridRibsAngle.DefaultValue,
				InfillFTetragridSideAngle = p.InfillFTetragridSideAngle.DefaultValue,
				InfillFSolidAngleList = p.InfillFSolidAngleList.DefaultValue,
				InfillFAnisogridRibPlacement = p.InfillFAnisogridRibPlacement.DefaultValue,
				GenerateFiberPerimeters = p.GenerateFiberPerimeters.DefaultValue,
				InsetFOuterCount = p.InsetFOuterCount.DefaultValue,
				InsetFInnerCount = p.InsetFInnerCount.DefaultValue,
				InsetXPOuterWithFiberCount = p.InsetXPOuterWithFiberCount.DefaultValue,
				InsetXPInnerWithFiberCount = p.InsetXPInnerWithFiberCount.DefaultValue,
				InsetXFEW = p.InsetXFEW.DefaultValue,
				InsetXFExtrusionFPercent = p.InsetXFExtrusionFPercent.DefaultValue,
				InsetXFSpeedCoeff = p.InsetXFSpeedCoeff.DefaultValue,
				MinimumPerimeterLength = p.MinimumPerimeterLength.DefaultValue,
				GenerateSkirt = p.GenerateSkirt.DefaultValue,
				SkirtExtrusionMultP = p.SkirtExtrusionMultP.DefaultValue,
				SkirtDistance = p.SkirtDistance.DefaultValue,
				SkirtLoops = p.SkirtLoops.DefaultValue,
				InfillFSolidEW = p.InfillFSolidEW.DefaultValue,
				InfillFSolidExtrusionFPercent = p.InfillFSolidExtrusionFPercent.DefaultValue,
				InfillFSolidSpeedCoeff = p.InfillFSolidSpeedCoeff.DefaultValue,
				InfillFSolidMinSegmentLength = p.InfillFSolidMinSegmentLength.DefaultValue,
				InfillFSolidExtendIntoPerimeters = p.InfillFSolidExtendIntoPerimeters.DefaultValue,
				InfillPSolidExtrusionMultP = p.InfillPSolidExtrusionMultP.DefaultValue,
				InfillPSolidEWCoeff = p.InfillPSolidEWCoeff.DefaultValue,
				InfillSBottomTopLayerCount = p.InfillPSolidBottomTopLayerCount.DefaultValue,
				InfillPSolidFillAngle = p.InfillPSolidFillAngle.DefaultValue,
				InfillPSolidFillAngleStep = p.InfillPSolidFillAngleStep.DefaultValue,
				InfillPSolidDoThinLayersOnTop = p.InfillPSolidDoThinLayersOnTop.DefaultValue,
				InfillPSolidSpeed = p.InfillPSolidSpeed.DefaultValue,
				GenerateSupport = p.GenerateSupport.DefaultValue,
				SupportExtrusionMultP = p.SupportExtrusionMultP.DefaultValue,
				SupportEWCoeff = p.SupportEWCoeff.DefaultValue,
				SupportFillType = p.SupportFillType.DefaultValue,
				SupportFillDensity = p.SupportFillDensity.DefaultValue,
				SupportFillAngle = p.SupportFillAngle.DefaultValue,
				SupportShellLoopsCount = p.SupportShellLoopsCount.DefaultValue,
				SupportSpeed = p.SupportSpeed.DefaultValue,
				SupportDoAirgaps = p.SupportDoAirgaps.DefaultValue,
				SupportAirGapTop = p.SupportAirGapTop.DefaultValue,
				SupportAirGapBottom = p.SupportAirGapBottom.DefaultValue,
				SupportXYDistance = p.SupportXYDistance.DefaultValue,
				SupportExpansion = p.SupportExpansion.DefaultValue,
				SelfSupportDistanceCoeff = p.SelfSupportDistanceCoeff.DefaultValue,
				GenerateInternalSupport = p.GenerateInternalSupport.DefaultValue,
				GenerateWipeTower = p.GenerateWipeTower.DefaultValue,
				WipeTowerPosX = p.WipeTowerPosX.DefaultValue,
				WipeTowerPosY = p.WipeTowerPosY.DefaultValue,
				WipeTowerWidth = p.WipeTowerWidth.DefaultValue,
				WipeTowerLength = p.WipeTowerLength.DefaultValue,
				WipeTowerLoopsCount = p.WipeTowerLoopsCount.DefaultValue,
				WipeTowerBrimLoopsCount = p.WipeTowerBrimLoopsCount.DefaultValue
			};
		}

		/// <summary>
		/// List of string names of all nullable properties
		/// </summary>
		public static readonly List<string> OverPropertyNames = new List<string>
		{
			nameof(NameOver),
			nameof(IsUniversalOver),
			nameof(GenerateBrimOver),
			nameof(GenerateBrimInHolesOver),
			nameof(BrimEWCoeffOver),
			nameof(BrimExtrusionMultPOver),
			nameof(BrimLoopsOver),
			nameof(BrimDistanceToPartOver),
			nameof(InfillFCellularEWOver),
			nameof(InfillFCellularExtrusionFPercentOver),
			nameof(InfillFCellularSpeedCoeffOver),
			nameof(InfillFCellularMinSegmentLengthOver),
			nameof(InfillFCellularExtendIntoPerimetersOver),
			nameof(InfillPCellularExtrusionMultPOver),
			nameof(InfillPCellularEWCoeffOver),
			nameof(InfillPCellularFillTypeOver),
			nameof(InfillPCellularFillDensityOver),
			nameof(InfillPCellularFillAngleOver),
			nameof(InfillPCellularFillAngleStepOver),
			nameof(InfillPCellularSpeedOver),
			nameof(Inset0ExtrusionMultPOver),
			nameof(Inset0EWCoeffOver),
			nameof(Inset0CountOver),
			nameof(Inset0SpeedOver),
			nameof(OuterContourExpansionOver),
			nameof(HolesExpansionOver),
			nameof(FLExtrusionMultPOver),
			nameof(FLEWCoeffOver),
			nameof(FLThicknessOver),
			nameof(FLSpeedOver),
			nameof(GenerateSupportTopInterfaceOver),
			nameof(GenerateSupportBottomInterfaceOver),
			nameof(SupportTopInterfaceLayerCountOver),
			nameof(SupportBottomInterfaceLayerCountOver),
			nameof(SupportInterfaceExtrusionMultrPOver),
			nameof(SupportInterfaceShellLoopsCountOver),
			nameof(SupportInterfaceEWCoeffOver),
			nameof(SupportInterfaceFillDensityOver),
			nameof(SupportInterfaceSpeedOver),
			nameof(SupportInterfaceFillTypeOver),
			nameof(MacroLayerHeightOver),
			nameof(Inset0RatioToMacroOver),
			nameof(InsetXPRatioToMacroOver),
			nameof(InfillRatioToMacroOver),
			nameof(SupportThickRatioToMacroOver),
			nameof(DoZHopOver),
			nameof(DoAvoidCrossingPerimetersOver),
			nameof(AvoidCrossingInnerOffsetCoeffOver),
			nameof(AvoidCrossingOuterOffsetCoeffOver),
			nameof(DoRetractOnlyWhenCrossingPerimetersOver),
			nameof(DoRetractOnLayerChangeOver),
			nameof(DoCoastAtEndOver),
			nameof(DoWipeNozzleOver),
			nameof(InfillExtensionIntoPerimetersOver),
			nameof(MinLayerTimeForSlowingOver),
			nameof(TrimGapRatioOver),
			nameof(StartGCodeOver),
			nameof(EndGCodeOver),
			nameof(DescriptionOver),
			nameof(GenerateOverhangInsetsOver),
			nameof(OverhangInsetPFlowMultiplierOver),
			nameof(OverhangInsetPSpeedOver),
			nameof(GenerateOverhangInfillOver),
			nameof(OverhangInfillTemperatureShiftOver),
			nameof(OverhangInfillPExtrusionMultOver),
			nameof(OverhangInfillPSpeedOver),
			nameof(OverhangInfillPFanSpeedOver),
			nameof(OverhangInfillPOverrideFanSpeedOver),
			nameof(InsetXPExtrusionMultPOver),
			nameof(InsetXPEWCoeffOver),
			nameof(InsetXPCountOver),
			nameof(InsetXPSpeedOver),
			nameof(FiberDoZHopAfterCutOver),
			nameof(FiberPrintOrderOver),
			nameof(FiberStartMaxSpeedOver),
			nameof(FiberStartMinSpeedOver),
			nameof(FiberStartMinLimitSpeedOver),
			nameof(FiberNormalMaxSpeedOver),
			nameof(FiberNormalMinSpeedOver),
			nameof(FiberNormalMinLimitSpeedOver),
			nameof(FiberFinishMaxSpeedOver),
			nameof(FiberFinishMinSpeedOver),
			nameof(FiberFinishMinLimitSpeedOver),
			nameof(OverrideCorrectionSegmentSpeedOver),
			nameof(CorrectionMoveSpeedOver),
			nameof(CorrectionMoveFiberFeedrateOver),
			nameof(FiberMinRadiusOver),
			nameof(FiberMaxArcSegmentLengthOver),
			nameof(FiberStartLengthOver),
			nameof(FiberSlowLengthOver),
			nameof(FiberTensionLengthOver),
			nameof(FiberTensionFeedrateOver),
			nameof(FiberTensionReleaseFractionOver),
			nameof(FiberAfterCutExtrusionMultPOver),
			nameof(GenerateFiberInfillOver),
			nameof(InfillFTypeOver),
			nameof(InfillFRhombicFillDensityOver),
			nameof(InfillFRhombicFirstRibAngleOver),
			nameof(InfillFRhombicSecondRibAngleOver),
			nameof(InfillFAnisogridFillDensityOver),
			nameof(InfillFAnisogridFillAngleOver),
			nameof(InfillFAnisogridRibsAngleOver),
			nameof(InfillFIsogridFillDensityOver),
			nameof(InfillFIsogridFillAngleOver),
			nameof(InfillFTetragridFillDensityOver),
			nameof(InfillFTetragridFillAngleOver),
			nameof(InfillFTetragridRibsAngleOver),
			nameof(InfillFTetragridSideAngleOver),
			nameof(InfillFSolidAngleListOver),
			nameof(InfillFAnisogridRibPlacementOver),
			nameof(GenerateFiberPerimetersOver),
			nameof(InsetFOuterCountOver),
			nameof(InsetFInnerCountOver),
			nameof(InsetXPOuterWithFiberCountOver),
			nameof(InsetXPInnerWithFiberCountOver),
			nameof(InsetXFEWOver),
			nameof(InsetXFExtrusionFPercentOver),
			nameof(InsetXFSpeedCoeffOver),
			nameof(MinimumPerimeterLengthOver),
			nameof(GenerateSkirtOver),
			nameof(SkirtExtrusionMultPOver),
			nameof(SkirtDistanceOver),
			nameof(SkirtLoopsOver),
			nameof(InfillFSolidEWOver),
			nameof(InfillFSolidExtrusionFPercentOver),
			nameof(InfillFSolidSpeedCoeffOver),
			nameof(InfillFSolidMinSegmentLengthOver),
			nameof(InfillFSolidExtendIntoPerimetersOver),
			nameof(InfillPSolidExtrusionMultPOver),
			nameof(InfillPSolidEWCoeffOver),
			nameof(InfillSBottomTopLayerCountOver),
			nameof(InfillPSolidFillAngleOver),
			nameof(InfillPSolidFillAngleStepOver),
			nameof(InfillPSolidDoThinLayersOnTopOver),
			nameof(InfillPSolidSpeedOver),
			nameof(GenerateSupportOver),
			nameof(SupportExtrusionMultPOver),
			nameof(SupportEWCoeffOver),
			nameof(SupportFillTypeOver),
			nameof(SupportFillDensityOver),
			nameof(SupportFillAngleOver),
			nameof(SupportShellLoopsCountOver),
			nameof(SupportSpeedOver),
			nameof(SupportDoAirgapsOver),
			nameof(SupportAirGapTopOver),
			nameof(SupportAirGapBottomOver),
			nameof(SupportXYDistanceOver),
			nameof(SupportExpansionOver),
			nameof(SelfSupportDistanceCoeffOver),
			nameof(GenerateInternalSupportOver),
			nameof(GenerateWipeTowerOver),
			nameof(WipeTowerPosXOver),
			nameof(WipeTowerPosYOver),
			nameof(WipeTowerWidthOver),
			nameof(WipeTowerLengthOver),
			nameof(WipeTowerLoopsCountOver),
			nameof(WipeTowerBrimLoopsCountOver)
		};
	}
}

/*
 * Describes one profile of slicing settings as a flat set of typed properties, each carrying
 * attributes, plus a small parser for the solid fiber angle list. Each persisted setting is a
 * ValueSimple or ValueMaxMin wrapper. Its attributes give a data name, a second name usually
 * formed by appending Over, a default and edition flags; ValueMaxMin wrappers also get lower and
 * upper bounds. No wrapper is assigned in this class: the constructors forward to BaseSettings,
 * and one of them also sets GUID. Several integer properties scale a wrapper's Total by 1000.
 * GetTrueAngles and CheckAngleList both pass InfillFSolidAngleList through the static CheckAngles,
 * which splits the string on slashes and parses each piece.
 */
using LM;
using Aura.Models.Enums;
using SettingsDB.Attributes;
using SettingsDB.ValueGeneric;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using LM.Enums;
using System.Data;
using SettingsDB.Enums;
using System.Linq;
using System.Data.SQLite;
using Newtonsoft.Json;

namespace SettingsDB.Settings.Profile
{
    /// <summary>
    /// Tagged with TableName Profile. The attributes carry their own name strings, so renaming a C#
    /// property leaves them untouched. Several already differ from their property, such as
    /// TrimGapRatio under InsetTrimRatio and FLEWCoeffToNormal under FLEWCoeff.
    /// </summary>
    [TableName("Profile")]
    public class ProfileSettings : BaseSettings, IBelmetoApproved, IBaseSettingsWithName, ILicensedSettings
    {
        /// <summary>
        /// Boolean settings use ValueSimple and carry only a default, with no bounds. The default
        /// here is true, so a fresh profile starts with this flag on. The Edition list joins all
        /// three editions with bitwise OR.
        /// </summary>
        [DataName("GenerateBrim")]
        [DataNameOver("GenerateBrimOver")]
        [Default(true)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> GenerateBrim { get; protected set; }
        /// <summary>
        /// Defaults to false, while GenerateBrim defaults to true. The attributes declare no link
        /// between the two, so nothing here turns this flag off when GenerateBrim is off.
        /// </summary>
        [DataName("GenerateBrimInHoles")]
        [DataNameOver("GenerateBrimInHolesOver")]
        [Default(false)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> GenerateBrimInHoles { get; protected set; }
        /// <summary>
        /// Declared range 0.1 to 10, with the default 1.3 inside it. The Edition list names only
        /// OPEN, which is narrower than the two brim flags above.
        /// </summary>
        [DataName("BrimEWCoeff")]
        [DataNameOver("BrimEWCoeffOver")]
        [Default(1.3)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> BrimEWCoeff { get; protected set; }
        /// <summary>
        /// Default is written 1d so that the Default attribute gets a double, matching the double
        /// wrapper. Default(1) would pass an int. The range 0.1 to 10 is shared by most MultP and
        /// Coeff settings in this class.
        /// </summary>
        [DataName("BrimExtrusionMultP")]
        [DataNameOver("BrimExtrusionMultPOver")]
        [Default(1d)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> BrimExtrusionMultP { get; protected set; }
        /// <summary>
        /// Integer count with lower bound 0, so zero loops lies inside the declared range. The
        /// upper bound is 1000.
        /// </summary>
        [DataName("BrimLoops")]
        [DataNameOver("BrimLoopsOver")]
        [Default(10)]
        [MinValue(0)]
        [MaxValue(1000)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> BrimLoops { get; protected set; }
        /// <summary>
        /// Range 0 to 100000 with default 0.0. Negative distances lie outside the bounds, unlike
        /// OuterContourExpansion, which goes down to -100.
        /// </summary>
        [DataName("BrimDistanceToPart")]
        [DataNameOver("BrimDistanceToPartOver")]
        [Default(0.0)]
        [MinValue(0.0)]
        [MaxValue(100000.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> BrimDistanceToPart { get; protected set; }
        /// <summary>
        /// Default 0.78, range 0.1 to 100. InsetXFEW and InfillFSolidEW declare the same default
        /// and range, but each is its own setting and no attribute ties them together.
        /// </summary>
        [DataName("InfillFCellularEW")]
        [DataNameOver("InfillFCellularEWOver")]
        [Default(0.78)]
        [MinValue(0.1)]
        [MaxValue(100d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillFCellularEW { get; protected set; }
        /// <summary>
        /// Range 1 to 200 with default 80. The matching InsetXF and InfillFSolid percent settings
        /// default to 100 instead.
        /// </summary>
        [DataName("InfillFCellularExtrusionFPercent")]
        [DataNameOver("InfillFCellularExtrusionFPercentOver")]
        [Default(80d)]
        [MinValue(1d)]
        [MaxValue(200d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillFCellularExtrusionFPercent { get; protected set; }
        [DataName("InfillFCellularSpeedCoeff")]
        [DataNameOver("InfillFCellularSpeedCoeffOver")]
        [Default(1.0)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillFCellularSpeedCoeff { get; protected set; }
        /// <summary>
        /// Stored as a double with range 0.1 to 100000. InfillFCellularMinSegmentLengthUM below
        /// turns it into an integer.
        /// </summary>
        [DataName("InfillFCellularMinSegmentLength")]
        [DataNameOver("InfillFCellularMinSegmentLengthOver")]
        [Default(10d)]
        [MinValue(0.1)]
        [MaxValue(100000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillFCellularMinSegmentLength { get; protected set; }
        /// <summary>
        /// Multiplies Total by 1000 and casts to Int32, which truncates toward zero. The default 10
        /// gives 10000, and 1.2345 gives 1234 rather than being rounded. The declared maximum
        /// 100000 becomes 100000000, which still fits in Int32.
        /// </summary>
        [JsonIgnore]
        public Int32 InfillFCellularMinSegmentLengthUM => (Int32)(InfillFCellularMinSegmentLength.Total * 1000);
        /// <summary>
        /// Signed range -4 to 4, so the scaled value below can be negative.
        /// </summary>
        [DataName("InfillFCellularExtendIntoPerimeters")]
        [DataNameOver("InfillFCellularExtendIntoPerimetersOver")]
        [Default(0d)]
        [MinValue(-4.0)]
        [MaxValue(4d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillFCellularExtendIntoPerimeters { get; protected set; }
        /// <summary>
        /// Uses the same multiply-then-truncate as the other scaled properties. Truncation moves
        /// toward zero on both sides, so -0.0015 gives -1 (from -1.5) and 0.0015 gives 1. The
        /// bounds map to -4000 and 4000.
        /// </summary>
        [JsonIgnore]
        public Int32 InfillFCellularExtendIntoPerimetersUM => (Int32)(InfillFCellularExtendIntoPerimeters.Total * 1000);

        /// <summary>
        /// Generation the fill? if false, only the outer shell will be generated
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [JsonIgnore]
        public Boolean InfillGenerate
        {
            // Reads the plain field _infillGenerate, which starts as true. The property has no
            // DataName or Default attribute and is ignored by JSON, so it is not one of the
            // settings described by attributes.
            get => _infillGenerate;
            // Assigns the field directly with no OnPropertyChanged call, unlike the EditionPackage
            // setter. Listeners therefore get no notice when this flag changes.
            set => _infillGenerate = value;
        }

        [DataName("InfillPCellularExtrusionMultP")]
        [DataNameOver("InfillPCellularExtrusionMultPOver")]
        [Default(1.0)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillPCellularExtrusionMultP { get; protected set; }
        [DataName("InfillPCellularEWCoeff")]
        [DataNameOver("InfillPCellularEWCoeffOver")]
        [Default(1.2)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillPCellularEWCoeff { get; protected set; }
        /// <summary>
        /// Enum settings use ValueSimple with an enum member as Default, here InfillType.GRID. No
        /// bounds apply to them.
        /// </summary>
        [DataName("InfillPCellularFillType")]
        [DataNameOver("InfillPCellularFillTypeOver")]
        [Default(InfillType.GRID)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<InfillType> InfillPCellularFillType { get; protected set; }
        /// <summary>
        /// Density range 0 to 100 with default 50. It is one of the few infill values whose Edition
        /// list includes NEAT.
        /// </summary>
        [DataName("InfillPCellularFillDensity")]
        [DataNameOver("InfillPCellularFillDensityOver")]
        [Default(50)]
        [MinValue(0)]
        [MaxValue(100)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillPCellularFillDensity { get; protected set; }
        /// <summary>
        /// Angle range 0 to 360 inclusive, so both 0 and 360 lie inside the declared bounds.
        /// </summary>
        [DataName("InfillPCellularFillAngle")]
        [DataNameOver("InfillPCellularFillAngleOver")]
        [Default(0d)]
        [MinValue(0d)]
        [MaxValue(360d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillPCellularFillAngle { get; protected set; }
        /// <summary>
        /// The step may be negative, from -360 to 360, while the base angle above starts at 0.
        /// Default 0.
        /// </summary>
        [DataName("InfillPCellularFillAngleStep")]
        [DataNameOver("InfillPCellularFillAngleStepOver")]
        [Default(0d)]
        [MinValue(-360d)]
        [MaxValue(360d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillPCellularFillAngleStep { get; protected set; }
        /// <summary>
        /// Integer speed with lower bound 1, so a speed of zero lies outside its declared range.
        /// </summary>
        [DataName("InfillPCellularSpeed")]
        [DataNameOver("InfillPCellularSpeedOver")]
        [Default(50)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillPCellularSpeed { get; protected set; }

        /// <summary>
        /// Plain bool backed by _inset0Generate. Like InfillGenerate it has no DataName and is
        /// excluded from JSON and from code coverage, so it is not one of the settings described by
        /// attributes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [JsonIgnore]
        public Boolean Inset0Generate
        {
            get => _inset0Generate;
            // As with InfillGenerate, no change notification is raised.
            set => _inset0Generate = value;
        }

        [DataName("Inset0ExtrusionMultP")]
        [DataNameOver("Inset0ExtrusionMultPOver")]
        [Default(1.0)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> Inset0ExtrusionMultP { get; protected set; }
        [DataName("Inset0EWCoeff")]
        [DataNameOver("Inset0EWCoeffOver")]
        [Default(1.05)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> Inset0EWCoeff { get; protected set; }
        /// <summary>
        /// Count with lower bound 0 and default 1. InsetXPCount below uses the same range of 0 to
        /// 10000 but defaults to 2.
        /// </summary>
        [DataName("Inset0Count")]
        [DataNameOver("Inset0CountOver")]
        [Default(1)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> Inset0Count { get; protected set; }
        [DataName("Inset0Speed")]
        [DataNameOver("Inset0SpeedOver")]
        [Default(40)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> Inset0Speed { get; protected set; }
        /// <summary>
        /// Signed range -100 to 100 with default 0. HolesExpansion below declares the same range
        /// and default as a separate value.
        /// </summary>
        [DataName("OuterContourExpansion")]
        [DataNameOver("OuterContourExpansionOver")]
        [Default(0d)]
        [MinValue(-100d)]
        [MaxValue(100d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> OuterContourExpansion { get; protected set; }
        [DataName("HolesExpansion")]
        [DataNameOver("HolesExpansionOver")]
        [Default(0d)]
        [MinValue(-100d)]
        [MaxValue(100d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> HolesExpansion { get; protected set; }
        [DataName("FLExtrusionMultP")]
        [DataNameOver("FLExtrusionMultPOver")]
        [Default(1.0)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FLExtrusionMultP { get; protected set; }
        /// <summary>
        /// The property is named FLEWCoeffToNormal, but its data name is FLEWCoeff, so a search by
        /// data name must use the shorter form.
        /// </summary>
        [DataName("FLEWCoeff")]
        [DataNameOver("FLEWCoeffOver")]
        [Default(1.2)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FLEWCoeffToNormal { get; protected set; }
        /// <summary>
        /// Range 0.1 to 4 with default 0.15. FLThicknessUM turns it into an integer.
        /// </summary>
        [DataName("FLThickness")]
        [DataNameOver("FLThicknessOver")]
        [Default(0.15)]
        [MinValue(0.1)]
        [MaxValue(4d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FLThickness { get; protected set; }
        /// <summary>
        /// The default 0.15 gives 150 after multiplying by 1000 and truncating. The bounds map to
        /// 100 and 4000.
        /// </summary>
        public Int32 FLThicknessUM => (Int32)(FLThickness.Total * 1000);
        /// <summary>
        /// Written as Int32 rather than int. Both name the same type, so ValueMaxMin&lt;Int32&gt;
        /// and ValueMaxMin&lt;int&gt; are identical.
        /// </summary>
        [DataName("FLSpeed")]
        [DataNameOver("FLSpeedOver")]
        [Default(20)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<Int32> FLSpeed { get; protected set; }
        /// <summary>
        /// The top and bottom interface flags both default to false and are independent. Their
        /// layer counts below each have lower bound 1, so a count of zero lies outside range even
        /// while interfaces are off.
        /// </summary>
        [DataName("GenerateSupportTopInterface")]
        [DataNameOver("GenerateSupportTopInterfaceOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> GenerateSupportTopInterface { get; protected set; }
        [DataName("GenerateSupportBottomInterface")]
        [DataNameOver("GenerateSupportBottomInterfaceOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> GenerateSupportBottomInterface { get; protected set; }
        [DataName("SupportTopInterfaceLayerCount")]
        [DataNameOver("SupportTopInterfaceLayerCountOver")]
        [Default(2)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> SupportTopInterfaceLayerCount { get; protected set; }
        [DataName("SupportBottomInterfaceLayerCount")]
        [DataNameOver("SupportBottomInterfaceLayerCountOver")]
        [Default(2)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> SupportBottomInterfaceLayerCount { get; protected set; }
        [DataName("SupportInterfaceExtrusionMultrP")]
        [DataNameOver("SupportInterfaceExtrusionMultrPOver")]
        [Default(1.0)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> SupportInterfaceExtrusionMultrP { get; protected set; }
        /// <summary>
        /// Loop count from 0 to 10000 with default 3. SupportShellLoopsCount further down uses the
        /// same range but defaults to 0.
        /// </summary>
        [DataName("SupportInterfaceShellLoopsCount")]
        [DataNameOver("SupportInterfaceShellLoopsCountOver")]
        [Default(3)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> SupportInterfaceShellLoopsCount { get; protected set; }
        [DataName("SupportInterfaceEWCoeff")]
        [DataNameOver("SupportInterfaceEWCoeffOver")]
        [Default(1.0)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> SupportInterfaceEWCoeff { get; protected set; }
        /// <summary>
        /// Range starts at 1, not at 0 as for InfillPCellularFillDensity, so a zero interface
        /// density lies outside the declared bounds.
        /// </summary>
        [DataName("SupportInterfaceFillDensity")]
        [DataNameOver("SupportInterfaceFillDensityOver")]
        [Default(40)]
        [MinValue(1)]
        [MaxValue(100)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> SupportInterfaceFillDensity { get; protected set; }
        /// <summary>
        /// Upper bound 200, lower than the 1000 used by most speed settings here. SupportSpeed
        /// shares this 1 to 200 range.
        /// </summary>
        [DataName("SupportInterfaceSpeed")]
        [DataNameOver("SupportInterfaceSpeedOver")]
        [Default(40)]
        [MinValue(1)]
        [MaxValue(200)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> SupportInterfaceSpeed { get; protected set; }
        /// <summary>
        /// Uses InterfaceSupportInfillType, a different enum from the SupportInfillType of
        /// SupportFillType, with ZIGZAG as default.
        /// </summary>
        [DataName("SupportInterfaceFillType")]
        [DataNameOver("SupportInterfaceFillTypeOver")]
        [Default(InterfaceSupportInfillType.ZIGZAG)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<InterfaceSupportInfillType> SupportInterfaceFillType { get; protected set; }
        /// <summary>
        /// Range 0.1 to 100 with default 0.3. MacroLayerHeightUM scales it, and 0.3 gives 300.
        /// </summary>
        [DataName("MacroLayerHeight")]
        [DataNameOver("MacroLayerHeightOver")]
        [Default(0.3)]
        [MinValue(0.1)]
        [MaxValue(100d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> MacroLayerHeight { get; protected set; }
        /// <summary>
        /// Multiplies by 1000 and then truncates, so 0.25 gives 250. The declared bounds map to 100
        /// and 100000.
        /// </summary>
        [JsonIgnore]
        public Int32 MacroLayerHeightUM => (Int32)(MacroLayerHeight.Total * 1000);
        /// <summary>
        /// Integer ratio with range 1 to 10 and default 4. The three ratio settings that follow use
        /// the same range but default to 2. The lower bound of 1 keeps a zero ratio outside the
        /// bounds.
        /// </summary>
        [DataName("Inset0RatioToMacro")]
        [DataNameOver("Inset0RatioToMacroOver")]
        [Default(4)]
        [MinValue(1)]
        [MaxValue(10)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> Inset0RatioToMacro { get; protected set; }
        [DataName("InsetXPRatioToMacro")]
        [DataNameOver("InsetXPRatioToMacroOver")]
        [Default(2)]
        [MinValue(1)]
        [MaxValue(10)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InsetXPRatioToMacro { get; protected set; }
        [DataName("InfillRatioToMacro")]
        [DataNameOver("InfillRatioToMacroOver")]
        [Default(2)]
        [MinValue(1)]
        [MaxValue(10)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillRatioToMacro { get; protected set; }
        [DataName("SupportThickRatioToMacro")]
        [DataNameOver("SupportThickRatioToMacroOver")]
        [Default(2)]
        [MinValue(1)]
        [MaxValue(10)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> SupportThickRatioToMacro { get; protected set; }
        /// <summary>
        /// The Do flags from here down to DoWipeNozzle are all ValueSimple booleans defaulting to
        /// false, with Edition lists naming EXT and OPEN.
        /// </summary>
        [DataName("DoZHop")]
        [DataNameOver("DoZHopOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> DoZHop { get; protected set; }
        [DataName("DoAvoidCrossingPerimeters")]
        [DataNameOver("DoAvoidCrossingPerimetersOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> DoAvoidCrossingPerimeters { get; protected set; }
        /// <summary>
        /// Both avoid-crossing coefficients use lower bound 0.55 rather than the 0.1 of most
        /// coefficients. Their defaults are 1.45 and 2.5.
        /// </summary>
        [DataName("AvoidCrossingInnerOffsetCoeff")]
        [DataNameOver("AvoidCrossingInnerOffsetCoeffOver")]
        [Default(1.45)]
        [MinValue(0.55)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> AvoidCrossingInnerOffsetCoeff { get; protected set; }
        [DataName("AvoidCrossingOuterOffsetCoeff")]
        [DataNameOver("AvoidCrossingOuterOffsetCoeffOver")]
        [Default(2.5)]
        [MinValue(0.55)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> AvoidCrossingOuterOffsetCoeff { get; protected set; }
        [DataName("DoRetractOnlyWhenCrossingPerimeters")]
        [DataNameOver("DoRetractOnlyWhenCrossingPerimetersOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> DoRetractOnlyWhenCrossingPerimeters { get; protected set; }
        [DataName("DoRetractOnLayerChange")]
        [DataNameOver("DoRetractOnLayerChangeOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> DoRetractOnLayerChange { get; protected set; }
        [DataName("DoCoastAtEnd")]
        [DataNameOver("DoCoastAtEndOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> DoCoastAtEnd { get; protected set; }
        [DataName("DoWipeNozzle")]
        [DataNameOver("DoWipeNozzleOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> DoWipeNozzle { get; protected set; }
        /// <summary>
        /// Same signed range of -4 to 4 as the cellular and solid fiber extend-into-perimeter
        /// values.
        /// </summary>
        [DataName("InfillExtensionIntoPerimeters")]
        [DataNameOver("InfillExtensionIntoPerimetersOver")]
        [Default(0d)]
        [MinValue(-4.0)]
        [MaxValue(4d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillExtensionIntoPerimeters { get; protected set; }
        /// <summary>
        /// The property name says Extend, but it reads InfillExtensionIntoPerimeters. It scales by
        /// 1000 and truncates, so 0.5 gives 500 and -4 gives -4000.
        /// </summary>
        [JsonIgnore]
        public Int32 InfillExtendIntoPerimeterUM => (Int32)(InfillExtensionIntoPerimeters.Total * 1000);
        /// <summary>
        /// Int32 range 0 to 1000000 with default 30. Zero lies inside the bounds.
        /// </summary>
        [DataName("MinLayerTimeForSlowing")]
        [DataNameOver("MinLayerTimeForSlowingOver")]
        [Default(30)]
        [MinValue(0)]
        [MaxValue(1000000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<Int32> MinLayerTimeForSlowing { get; protected set; }
        /// <summary>
        /// Exposed as TrimGapRatio but named InsetTrimRatio in its attributes. Range 0 to 2,
        /// default 0.
        /// </summary>
        [DataName("InsetTrimRatio")]
        [DataNameOver("InsetTrimRatioOver")]
        [Default(0.0)]
        [MinValue(0.0)]
        [MaxValue(2d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> TrimGapRatio { get; protected set; }

        #region JsonProperty on Edition-inmutable props

        /// <summary>
        /// Carries CantBeFilledFrom and has no Edition attribute. It is the only setting in this
        /// class with CantBeFilledFrom. Default false.
        /// </summary>
        [DataName("IsBelmetoApproved")]
        [DataNameOver("IsBelmetoApprovedOver")]
        [Default(false)]
        [CantBeFilledFrom]
        [JsonProperty]
        public ValueSimple<bool> IsBelmetoApproved { get; protected set; }
        #endregion

        #region JsonProperty on Edition-mutable props

        /// <summary>
        /// String settings use ValueSimple&lt;string&gt; with a default given as a string literal.
        /// StartGCode and EndGCode have the same attributes apart from their names.
        /// </summary>
        [DataName("StartGCode")]
        [DataNameOver("StartGCodeOver")]
        [Default("")]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> StartGCode { get; protected set; }
        [DataName("EndGCode")]
        [DataNameOver("EndGCodeOver")]
        [Default("")]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> EndGCode { get; protected set; }
        #endregion
        /// <summary>
        /// Range 0 to 214748364 with default 1. GetVersion returns this wrapper's Total.
        /// </summary>
        [DataName("Version")]
        [DataNameOver("VersionOver")]
        [Default(1)]
        [MinValue(0)]
        [MaxValue(214748364)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> Version { get; protected set; }
        [DataName("Description")]
        [DataNameOver("DescriptionOver")]
        [Default("")]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> Description { get; protected set; }
        /// <summary>
        /// Defaults to false, while GenerateOverhangInfill below defaults to true.
        /// </summary>
        [DataName("GenerateOverhangInsets")]
        [DataNameOver("GenerateOverhangInsetsOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> GenerateOverhangInsets { get; protected set; }
        [DataName("OverhangInsetPFlowMultiplier")]
        [DataNameOver("OverhangInsetPFlowMultiplierOver")]
        [Default(1.0)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> OverhangInsetPFlowMultiplier { get; protected set; }
        [DataName("OverhangInsetPSpeed")]
        [DataNameOver("OverhangInsetPSpeedOver")]
        [Default(30)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> OverhangInsetPSpeed { get; protected set; }
        [DataName("GenerateOverhangInfill")]
        [DataNameOver("GenerateOverhangInfillOver")]
        [Default(true)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> GenerateOverhangInfill { get; protected set; }
        /// <summary>
        /// Signed integer shift from -100 to 100 with default 0. It is the only value in the
        /// overhang infill group whose range allows negatives.
        /// </summary>
        [DataName("OverhangInfillTemperatureShift")]
        [DataNameOver("OverhangInfillTemperatureShiftOver")]
        [Default(0)]
        [MinValue(-100)]
        [MaxValue(100)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> OverhangInfillTemperatureShift { get; protected set; }
        [DataName("OverhangInfillPExtrusionMult")]
        [DataNameOver("OverhangInfillPExtrusionMultOver")]
        [Default(1.0)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> OverhangInfillPExtrusionMult { get; protected set; }
        [DataName("OverhangInfillPSpeed")]
        [DataNameOver("OverhangInfillPSpeedOver")]
        [Default(30)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> OverhangInfillPSpeed { get; protected set; }
        /// <summary>
        /// Range 0 to 100 with default 100, so the default sits on the upper bound.
        /// OverhangInfillPOverrideFanSpeed below defaults to false.
        /// </summary>
        [DataName("OverhangInfillPFanSpeed")]
        [DataNameOver("OverhangInfillPFanSpeedOver")]
        [Default(100)]
        [MinValue(0)]
        [MaxValue(100)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> OverhangInfillPFanSpeed { get; protected set; }
        [DataName("OverhangInfillPOverrideFanSpeed")]
        [DataNameOver("OverhangInfillPOverrideFanSpeedOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> OverhangInfillPOverrideFanSpeed { get; protected set; }

        /// <summary>
        /// Generation the XP perimeter? if false, perimeter will be not generated
        /// </summary>       
        [JsonIgnore]
        public Boolean InsetXPGenerate
        {
            // Reads _insetXPGenerate, which starts as true, so a new instance returns true until
            // the setter runs.
            get => _insetXPGenerate;
            // Plain assignment with no equality check and no change notification.
            set => _insetXPGenerate = value;
        }

        [DataName("InsetXPExtrusionMultP")]
        [DataNameOver("InsetXPExtrusionMultPOver")]
        [Default(1.0)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InsetXPExtrusionMultP { get; protected set; }
        [DataName("InsetXPEWCoeff")]
        [DataNameOver("InsetXPEWCoeffOver")]
        [Default(1.2)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InsetXPEWCoeff { get; protected set; }
        /// <summary>
        /// Count range 0 to 10000 with default 2. It is one of the inset values whose Edition list
        /// includes NEAT.
        /// </summary>
        [DataName("InsetXPCount")]
        [DataNameOver("InsetXPCountOver")]
        [Default(2)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InsetXPCount { get; protected set; }
        [DataName("InsetXPSpeed")]
        [DataNameOver("InsetXPSpeedOver")]
        [Default(50)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InsetXPSpeed { get; protected set; }

        /// <summary>
        /// Backing field for EditionPackage. Derived classes can assign it directly, which skips
        /// both the equality check and the OnPropertyChanged call in the setter.
        /// </summary>
        protected EditionPackage _editionPackage;

        /// <summary>
        /// Has JsonIgnore, a DataName and a Default, but no DataNameOver or Edition attribute. Its
        /// type is EditionPackage itself rather than a ValueSimple wrapper.
        /// </summary>
        [JsonIgnore]
        [DataName("EditionPackage")]
        [Default(Edition.OPEN)]
        public EditionPackage EditionPackage
        {
            get
            {
                return _editionPackage;
            }
            protected set
            {
                // Returning early when the value is unchanged means OnPropertyChanged fires only
                // on a real change. Assigning the current value again raises nothing.
                if (_editionPackage == value)
                    return;

                _editionPackage = value;
                // The notice is raised after the field is written, so a handler that reads
                // EditionPackage sees the new value.
                OnPropertyChanged("EditionPackage");
            }
        }
        /// <summary>
        /// Default name Profile. Its Edition list names all three editions.
        /// </summary>
        [DataName("Name")]
        [DataNameOver("NameOver")]
        [Default("Profile")]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<String> Name { get; protected set; }
        #region JsonProperty on Edition-inmutable props

        /// <summary>
        /// AllowGenerateFiber and IsUniversal are flags for OPEN only, with defaults false and
        /// true.
        /// </summary>
        [DataName("AllowGenerateFiber")]
        [DataNameOver("AllowGenerateFiberOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> AllowGenerateFiber { get; protected set; }
        [DataName("IsUniversal")]
        [DataNameOver("IsUniversalOver")]
        [Default(true)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> IsUniversal { get; protected set; }
        #endregion
        /// <summary>
        /// Reads Version.Total. With the declared default that is 1, inside the declared range of 0
        /// to 214748364.
        /// </summary>
        public override int GetVersion()
        {
            return Version.Total;
        }

        /// <summary>
        /// These three fields start as true, so all three Generate properties report true for a
        /// fresh instance. No constructor in this class sets them.
        /// </summary>
        private bool _infillGenerate = true;
        private bool _inset0Generate = true;
        private bool _insetXPGenerate = true;

        /// <summary>
        /// Each constructor forwards to the matching BaseSettings constructor and assigns nothing
        /// else, except the Guid overload.
        /// </summary>
        public ProfileSettings(bool isTemp) : base(isTemp) { }
        public ProfileSettings(DataRow row) : base(row) { }
        public ProfileSettings(ProfileSettings settings) : base(settings) { }
        /// <summary>
        /// Runs base(isTemp) first and then overwrites GUID with the given value, replacing
        /// whatever the base constructor set.
        /// </summary>
        public ProfileSettings(Guid guid, bool isTemp) : base(isTemp)
        {
            GUID = guid;
        }
        /// <summary>
        /// The parameterless constructor calls the parameterless BaseSettings constructor
        /// implicitly.
        /// </summary>
        public ProfileSettings() { }

        /// <summary>
        /// Fiber settings from here through FiberAfterCutExtrusionMultP list only OPEN in their
        /// Edition attribute.
        /// </summary>
        [DataName("FiberDoZHopAfterCut")]
        [DataNameOver("FiberDoZHopAfterCutOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> FiberDoZHopAfterCut { get; protected set; }
        /// <summary>
        /// The property and its enum type share the name FiberPrintOrder. The Default argument
        /// spells out the namespace when naming the enum member FiberFirst.
        /// </summary>
        [DataName("FiberPrintOrder")]
        [DataNameOver("FiberPrintOrderOver")]
        [Default(Aura.Models.Enums.FiberPrintOrder.FiberFirst)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<FiberPrintOrder> FiberPrintOrder { get; protected set; }
        /// <summary>
        /// Nine fiber speeds follow, in Start, Normal and Finish groups, each with Max, Min and
        /// MinLimit. All are Int32 with range 1 to 1000, and their data names end in an F that the
        /// property names lack. Each attribute bounds one value alone; nothing here requires Max to
        /// exceed Min. The Start group defaults to 8, 3 and 2.
        /// </summary>
        [DataName("FiberStartMaxSpeedF")]
        [DataNameOver("FiberStartMaxSpeedFOver")]
        [Default(8)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<Int32> FiberStartMaxSpeed { get; protected set; }
        [DataName("FiberStartMinSpeedF")]
        [DataNameOver("FiberStartMinSpeedFOver")]
        [Default(3)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<Int32> FiberStartMinSpeed { get; protected set; }
        [DataName("FiberStartMinLimitSpeedF")]
        [DataNameOver("FiberStartMinLimitSpeedFOver")]
        [Default(2)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<Int32> FiberStartMinLimitSpeed { get; protected set; }
        /// <summary>
        /// Normal group defaults are 10, 5 and 2, the highest Max default of the three groups.
        /// </summary>
        [DataName("FiberNormalMaxSpeedF")]
        [DataNameOver("FiberNormalMaxSpeedFOver")]
        [Default(10)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<Int32> FiberNormalMaxSpeed { get; protected set; }
        [DataName("FiberNormalMinSpeedF")]
        [DataNameOver("FiberNormalMinSpeedFOver")]
        [Default(5)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<Int32> FiberNormalMinSpeed { get; protected set; }
        [DataName("FiberNormalMinLimitSpeedF")]
        [DataNameOver("FiberNormalMinLimitSpeedFOver")]
        [Default(2)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<Int32> FiberNormalMinLimitSpeed { get; protected set; }
        /// <summary>
        /// Finish group defaults are 8 for Max, 1 for Min and 2 for MinLimit. A Min of 1 is also
        /// the declared lower bound.
        /// </summary>
        [DataName("FiberFinishMaxSpeedF")]
        [DataNameOver("FiberFinishMaxSpeedFOver")]
        [Default(8)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<Int32> FiberFinishMaxSpeed { get; protected set; }
        [DataName("FiberFinishMinSpeedF")]
        [DataNameOver("FiberFinishMinSpeedFOver")]
        [Default(1)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<Int32> FiberFinishMinSpeed { get; protected set; }
        [DataName("FiberFinishMinLimitSpeedF")]
        [DataNameOver("FiberFinishMinLimitSpeedFOver")]
        [Default(2)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<Int32> FiberFinishMinLimitSpeed { get; protected set; }
        /// <summary>
        /// Defaults to false. CorrectionMoveSpeed and CorrectionMoveFiberFeedrate, which follow,
        /// are separate doubles with their own ranges.
        /// </summary>
        [DataName("OverrideCorrectionSegmentSpeed")]
        [DataNameOver("OverrideCorrectionSegmentSpeedOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> OverrideCorrectionSegmentSpeed { get; protected set; }
        /// <summary>
        /// Double speed with lower bound 0.1 and default 2.0, unlike the Int32 fiber speeds above.
        /// </summary>
        [DataName("CorrectionMoveSpeed")]
        [DataNameOver("CorrectionMoveSpeedOver")]
        [Default(2.0)]
        [MinValue(0.1)]
        [MaxValue(1000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> CorrectionMoveSpeed { get; protected set; }
        /// <summary>
        /// Range 0 to 500 with default 0, so zero is both allowed and the starting value.
        /// </summary>
        [DataName("CorrectionMoveFiberFeedrate")]
        [DataNameOver("CorrectionMoveFiberFeedrateOver")]
        [Default(0.0)]
        [MinValue(0.0)]
        [MaxValue(500.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> CorrectionMoveFiberFeedrate { get; protected set; }
        /// <summary>
        /// FiberMinRadius and FiberMaxArcSegmentLength both use bounds 0.01 to 100, with defaults
        /// 5.0 and 4.0.
        /// </summary>
        [DataName("FiberMinRadiusF")]
        [DataNameOver("FiberMinRadiusFOver")]
        [Default(5.0)]
        [MinValue(0.01)]
        [MaxValue(100d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FiberMinRadius { get; protected set; }
        [DataName("FiberMaxArcSegmentLengthF")]
        [DataNameOver("FiberMaxArcSegmentLengthFOver")]
        [Default(4.0)]
        [MinValue(0.01)]
        [MaxValue(100d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FiberMaxArcSegmentLength { get; protected set; }
        /// <summary>
        /// Start and slow lengths share the range 0.1 to 1000, with defaults 5 and 7.
        /// </summary>
        [DataName("FiberStartLengthF")]
        [DataNameOver("FiberStartLengthFOver")]
        [Default(5.0)]
        [MinValue(0.1)]
        [MaxValue(1000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FiberStartLength { get; protected set; }
        [DataName("FiberSlowLengthF")]
        [DataNameOver("FiberSlowLengthFOver")]
        [Default(7.0)]
        [MinValue(0.1)]
        [MaxValue(1000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FiberSlowLength { get; protected set; }
        /// <summary>
        /// Tension length ranges from 0 to 20 with default 0, the feedrate from 0 to 100 with
        /// default 0, and the release fraction from 0 to 100 with default 100.
        /// </summary>
        [DataName("FiberTensionLengthF")]
        [DataNameOver("FiberTensionLengthFOver")]
        [Default(0.0)]
        [MinValue(0.0)]
        [MaxValue(20.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FiberTensionLength { get; protected set; }
        [DataName("FiberTensionFFeedrate")]
        [DataNameOver("FiberTensionFFeedrateOver")]
        [Default(0d)]
        [MinValue(0d)]
        [MaxValue(100d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FiberTensionFFeedrate { get; protected set; }
        [DataName("FiberTensionReleaseFraction")]
        [DataNameOver("FiberTensionReleaseFractionOver")]
        [Default(100d)]
        [MinValue(0d)]
        [MaxValue(100d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FiberTensionReleaseFraction { get; protected set; }
        /// <summary>
        /// Narrower range than most multipliers, 0.01 to 1.5 instead of 0.1 to 10, with default
        /// 1.1.
        /// </summary>
        [DataName("FiberAfterCutExtrusionMultP")]
        [DataNameOver("FiberAfterCutExtrusionMultPOver")]
        [Default(1.1)]
        [MinValue(0.01)]
        [MaxValue(1.5)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FiberAfterCutExtrusionMultP { get; protected set; }
        /// <summary>
        /// Fiber infill values from here to InfillFSolidAngleList name all three editions.
        /// InfillFAnisogridRibPlacement lists only EXT and OPEN.
        /// </summary>
        [DataName("GenerateFiberInfill")]
        [DataNameOver("GenerateFiberInfillOver")]
        [Default(false)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<Boolean> GenerateFiberInfill { get; protected set; }
        /// <summary>
        /// Default type CELLULAR_ISOGRID. The density and angle values below are declared per
        /// pattern name: Rhombic, Anisogrid, Isogrid and Tetragrid.
        /// </summary>
        [DataName("InfillFType")]
        [DataNameOver("InfillFTypeOver")]
        [Default(FiberInfillType.CELLULAR_ISOGRID)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<FiberInfillType> InfillFType { get; protected set; }
        /// <summary>
        /// Each fiber pattern density uses range 0 to 80 with default 30, a lower ceiling than the
        /// 100 of InfillPCellularFillDensity.
        /// </summary>
        [DataName("InfillFRhombicFillDensity")]
        [DataNameOver("InfillFRhombicFillDensityOver")]
        [Default(30)]
        [MinValue(0)]
        [MaxValue(80)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFRhombicFillDensity { get; protected set; }
        /// <summary>
        /// Rib angles range from 0 to 180 in whole degrees. The defaults 0 and 90 put the two ribs
        /// 90 degrees apart.
        /// </summary>
        [DataName("InfillFRhombicFirstRibAngle")]
        [DataNameOver("InfillFRhombicFirstRibAngleOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(180)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFRhombicFirstRibAngle { get; protected set; }
        [DataName("InfillFRhombicSecondRibAngle")]
        [DataNameOver("InfillFRhombicSecondRibAngleOver")]
        [Default(90)]
        [MinValue(0)]
        [MaxValue(180)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFRhombicSecondRibAngle { get; protected set; }
        [DataName("InfillFAnisogridFillDensity")]
        [DataNameOver("InfillFAnisogridFillDensityOver")]
        [Default(30)]
        [MinValue(0)]
        [MaxValue(80)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFAnisogridFillDensity { get; protected set; }
        [DataName("InfillFAnisogridFillAngle")]
        [DataNameOver("InfillFAnisogridFillAngleOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(180)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFAnisogridFillAngle { get; protected set; }
        /// <summary>
        /// Range 5 to 170, narrower than the 0 to 180 of the fill angle, so 0 and 180 lie outside
        /// it. Default 30.
        /// </summary>
        [DataName("InfillFAnisogridRibsAngle")]
        [DataNameOver("InfillFAnisogridRibsAngleOver")]
        [Default(30)]
        [MinValue(5)]
        [MaxValue(170)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFAnisogridRibsAngle { get; protected set; }
        [DataName("InfillFIsogridFillDensity")]
        [DataNameOver("InfillFIsogridFillDensityOver")]
        [Default(30)]
        [MinValue(0)]
        [MaxValue(80)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFIsogridFillDensity { get; protected set; }
        [DataName("InfillFIsogridFillAngle")]
        [DataNameOver("InfillFIsogridFillAngleOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(180)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFIsogridFillAngle { get; protected set; }
        [DataName("InfillFTetragridFillDensity")]
        [DataNameOver("InfillFTetragridFillDensityOver")]
        [Default(30)]
        [MinValue(0)]
        [MaxValue(80)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFTetragridFillDensity { get; protected set; }
        [DataName("InfillFTetragridFillAngle")]
        [DataNameOver("InfillFTetragridFillAngleOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(180)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFTetragridFillAngle { get; protected set; }
        [DataName("InfillFTetragridRibsAngle")]
        [DataNameOver("InfillFTetragridRibsAngleOver")]
        [Default(30)]
        [MinValue(5)]
        [MaxValue(170)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFTetragridRibsAngle { get; protected set; }
        /// <summary>
        /// Range 10 to 89 with default 60. A value of 90 lies above the upper bound.
        /// </summary>
        [DataName("InfillFTetragridSideAngle")]
        [DataNameOver("InfillFTetragridSideAngleOver")]
        [Default(60)]
        [MinValue(10)]
        [MaxValue(89)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFTetragridSideAngle { get; protected set; }
        /// <summary>
        /// Slash-separated string parsed by CheckAngles. The default 0/60/-60 parses to the list 0,
        /// 60, -60.
        /// </summary>
        [DataName("InfillFSolidAngleList")]
        [DataNameOver("InfillFSolidAngleListOver")]
        [Default("0/60/-60")]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<String> InfillFSolidAngleList { get; protected set; }
        /// <summary>
        /// Enum default NEAR_APEX. Its Edition list leaves out NEAT, unlike the other anisogrid
        /// values.
        /// </summary>
        [DataName("InfillFAnisogridRibPlacement")]
        [DataNameOver("InfillFAnisogridRibPlacementOver")]
        [Default(AnisogridRibPlacement.NEAR_APEX)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<AnisogridRibPlacement> InfillFAnisogridRibPlacement { get; protected set; }

        /// <summary>
        /// Returns only the IsGood flag from CheckAngles, using the invariant culture. A null or
        /// empty list string counts as good, while 0/60/x counts as bad.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Boolean CheckAngleList()
        {
            return CheckAngles(InfillFSolidAngleList.Total, null).IsGood;
        }

        /// <summary>
        /// Returns the parsed angles, or a list holding a single 0 when parsing fails. A null or
        /// empty string is not a failure, so it gives an empty list rather than the single 0. For
        /// 0/45.5/-60 the result is 0, 46, -60.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public List<Int32> GetTrueAngles()
        {
            var (IsGood, Angles) = CheckAngles(InfillFSolidAngleList.Total, null);
            // Both branches hand back a list built during this call, so a caller changing it does
            // not affect later calls.
            return !IsGood ? new List<Int32> { 0 } : Angles;
        }

        /// <summary>
        /// Turns a slash-separated list of angles into integers and returns (false, null) as soon
        /// as any piece fails both parses. Only a leading sign and a decimal point are allowed, so
        /// spaces, thousands separators and exponents make a piece fail: " 60" and "1e2" are
        /// rejected. cultureInfo chooses the decimal separator, and null selects the invariant
        /// culture, where the separator is a period.
        /// </summary>
        public static (Boolean IsGood, List<Int32> Angles) CheckAngles(String angleStr, System.Globalization.CultureInfo cultureInfo = null)
        {
            System.Globalization.CultureInfo culture = cultureInfo ?? System.Globalization.CultureInfo.InvariantCulture;
            List<Int32> angles = new List<Int32>();
            // A null or zero-length string returns an empty list marked good. Any on a string
            // checks for at least one character.
            if (angleStr == null || !angleStr.Any()) return (true, angles);
            // Split keeps empty pieces, so a doubled or trailing slash, as in 0//60 or 0/60/,
            // yields an empty piece that fails both parses and makes the whole call fail.
            String[] strArr = angleStr.Split('/');
            for (int i = 0; i < strArr.Length; i++)
            {
                String str = strArr[i];
                // Int32.TryParse with AllowDecimalPoint accepts a decimal only when its fraction
                // is zero, so 45.0 becomes 45 here while 45.5 falls through to the double parse.
                // Math.Round rounds halves to even by default, so 45.5 becomes 46 and 44.5 becomes
                // 44. A piece that fails both parses ends the loop with (false, null) and discards
                // the angles already collected.
                if (Int32.TryParse(str, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, culture, out Int32 intOut)) angles.Add(intOut);
                else if (Double.TryParse(str, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, culture, out Double doubleOut)) angles.Add((Int32)Math.Round(doubleOut));
                else return (false, null);
            }
            // Reached only when every piece has parsed. Input order is kept, and duplicates such
            // as 0/0 stay as two entries.
            return (true, angles);
        }
        /// <summary>
        /// Defaults to false. The two fiber inset counts after it each have range 0 to 10000 and
        /// default 2.
        /// </summary>
        [DataName("GenerateFiberPerimeters")]
        [DataNameOver("GenerateFiberPerimetersOver")]
        [Default(false)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<Boolean> GenerateFiberPerimeters { get; protected set; }
        [DataName("InsetFOuterCount")]
        [DataNameOver("InsetFOuterCountOver")]
        [Default(2)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InsetFOuterCount { get; protected set; }
        [DataName("InsetFInnerCount")]
        [DataNameOver("InsetFInnerCountOver")]
        [Default(2)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InsetFInnerCount { get; protected set; }
        /// <summary>
        /// These counts default to 1 and, unlike the fiber counts above, list only EXT and OPEN.
        /// </summary>
        [DataName("InsetXPOuterWithFiberCount")]
        [DataNameOver("InsetXPOuterWithFiberCountOver")]
        [Default(1)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InsetXPOuterWithFiberCount { get; protected set; }
        [DataName("InsetXPInnerWithFiberCount")]
        [DataNameOver("InsetXPInnerWithFiberCountOver")]
        [Default(1)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InsetXPInnerWithFiberCount { get; protected set; }
        /// <summary>
        /// InsetXFEW, InsetXFExtrusionFPercent and InsetXFSpeedCoeff have the same ranges as the
        /// cellular fiber infill trio. Only the percent default differs: 100 here against 80.
        /// </summary>
        [DataName("InsetXFEW")]
        [DataNameOver("InsetXFEWOver")]
        [Default(0.78)]
        [MinValue(0.1)]
        [MaxValue(100d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InsetXFEW { get; protected set; }
        [DataName("InsetXFExtrusionFPercent")]
        [DataNameOver("InsetXFExtrusionFPercentOver")]
        [Default(100d)]
        [MinValue(1d)]
        [MaxValue(200d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InsetXFExtrusionFPercent { get; protected set; }
        [DataName("InsetXFSpeedCoeff")]
        [DataNameOver("InsetXFSpeedCoeffOver")]
        [Default(1.0)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InsetXFSpeedCoeff { get; protected set; }
        /// <summary>
        /// Double range 0.1 to 100000 with default 45.
        /// </summary>
        [DataName("MinimumPerimeterLength")]
        [DataNameOver("MinimumPerimeterLengthOver")]
        [Default(45.0)]
        [MinValue(0.1)]
        [MaxValue(100000.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<Double> MinimumPerimeterLength { get; protected set; }
        /// <summary>
        /// Defaults to false. SkirtDistance and SkirtLoops list EXT and OPEN, while
        /// SkirtExtrusionMultP is for OPEN only.
        /// </summary>
        [DataName("GenerateSkirt")]
        [DataNameOver("GenerateSkirtOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> GenerateSkirt { get; protected set; }
        [DataName("SkirtExtrusionMultP")]
        [DataNameOver("SkirtExtrusionMultPOver")]
        [Default(1.0)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> SkirtExtrusionMultP { get; protected set; }
        [DataName("SkirtDistance")]
        [DataNameOver("SkirtDistanceOver")]
        [Default(6.0)]
        [MinValue(0.0)]
        [MaxValue(1000d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> SkirtDistance { get; protected set; }
        /// <summary>
        /// The default 6.0 becomes 6000 after scaling by 1000 and truncating. The maximum 1000
        /// becomes 1000000.
        /// </summary>
        [JsonIgnore]
        public Int32 SkirtDistanceUM => (Int32)(SkirtDistance.Total * 1000);
        [DataName("SkirtLoops")]
        [DataNameOver("SkirtLoopsOver")]
        [Default(2)]
        [MinValue(0)]
        [MaxValue(1000)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> SkirtLoops { get; protected set; }
        /// <summary>
        /// The solid fiber values repeat the ranges and defaults of the cellular ones, except that
        /// the percent default is 100 instead of 80.
        /// </summary>
        [DataName("InfillFSolidEW")]
        [DataNameOver("InfillFSolidEWOver")]
        [Default(0.78)]
        [MinValue(0.1)]
        [MaxValue(100d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
      public ValueMaxMin<double> InfillFSolidEW { get; protected set; }
        [DataName("InfillFSolidExtrusionFPercent")]
        [DataNameOver("InfillFSolidExtrusionFPercentOver")]
        [Default(100d)]
        [MinValue(1d)]
        [MaxValue(200d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
      public ValueMaxMin<double> InfillFSolidExtrusionFPercent { get; protected set; }
        [DataName("InfillFSolidSpeedCoeff")]
        [DataNameOver("InfillFSolidSpeedCoeffOver")]
        [Default(1.0)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
      public ValueMaxMin<double> InfillFSolidSpeedCoeff { get; protected set; }
        [DataName("InfillFSolidMinSegmentLength")]
        [DataNameOver("InfillFSolidMinSegmentLengthOver")]
        [Default(10d)]
        [MinValue(0.1)]
        [MaxValue(100000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillFSolidMinSegmentLength { get; protected set; }
        /// <summary>
        /// The default 10 gives 10000, using the same truncating conversion as
        /// InfillFCellularMinSegmentLengthUM.
        /// </summary>
        [JsonIgnore]
        public Int32 InfillFSolidMinSegmentLengthUM => (Int32)(InfillFSolidMinSegmentLength.Total * 1000);
        [DataName("InfillFSolidExtendIntoPerimeters")]
        [DataNameOver("InfillFSolidExtendIntoPerimetersOver")]
        [Default(0d)]
        [MinValue(-4.0)]
        [MaxValue(4d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillFSolidExtendIntoPerimeters { get; protected set; }
        /// <summary>
        /// The range -4 to 4 maps to -4000 to 4000.
        /// </summary>
        [JsonIgnore]
        public Int32 InfillFSolidExtendIntoPerimetersUM => (Int32)(InfillFSolidExtendIntoPerimeters.Total * 1000);
        [DataName("InfillPSolidExtrusionMultP")]
        [DataNameOver("InfillPSolidExtrusionMultPOver")]
        [Default(1.0)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillPSolidExtrusionMultP { get; protected set; }
        [DataName("InfillPSolidEWCoeff")]
        [DataNameOver("InfillPSolidEWCoeffOver")]
        [Default(1.2)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillPSolidEWCoeff { get; protected set; }
        /// <summary>
        /// The top and bottom solid layer counts both default to 3 and allow 0.
        /// </summary>
        [DataName("InfillSTopLayerCount")]
        [DataNameOver("InfillSTopLayerCountOver")]
        [Default(3)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillSTopLayerCount { get; protected set; }
        [DataName("InfillSBottomLayerCount")]
        [DataNameOver("InfillSBottomLayerCountOver")]
        [Default(3)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillSBottomLayerCount { get; protected set; }
        /// <summary>
        /// Default angle 45 with a step of 90, both doubles. The step range of -360 to 360 allows
        /// negatives, while the angle range starts at 0.
        /// </summary>
        [DataName("InfillPSolidFillAngle")]
        [DataNameOver("InfillPSolidFillAngleOver")]
        [Default(45.0)]
        [MinValue(0d)]
        [MaxValue(360d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillPSolidFillAngle { get; protected set; }
        [DataName("InfillPSolidFillAngleStep")]
        [DataNameOver("InfillPSolidFillAngleStepOver")]
        [Default(90.0)]
        [MinValue(-360d)]
        [MaxValue(360d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillPSolidFillAngleStep { get; protected set; }
        [DataName("InfillPSolidDoThinLayersOnTop")]
        [DataNameOver("InfillPSolidDoThinLayersOnTopOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> InfillPSolidDoThinLayersOnTop { get; protected set; }
        /// <summary>
        /// The DataName is InfillPSolidSpeedStep, so look it up by that string rather than by the
        /// property name.
        /// </summary>
        [DataName("InfillPSolidSpeedStep")]
        [DataNameOver("InfillPSolidSpeedOver")]
        [Default(50)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillPSolidSpeed { get; protected set; }
        /// <summary>
        /// Lists all three editions. Most support values after it list EXT and OPEN;
        /// SupportExtrusionMultP, SupportEWCoeff, SupportFillType and SupportSpeed are for OPEN
        /// only.
        /// </summary>
        [DataName("GenerateSupport")]
        [DataNameOver("GenerateSupportOver")]
        [Default(false)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<Boolean> GenerateSupport { get; protected set; }
        [DataName("SupportExtrusionMultP")]
        [DataNameOver("SupportExtrusionMultPOver")]
        [Default(1.0)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> SupportExtrusionMultP { get; protected set; }
        [DataName("SupportEWCoeff")]
        [DataNameOver("SupportEWCoeffOver")]
        [Default(1.0)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> SupportEWCoeff { get; protected set; }
        [DataName("SupportFillType")]
        [DataNameOver("SupportFillTypeOver")]
        [Default(SupportInfillType.GRID)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<SupportInfillType> SupportFillType { get; protected set; }
        /// <summary>
        /// Range 1 to 100 with default 15.
        /// </summary>
        [DataName("SupportFillDensity")]
        [DataNameOver("SupportFillDensityOver")]
        [Default(15)]
        [MinValue(1)]
        [MaxValue(100)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<Int32> SupportFillDensity { get; protected set; }
        /// <summary>
        /// Int32 angle from 0 to 360 with default 90, an integer unlike the double
        /// InfillPCellularFillAngle.
        /// </summary>
        [DataName("SupportFillAngle")]
        [DataNameOver("SupportFillAngleOver")]
        [Default(90)]
        [MinValue(0)]
        [MaxValue(360)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<Int32> SupportFillAngle { get; protected set; }
        [DataName("SupportShellLoopsCount")]
        [DataNameOver("SupportShellLoopsCountOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> SupportShellLoopsCount { get; protected set; }
        [DataName("SupportSpeed")]
        [DataNameOver("SupportSpeedOver")]
        [Default(40)]
        [MinValue(1)]
        [MaxValue(200)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> SupportSpeed { get; protected set; }
        /// <summary>
        /// Defaults to true. The top and bottom airgap values are integers from 0 to 1000 with
        /// default 2.
        /// </summary>
        [DataName("SupportDoAirgaps")]
        [DataNameOver("SupportDoAirgapsOver")]
        [Default(true)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> SupportDoAirgaps { get; protected set; }
        [DataName("SupportAirGapTop")]
        [DataNameOver("SupportAirGapTopOver")]
        [Default(2)]
        [MinValue(0)]
        [MaxValue(1000)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> SupportAirGapTop { get; protected set; }
        [DataName("SupportAirGapBottom")]
        [DataNameOver("SupportAirGapBottomOver")]
        [Default(2)]
        [MinValue(0)]
        [MaxValue(1000)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> SupportAirGapBottom { get; protected set; }
        /// <summary>
        /// XY distance ranges from 0 to 1000 with default 0.7. SupportExpansion shares that range
        /// with default 0, so unlike OuterContourExpansion it cannot go negative within its bounds.
        /// </summary>
        [DataName("SupportXYDistance")]
        [DataNameOver("SupportXYDistanceOver")]
        [Default(0.7)]
        [MinValue(0d)]
        [MaxValue(1000d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> SupportXYDistance { get; protected set; }
        [DataName("SupportExpansion")]
        [DataNameOver("SupportExpansionOver")]
        [Default(0.0)]
        [MinValue(0d)]
        [MaxValue(1000d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> SupportExpansion { get; protected set; }
        /// <summary>
        /// Range 0 to 1000 with default 0.5, far wider than the 0.1 to 10 of the extrusion
        /// coefficients.
        /// </summary>
        [DataName("SelfSupportDistanceCoeff")]
        [DataNameOver("SelfSupportDistanceCoeffOver")]
        [Default(0.5)]
        [MinValue(0d)]
        [MaxValue(1000d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> SelfSupportDistanceCoeff { get; protected set; }
        [DataName("GenerateInternalSupport")]
        [DataNameOver("GenerateInternalSupportOver")]
        [Default(true)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> GenerateInternalSupport { get; protected set; }
        /// <summary>
        /// Enum default ORGANIC. Each tree value after it has its own bounds: threshold angle 1 to
        /// 90, branch distance and diameter 1 to 10, branch angle 0 to 60, and diameter angle 0 to
        /// 15.
        /// </summary>
        [DataName("CurrentTreeSupportStyle")]
        [DataNameOver("CurrentTreeSupportStyleOver")]
        [Default(TreeSupportStyle.ORGANIC)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<TreeSupportStyle> CurrentTreeSupportStyle { get; protected set; }
        [DataName("TreeSupportThresholdAngle")]
        [DataNameOver("TreeSupportThresholdAngleOver")]
        [Default(30)]
        [MinValue(1)]
        [MaxValue(90)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> TreeSupportThresholdAngle { get; protected set; }
        [DataName("TreeSupportBranchDistance")]
        [DataNameOver("TreeSupportBranchDistanceOver")]
        [Default(5.0)]
        [MinValue(1d)]
        [MaxValue(10d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> TreeSupportBranchDistance { get; protected set; }
        [DataName("TreeSupportBranchDiameter")]
        [DataNameOver("TreeSupportBranchDiameterOver")]
        [Default(2.0)]
        [MinValue(1d)]
        [MaxValue(10d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> TreeSupportBranchDiameter { get; protected set; }
        [DataName("TreeSupportBranchAngle")]
        [DataNameOver("TreeSupportBranchAngleOver")]
        [Default(45.0)]
        [MinValue(0d)]
        [MaxValue(60d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> TreeSupportBranchAngle { get; protected set; }
        [DataName("TreeSupportBranchDiameterAngle")]
        [DataNameOver("TreeSupportBranchDiameterAngleOver")]
        [Default(5.0)]
        [MinValue(0d)]
        [MaxValue(15d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> TreeSupportBranchDiameterAngle { get; protected set; }
        /// <summary>
        /// Wipe tower settings list only OPEN. This flag defaults to false.
        /// </summary>
        [DataName("GenerateWipeTower")]
        [DataNameOver("GenerateWipeTowerOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> GenerateWipeTower { get; protected set; }
        /// <summary>
        /// Position range 0 to 100000, with defaults 20 for X and 30 for Y. Negative positions lie
        /// outside the bounds.
        /// </summary>
        [DataName("WipeTowerPosX")]
        [DataNameOver("WipeTowerPosXOver")]
        [Default(20d)]
        [MinValue(0d)]
        [MaxValue(100000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> WipeTowerPosX { get; protected set; }
        [DataName("WipeTowerPosY")]
        [DataNameOver("WipeTowerPosYOver")]
        [Default(30d)]
        [MinValue(0d)]
        [MaxValue(100000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> WipeTowerPosY { get; protected set; }
        /// <summary>
        /// Width and length each range from 1 to 100000 with default 10.
        /// </summary>
        [DataName("WipeTowerWidth")]
        [DataNameOver("WipeTowerWidthOver")]
        [Default(10d)]
        [MinValue(1d)]
        [MaxValue(100000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> WipeTowerWidth { get; protected set; }
        [DataName("WipeTowerLength")]
        [DataNameOver("WipeTowerLengthOver")]
        [Default(10d)]
        [MinValue(1d)]
        [MaxValue(100000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> WipeTowerLength { get; protected set; }
        /// <summary>
        /// Loop count 1 to 100 with default 4. Brim loops run from 5 to 100 with default 24, so
        /// fewer than 5 lies outside range, while BrimLoops for the part allows 0.
        /// </summary>
        [DataName("WipeTowerLoopsCount")]
        [DataNameOver("WipeTowerLoopsCountOver")]
        [Default(4)]
        [MinValue(1)]
        [MaxValue(100)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> WipeTowerLoopsCount { get; protected set; }
        [DataName("WipeTowerBrimLoopsCount")]
        [DataNameOver("WipeTowerBrimLoopsCountOver")]
        [Default(24)]
        [MinValue(5)]
        [MaxValue(100)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> WipeTowerBrimLoopsCount { get; protected set; }
    }
}

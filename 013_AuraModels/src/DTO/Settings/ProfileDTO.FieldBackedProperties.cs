/*
 * Holds profile settings as init-only properties of a partial record, each one reading and writing
 * a field kept by the record itself. Most settings come in pairs: a base value, and a companion
 * whose name adds "Over". For value types the companion's type is nullable, so it can hold no
 * value at all while the base always holds one. Values can be given only while an instance is
 * being built, in an object initializer or a with-expression. So any changed profile is a new
 * instance, and an existing one is never altered through these members.
 */
using Aura.Models.Enums;

namespace Aura.Models.DTO.Settings
{
    public partial record ProfileDTO
    {
        /// <summary>
        /// Name and NameOver are both plain string. Unlike the value-type pairs below, the
        /// companion's type does not mark it as optional, so any difference between the two rests
        /// only on the values stored.
        /// </summary>
        public string Name { get => ani; init => ani = value; }
        public string NameOver { get => anj; init => anj = value; }
        /// <summary>
        /// The value-type pairs from here on share one shape: T for the base and T? for the
        /// companion. Reading IsUniversalOver as a bool therefore needs a null check or HasValue
        /// first.
        /// </summary>
        public bool IsUniversal { get => ank; init => ank = value; }
        public bool? IsUniversalOver { get => anl; init => anl = value; }
        public bool GenerateBrim { get => anm; init => anm = value; }
        public bool? GenerateBrimOver { get => ann; init => ann = value; }
        public bool GenerateBrimInHoles { get => ano; init => ano = value; }
        public bool? GenerateBrimInHolesOver { get => anp; init => anp = value; }
        /// <summary>
        /// A with-expression copies every field of the record and then runs only the init accessors
        /// it names. For example, p with { BrimEWCoeffOver = 1.2 } gives a copy where
        /// BrimEWCoeffOver is 1.2 and BrimEWCoeff keeps p's value.
        /// </summary>
        public double BrimEWCoeff { get => anq; init => anq = value; }
        public double? BrimEWCoeffOver { get => anr; init => anr = value; }
        public double BrimExtrusionMultP { get => ans; init => ans = value; }
        public double? BrimExtrusionMultPOver { get => ant; init => ant = value; }
        /// <summary>
        /// The int setting and its int? companion are stored independently of each other. These
        /// accessors accept any int, zero or negative included, and store it as given.
        /// </summary>
        public int BrimLoops { get => anu; init => anu = value; }
        public int? BrimLoopsOver { get => anv; init => anv = value; }
        public double BrimDistanceToPart { get => anw; init => anw = value; }
        public double? BrimDistanceToPartOver { get => Ͱ; init => Ͱ = value; }
        public double InfillFCellularEW { get => ͱ; init => ͱ = value; }
        public double? InfillFCellularEWOver { get => Ͳ; init => Ͳ = value; }
        public double InfillFCellularExtrusionFPercent { get => ͳ; init => ͳ = value; }
        public double? InfillFCellularExtrusionFPercentOver { get => ʹ; init => ʹ = value; }
        public double InfillFCellularSpeedCoeff { get => anx; init => anx = value; }
        public double? InfillFCellularSpeedCoeffOver { get => Ͷ; init => Ͷ = value; }
        public double InfillFCellularMinSegmentLength { get => ͷ; init => ͷ = value; }
        public double? InfillFCellularMinSegmentLengthOver { get => any; init => any = value; }
        public double InfillFCellularExtendIntoPerimeters { get => anz; init => anz = value; }
        public double? InfillFCellularExtendIntoPerimetersOver { get => ͺ; init => ͺ = value; }
        public double InfillPCellularExtrusionMultP { get => ͻ; init => ͻ = value; }
        public double? InfillPCellularExtrusionMultPOver { get => ͼ; init => ͼ = value; }
        public double InfillPCellularEWCoeff { get => ͽ; init => ͽ = value; }
        public double? InfillPCellularEWCoeffOver { get => aoa; init => aoa = value; }
        /// <summary>
        /// InfillType comes from Aura.Models.Enums. C# does not check enum assignments, so this
        /// accessor stores any value cast to InfillType, even a number that matches no named
        /// member.
        /// </summary>
        public InfillType InfillPCellularFillType { get => Ϳ; init => Ϳ = value; }
        public InfillType? InfillPCellularFillTypeOver { get => aob; init => aob = value; }
        public int InfillPCellularFillDensity { get => aoc; init => aoc = value; }
        public int? InfillPCellularFillDensityOver { get => aod; init => aod = value; }
        public double InfillPCellularFillAngle { get => aoe; init => aoe = value; }
        public double? InfillPCellularFillAngleOver { get => aof; init => aof = value; }
        public double InfillPCellularFillAngleStep { get => aog; init => aog = value; }
        public double? InfillPCellularFillAngleStepOver { get => Ά; init => Ά = value; }
        /// <summary>
        /// Speed settings are whole numbers here while most of the neighbouring settings are
        /// double. A fractional speed has to be rounded or truncated by the caller before it can be
        /// stored.
        /// </summary>
        public int InfillPCellularSpeed { get => aoh; init => aoh = value; }
        public int? InfillPCellularSpeedOver { get => Έ; init => Έ = value; }
        public double Inset0ExtrusionMultP { get => Ή; init => Ή = value; }
        public double? Inset0ExtrusionMultPOver { get => Ί; init => Ί = value; }
        public double Inset0EWCoeff { get => aoi; init => aoi = value; }
        public double? Inset0EWCoeffOver { get => Ό; init => Ό = value; }
        public int Inset0Count { get => aoj; init => aoj = value; }
        public int? Inset0CountOver { get => Ύ; init => Ύ = value; }
        public int Inset0Speed { get => Ώ; init => Ώ = value; }
        public int? Inset0SpeedOver { get => ΐ; init => ΐ = value; }
        /// <summary>
        /// Record equality compares all instance fields. Two profiles that differ only in a
        /// companion such as OuterContourExpansionOver are therefore unequal even when every base
        /// value matches.
        /// </summary>
        public double OuterContourExpansion { get => Α; init => Α = value; }
        public double? OuterContourExpansionOver { get => Β; init => Β = value; }
        public double HolesExpansion { get => Γ; init => Γ = value; }
        public double? HolesExpansionOver { get => Δ; init => Δ = value; }
        public double FLExtrusionMultP { get => Ε; init => Ε = value; }
        public double? FLExtrusionMultPOver { get => Ζ; init => Ζ = value; }
        public double FlewCoeff { get => Η; init => Η = value; }
        public double? FlewCoeffOver { get => Θ; init => Θ = value; }
        public double FLThickness { get => Ι; init => Ι = value; }
        public double? FLThicknessOver { get => Κ; init => Κ = value; }
        public int FLSpeed { get => Λ; init => Λ = value; }
        public int? FLSpeedOver { get => Μ; init => Μ = value; }
        public bool GenerateSupportTopInterface { get => Ν; init => Ν = value; }
        public bool? GenerateSupportTopInterfaceOver { get => Ξ; init => Ξ = value; }
        public bool GenerateSupportBottomInterface { get => Ο; init => Ο = value; }
        public bool? GenerateSupportBottomInterfaceOver { get => Π; init => Π = value; }
        public int SupportTopInterfaceLayerCount { get => Ρ; init => Ρ = value; }
        public int? SupportTopInterfaceLayerCountOver { get => aok; init => aok = value; }
        public int SupportBottomInterfaceLayerCount { get => Σ; init => Σ = value; }
        public int? SupportBottomInterfaceLayerCountOver { get => Τ; init => Τ = value; }
        public double SupportInterfaceExtrusionMultrP { get => Υ; init => Υ = value; }
        public double? SupportInterfaceExtrusionMultrPOver { get => Φ; init => Φ = value; }
        public int SupportInterfaceShellLoopsCount { get => Χ; init => Χ = value; }
        public int? SupportInterfaceShellLoopsCountOver { get => Ψ; init => Ψ = value; }
        public double SupportInterfaceEWCoeff { get => Ω; init => Ω = value; }
        public double? SupportInterfaceEWCoeffOver { get => Ϊ; init => Ϊ = value; }
        public int SupportInterfaceFillDensity { get => Ϋ; init => Ϋ = value; }
        public int? SupportInterfaceFillDensityOver { get => ά; init => ά = value; }
        public int SupportInterfaceSpeed { get => έ; init => έ = value; }
        public int? SupportInterfaceSpeedOver { get => ή; init => ή = value; }
        public InfillType SupportInterfaceFillType { get => ί; init => ί = value; }
        public InfillType? SupportInterfaceFillTypeOver { get => ΰ; init => ΰ = value; }
        /// <summary>
        /// MacroLayerHeight is a double, and the ratio-to-macro settings below are int pairs. Each
        /// is stored as given, and none of these accessors computes one setting from another.
        /// </summary>
        public double MacroLayerHeight { get => α; init => α = value; }
        public double? MacroLayerHeightOver { get => β; init => β = value; }
        public int Inset0RatioToMacro { get => γ; init => γ = value; }
        public int? Inset0RatioToMacroOver { get => δ; init => δ = value; }
        public int InsetXPRatioToMacro { get => ε; init => ε = value; }
        public int? InsetXPRatioToMacroOver { get => ζ; init => ζ = value; }
        public int InfillRatioToMacro { get => η; init => η = value; }
        public int? InfillRatioToMacroOver { get => θ; init => θ = value; }
        public int SupportThickRatioToMacro { get => ι; init => ι = value; }
        public int? SupportThickRatioToMacroOver { get => κ; init => κ = value; }
        /// <summary>
        /// A bool? companion has three states: true, false and null. Code reading DoZHopOver can
        /// tell an explicit false apart from no value, which the plain bool DoZHop cannot do.
        /// </summary>
        public bool DoZHop { get => λ; init => λ = value; }
        public bool? DoZHopOver { get => μ; init => μ = value; }
        public bool DoAvoidCrossingPerimeters { get => ν; init => ν = value; }
        public bool? DoAvoidCrossingPerimetersOver { get => ξ; init => ξ = value; }
        public double AvoidCrossingInnerOffsetCoeff { get => ο; init => ο = value; }
        public double? AvoidCrossingInnerOffsetCoeffOver { get => π; init => π = value; }
        public double AvoidCrossingOuterOffsetCoeff { get => ρ; init => ρ = value; }
        public double? AvoidCrossingOuterOffsetCoeffOver { get => ς; init => ς = value; }
        public bool DoRetractOnlyWhenCrossingPerimeters { get => σ; init => σ = value; }
        public bool? DoRetractOnlyWhenCrossingPerimetersOver { get => τ; init => τ = value; }
        public bool DoRetractOnLayerChange { get => υ; init => υ = value; }
        public bool? DoRetractOnLayerChangeOver { get => φ; init => φ = value; }
        public bool DoCoastAtEnd { get => χ; init => χ = value; }
        public bool? DoCoastAtEndOver { get => ψ; init => ψ = value; }
        public bool DoWipeNozzle { get => ω; init => ω = value; }
        public bool? DoWipeNozzleOver { get => ϊ; init => ϊ = value; }
        public double InfillExtensionIntoPerimeters { get => ϋ; init => ϋ = value; }
        public double? InfillExtensionIntoPerimetersOver { get => ό; init => ό = value; }
        /// <summary>
        /// MinLayerTimeForSlowing follows the int pattern. MinLayerTimeForSlowingOver = 0 is a
        /// stored value, distinct from a companion that holds null.
        /// </summary>
        public int MinLayerTimeForSlowing { get => ύ; init => ύ = value; }
        public int? MinLayerTimeForSlowingOver { get => ώ; init => ώ = value; }
        public double TrimGapRatio { get => Ϗ; init => Ϗ = value; }
        public double? TrimGapRatioOver { get => ϐ; init => ϐ = value; }
        /// <summary>
        /// The G-code text is kept verbatim as a string, and nothing in these accessors parses or
        /// checks it. As with Name, the companion is again a plain string rather than a nullable
        /// value type.
        /// </summary>
        public string StartGcode { get => ϑ; init => ϑ = value; }
        public string StartGcodeOver { get => ϒ; init => ϒ = value; }
        public string EndGCode { get => ϓ; init => ϓ = value; }
        public string EndGCodeOver { get => ϔ; init => ϔ = value; }
        /// <summary>
        /// Description and DescriptionOver are held like the other string pairs. Because they take
        /// part in record equality, two profiles that differ only in descriptive text compare as
        /// unequal.
        /// </summary>
        public string Description { get => ϕ; init => ϕ = value; }
        public string DescriptionOver { get => ϖ; init => ϖ = value; }
        public bool GenerateOverhangInsets { get => ϗ; init => ϗ = value; }
        public bool? GenerateOverhangInsetsOver { get => Ϙ; init => Ϙ = value; }
        /// <summary>
        /// OverhangInsetPFlowMultiplier is a double stored without bounds. A value such as 0.0 or
        /// 2.5 is kept exactly as given by whoever builds the profile.
        /// </summary>
        public double OverhangInsetPFlowMultiplier { get => ϙ; init => ϙ = value; }
        public double? OverhangInsetPFlowMultiplierOver { get => Ϛ; init => Ϛ = value; }
        public int OverhangInsetPSpeed { get => ϛ; init => ϛ = value; }
        public int? OverhangInsetPSpeedOver { get => Ϝ; init => Ϝ = value; }
        /// <summary>
        /// Like every other member here, this flag can change only by building a new instance. For
        /// example, p with { GenerateOverhangInfill = true } returns a copy with the flag set and
        /// leaves p itself untouched.
        /// </summary>
        public bool GenerateOverhangInfill { get => ϝ; init => ϝ = value; }
    }
}

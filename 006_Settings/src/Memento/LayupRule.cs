/*
 * Holds one set of layup settings as an object that Newtonsoft.Json can serialize and that raises
 * change notifications. Each setting pairs a nullable property, which JSON reads and writes, with
 * a non-nullable True-prefixed property that holds the stored value and is skipped by JSON. Every
 * nullable setter replaces null with the matching value from
 * Settings.ValidValues.SLayupRule.Default, resets out-of-range numbers to that default, and raises
 * PropertyChanged only when the stored value changes. The two constructors that take values, and
 * SetDefault, all route through these setters, so they share the same rules. CheckAngles parses
 * the slash-separated AngleList text into whole-number angles on demand.
 */
namespace Settings.Memento {
	/// <summary>
	/// Compares by content through Equals, and keeps the angle list as raw text until CheckAngles
	/// parses it.
	/// </summary>
	public class LayupRule : ILayupRule, System.ComponentModel.INotifyPropertyChanged {
		/// <summary>
		/// The True-prefixed properties hold the validated value and have private setters, so they
		/// change only through their nullable twins. They are excluded from JSON so that each
		/// setting appears once in the output.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public bool TrueUseLayupRules { get; private set; }
		/// <summary>
		/// The getter wraps a plain bool, so it never returns null and serialized JSON never holds
		/// null here; null is accepted only on input and means use the default.
		/// </summary>
		[Newtonsoft.Json.JsonProperty]
		public bool? UseLayupRules {
			get => TrueUseLayupRules;
			set {
				// object.Equals boxes both sides, and a null value never equals the stored bool,
				// so null always reaches the assignment below.
				if (!object.Equals(TrueUseLayupRules, value)) {
					// Null falls back to the default. For example, if the stored value is false
					// and the default is true, setting null stores true and notifies.
					TrueUseLayupRules = value ?? Settings.ValidValues.SLayupRule.Default.UseLayupRules;
					NotifyPropertyChanged();
				}
			}
		}
		[Newtonsoft.Json.JsonIgnore]
		public bool TrueGenerateFiberPerimeters { get; private set; }
		[Newtonsoft.Json.JsonProperty]
		public bool? GenerateFiberPerimeters {
			get => TrueGenerateFiberPerimeters;
			set {
				// Lifted comparison: a bool compared with a null bool? is unequal, so null always
				// enters the branch and is swapped for the default. PropertyChanged fires even
				// when that default equals the current value.
				if (TrueGenerateFiberPerimeters != value) {
					TrueGenerateFiberPerimeters = value ?? Settings.ValidValues.SLayupRule.Default.GenerateFiberPerimeters;
					NotifyPropertyChanged();
				}
			}
		}
		[Newtonsoft.Json.JsonIgnore]
		public bool TrueGenerateFiberInfill { get; private set; }
		[Newtonsoft.Json.JsonProperty]
		public bool? GenerateFiberInfill {
			get => TrueGenerateFiberInfill;
			set {
				if (TrueGenerateFiberInfill != value) {
					TrueGenerateFiberInfill = value ?? Settings.ValidValues.SLayupRule.Default.GenerateFiberInfill;
					NotifyPropertyChanged();
				}
			}
		}
		[Newtonsoft.Json.JsonIgnore]
		public int TrueInset0Count { get; private set; }
		[Newtonsoft.Json.JsonProperty]
		public int? Inset0Count {
			get => TrueInset0Count;
			set {
				// Returns true when the selected value equals the stored one, so the caller writes
				// and notifies only on a real change. Out-of-range input is not clamped but reset
				// to the default: with a range of 0 to 5 and a default of 2, input 7 stores 2, not
				// 5, and setting 2 again afterwards reports no change.
				bool SelectInset0Count(int? inset0Count, out int outInset0Count) {
					outInset0Count = inset0Count ?? Settings.ValidValues.SLayupRule.Default.Inset0Count;
					if (outInset0Count < Settings.ValidValues.SLayupRule.Default.Inset0CountMin) outInset0Count = Settings.ValidValues.SLayupRule.Default.Inset0Count;
					if (outInset0Count > Settings.ValidValues.SLayupRule.Default.Inset0CountMax) outInset0Count = Settings.ValidValues.SLayupRule.Default.Inset0Count;
					return (TrueInset0Count == outInset0Count);
				}
				// Only a changed value is written. The event carries this nullable property's
				// name, not the name of its True twin, because it is raised from this setter.
				if (!SelectInset0Count(value, out int outInset0Count)) {
					TrueInset0Count = outInset0Count;
					NotifyPropertyChanged();
				}
			}
		}
		[Newtonsoft.Json.JsonIgnore]
		public int TrueInsetXPOnlyCount { get; private set; }
		[Newtonsoft.Json.JsonProperty]
		public int? InsetXPOnlyCount {
			get => TrueInsetXPOnlyCount;
			set {
				// Same rule as Inset0Count: null becomes the default, and so does any value below
				// the Min or above the Max.
				bool SelectInsetXPOnlyCount(int? insetXPOnlyCount, out int outInsetXPOnlyCount) {
					outInsetXPOnlyCount = insetXPOnlyCount ?? Settings.ValidValues.SLayupRule.Default.InsetXPOnlyCount;
					if (outInsetXPOnlyCount < Settings.ValidValues.SLayupRule.Default.InsetXPOnlyCountMin) outInsetXPOnlyCount = Settings.ValidValues.SLayupRule.Default.InsetXPOnlyCount;
					if (outInsetXPOnlyCount > Settings.ValidValues.SLayupRule.Default.InsetXPOnlyCountMax) outInsetXPOnlyCount = Settings.ValidValues.SLayupRule.Default.InsetXPOnlyCount;
					return (TrueInsetXPOnlyCount == outInsetXPOnlyCount);
				}
				if (!SelectInsetXPOnlyCount(value, out int outInsetXPOnlyCount)) {
					TrueInsetXPOnlyCount = outInsetXPOnlyCount;
					NotifyPropertyChanged();
				}
			}
		}
		[Newtonsoft.Json.JsonIgnore]
		public int TrueOuterPlasticWhenFiberCount { get; private set; }
		[Newtonsoft.Json.JsonProperty]
		public int? OuterPlasticWhenFiberCount {
			get => TrueOuterPlasticWhenFiberCount;
			set {
				bool SelectOuterPlasticWhenFiberCount(int? outerPlasticWhenFiberCount, out int outOuterPlasticWhenFiberCount) {
					outOuterPlasticWhenFiberCount = outerPlasticWhenFiberCount ?? Settings.ValidValues.SLayupRule.Default.OuterPlasticWhenFiberCount;
					if (outOuterPlasticWhenFiberCount < Settings.ValidValues.SLayupRule.Default.OuterPlasticWhenFiberCountMin) outOuterPlasticWhenFiberCount = Settings.ValidValues.SLayupRule.Default.OuterPlasticWhenFiberCount;
					if (outOuterPlasticWhenFiberCount > Settings.ValidValues.SLayupRule.Default.OuterPlasticWhenFiberCountMax) outOuterPlasticWhenFiberCount = Settings.ValidValues.SLayupRule.Default.OuterPlasticWhenFiberCount;
					// The int difference is compared against 1E-4 after promotion to double.
					// Between two ints this holds only when they are equal, so it acts as the
					// exact test the other counts use.
					return System.Math.Abs(TrueOuterPlasticWhenFiberCount - outOuterPlasticWhenFiberCount) < 1E-4;
				}
				if (!SelectOuterPlasticWhenFiberCount(value, out int outOuterPlasticWhenFiberCount)) {
					TrueOuterPlasticWhenFiberCount = outOuterPlasticWhenFiberCount;
					NotifyPropertyChanged();
				}
			}
		}
		[Newtonsoft.Json.JsonIgnore]
		public int TrueInnerPlasticWhenFiberCount { get; private set; }
		[Newtonsoft.Json.JsonProperty]
		public int? InnerPlasticWhenFiberCount {
			get => TrueInnerPlasticWhenFiberCount;
			set {
				// Same rule as the outer count, checked against its own Min and Max and its own
				// default.
				bool SelectInnerPlasticWhenFiberCount(int? innerPlasticWhenFiberCount, out int outInnerPlasticWhenFiberCount) {
					outInnerPlasticWhenFiberCount = innerPlasticWhenFiberCount ?? Settings.ValidValues.SLayupRule.Default.InnerPlasticWhenFiberCount;
					if (outInnerPlasticWhenFiberCount < Settings.ValidValues.SLayupRule.Default.InnerPlasticWhenFiberCountMin) outInnerPlasticWhenFiberCount = Settings.ValidValues.SLayupRule.Default.InnerPlasticWhenFiberCount;
					if (outInnerPlasticWhenFiberCount > Settings.ValidValues.SLayupRule.Default.InnerPlasticWhenFiberCountMax) outInnerPlasticWhenFiberCount = Settings.ValidValues.SLayupRule.Default.InnerPlasticWhenFiberCount;
					return System.Math.Abs(TrueInnerPlasticWhenFiberCount - outInnerPlasticWhenFiberCount) < 1E-4;
				}
				if (!SelectInnerPlasticWhenFiberCount(value, out int outInnerPlasticWhenFiberCount)) {
					TrueInnerPlasticWhenFiberCount = outInnerPlasticWhenFiberCount;
					NotifyPropertyChanged();
				}
			}
		}
		[Newtonsoft.Json.JsonIgnore]
		public int TrueInsetFOuterCount { get; private set; }
		[Newtonsoft.Json.JsonProperty]
		public int? InsetFOuterCount {
			get => TrueInsetFOuterCount;
			set {
				bool SelectInsetFOuterCount(int? insetFOuterCount, out int outInsetFOuterCount) {
					outInsetFOuterCount = insetFOuterCount ?? Settings.ValidValues.SLayupRule.Default.InsetFOuterCount;
					if (outInsetFOuterCount < Settings.ValidValues.SLayupRule.Default.InsetFOuterCountMin) outInsetFOuterCount = Settings.ValidValues.SLayupRule.Default.InsetFOuterCount;
					if (outInsetFOuterCount > Settings.ValidValues.SLayupRule.Default.InsetFOuterCountMax) outInsetFOuterCount = Settings.ValidValues.SLayupRule.Default.InsetFOuterCount;
					return (TrueInsetFOuterCount == outInsetFOuterCount);
				}
				if (!SelectInsetFOuterCount(value, out int outInsetFOuterCount)) {
					TrueInsetFOuterCount = outInsetFOuterCount;
					NotifyPropertyChanged();
				}
			}
		}
		[Newtonsoft.Json.JsonIgnore]
		public int TrueInsetFInnerCount { get; private set; }
		[Newtonsoft.Json.JsonProperty]
		public int? InsetFInnerCount {
			get => TrueInsetFInnerCount;
			set {
				bool SelectInsetFInnerCount(int? insetFInnerCount, out int outInsetFInnerCount) {
					outInsetFInnerCount = insetFInnerCount ?? Settings.ValidValues.SLayupRule.Default.InsetFInnerCount;
					// The Max check runs before the Min check here, unlike most setters. Both
					// reset to the same default, so the order does not change the result.
					if (outInsetFInnerCount > Settings.ValidValues.SLayupRule.Default.InsetFInnerCountMax) outInsetFInnerCount = Settings.ValidValues.SLayupRule.Default.InsetFInnerCount;
					if (outInsetFInnerCount < Settings.ValidValues.SLayupRule.Default.InsetFInnerCountMin) outInsetFInnerCount = Settings.ValidValues.SLayupRule.Default.InsetFInnerCount;
					return (TrueInsetFInnerCount == outInsetFInnerCount);
				}
				if (!SelectInsetFInnerCount(value, out int outInsetFInnerCount)) {
					TrueInsetFInnerCount = outInsetFInnerCount;
					NotifyPropertyChanged();
				}
			}
		}
		[Newtonsoft.Json.JsonIgnore]
		public int TrueInfillCPercent { get; private set; }
		[Newtonsoft.Json.JsonProperty]
		public int? InfillCPercent {
			get => TrueInfillCPercent;
			set {
				// Null becomes the default percentage, and any value outside the Min to Max range
				// also becomes the default.
				bool SelectInfillXPercent(int? infillXPercent, out int outInfillXPercent) {
					outInfillXPercent = infillXPercent ?? Settings.ValidValues.SLayupRule.Default.InfillCPercent;
					if (outInfillXPercent < Settings.ValidValues.SLayupRule.Default.InfillCPercentMin) outInfillXPercent = Settings.ValidValues.SLayupRule.Default.InfillCPercent;
					if (outInfillXPercent > Settings.ValidValues.SLayupRule.Default.InfillCPercentMax) outInfillXPercent = Settings.ValidValues.SLayupRule.Default.InfillCPercent;
					return (TrueInfillCPercent == outInfillXPercent);
				}
				if (!SelectInfillXPercent(value, out int outInfillXPercent)) {
					TrueInfillCPercent = outInfillXPercent;
					NotifyPropertyChanged();
				}
			}
		}
		[Newtonsoft.Json.JsonIgnore]
		public Aura.Models.Enums.FiberInfillType TrueFiberInfillType { get; private set; }
		[Newtonsoft.Json.JsonProperty]
		public Aura.Models.Enums.FiberInfillType? FiberInfillType {
			get => TrueFiberInfillType;
			set {
				// Same lifted comparison as the bool settings: null always passes this test and is
				// swapped for the default enum value.
				if (TrueFiberInfillType != value) {
					TrueFiberInfillType = value ?? Settings.ValidValues.SLayupRule.Default.FiberInfillType;
					NotifyPropertyChanged();
				}
			}
		}
		/// <summary>
		/// Unlike the other settings, this one has no True twin: the field itself holds the stored
		/// value, and JSON reads and writes the property directly.
		/// </summary>
		private string angleList;
		[Newtonsoft.Json.JsonProperty]
		public string AngleList {
			get => angleList;
			set {
				// The parameter shadows the field, which is why the comparison has to use
				// this.angleList to reach the stored text.
				bool SelectAngleList(string angleList, out string outangleList) {
					// Only null is replaced. The text is not parsed or checked here, so a
					// malformed list is stored as given; CheckAngleList and GetTrueAngles are what
					// detect it.
					outangleList = angleList ?? Settings.ValidValues.SLayupRule.Default.AngleList;
					// string.Equals is ordinal and returns false while the stored field is still
					// null, so the first assignment after construction stores the value and
					// notifies.
					return outangleList.Equals(this.angleList);
				}
				if (!SelectAngleList(value, out string outangleList)) {
					angleList = outangleList;
					NotifyPropertyChanged();
				}
			}
		}
		/// <summary>
		/// The rib angles are whole numbers, each checked only against its own Min and Max. The
		/// first and second angles are never checked against each other.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public int TrueRombicGridFirstRibAngle { get; private set; }
		[Newtonsoft.Json.JsonProperty]
		public int? RombicGridFirstRibAngle {
			get => TrueRombicGridFirstRibAngle;
			set {
				bool SelectRombicGridFirstRibAngle(int? rombicGridFirstRibAngle, out int outRombicGridFirstRibAngle) {
					outRombicGridFirstRibAngle = rombicGridFirstRibAngle ?? Settings.ValidValues.SLayupRule.Default.RombicGridFirstRibAngle;
					if (outRombicGridFirstRibAngle < Settings.ValidValues.SLayupRule.Default.RombicGridFirstRibAngleMin) outRombicGridFirstRibAngle = Settings.ValidValues.SLayupRule.Default.RombicGridFirstRibAngle;
					if (outRombicGridFirstRibAngle > Settings.ValidValues.SLayupRule.Default.RombicGridFirstRibAngleMax) outRombicGridFirstRibAngle = Settings.ValidValues.SLayupRule.Default.RombicGridFirstRibAngle;
					return (TrueRombicGridFirstRibAngle == outRombicGridFirstRibAngle);
				}
				if (!SelectRombicGridFirstRibAngle(value, out int outRombicGridFirstRibAngle)) {
					TrueRombicGridFirstRibAngle = outRombicGridFirstRibAngle;
					NotifyPropertyChanged();
				}
			}
		}
		[Newtonsoft.Json.JsonIgnore]
		public int TrueRombicGridSecondRibAngle { get; private set; }
		[Newtonsoft.Json.JsonProperty]
		public int? RombicGridSecondRibAngle {
			get => TrueRombicGridSecondRibAngle;
			set {
				bool SelectRombicGridSecondRibAngle(int? rombicGridSecondRibAngle, out int outRombicGridSecondRibAngle) {
					outRombicGridSecondRibAngle = rombicGridSecondRibAngle ?? Settings.ValidValues.SLayupRule.Default.RombicGridSecondRibAngle;
					if (outRombicGridSecondRibAngle > Settings.ValidValues.SLayupRule.Default.RombicGridSecondRibAngleMax) outRombicGridSecondRibAngle = Settings.ValidValues.SLayupRule.Default.RombicGridSecondRibAngle;
					if (outRombicGridSecondRibAngle < Settings.ValidValues.SLayupRule.Default.RombicGridSecondRibAngleMin) outRombicGridSecondRibAngle = Settings.ValidValues.SLayupRule.Default.RombicGridSecondRibAngle;
					return outRombicGridSecondRibAngle == TrueRombicGridSecondRibAngle;
				}
				if (!SelectRombicGridSecondRibAngle(value, out int outRombicGridSecondRibAngle)) {
					TrueRombicGridSecondRibAngle = outRombicGridSecondRibAngle;
					NotifyPropertyChanged();
				}
			}
		}
		[Newtonsoft.Json.JsonIgnore]
		public int TrueRombicGridDensity { get; private set; }
		[Newtonsoft.Json.JsonProperty]
		public int? RombicGridDensity {
			get => TrueRombicGridDensity;
			set {
				bool SelectRombicGridDensity(int? rombicGridDensity, out int outRombicGridDensity) {
					outRombicGridDensity = rombicGridDensity ?? Settings.ValidValues.SLayupRule.Default.RombicGridDensity;
					if (outRombicGridDensity > Settings.ValidValues.SLayupRule.Default.RombicGridDensityMax) outRombicGridDensity = Settings.ValidValues.SLayupRule.Default.RombicGridDensity;
					if (outRombicGridDensity < Settings.ValidValues.SLayupRule.Default.RombicGridDensityMin) outRombicGridDensity = Settings.ValidValues.SLayupRule.Default.RombicGridDensity;
					// Same int-through-double tolerance test as the plastic counts; it behaves as
					// exact equality.
					return System.Math.Abs(TrueRombicGridDensity - outRombicGridDensity) < 1E-4;
				}
				if (!SelectRombicGridDensity(value, out int outRombicGridDensity)) {
					TrueRombicGridDensity = outRombicGridDensity;
					NotifyPropertyChanged();
				}
			}
		}
		/// <summary>
		/// The isogrid and anisogrid settings below follow the same rule: null or an out-of-range
		/// value becomes the default, each against its own Min and Max.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public int TrueIsogridOrientation { get; private set; }
		[Newtonsoft.Json.JsonProperty]
		public int? IsogridOrientation {
			get => TrueIsogridOrientation;
			set {
				bool SelectIsogridOrientation(int? isogridOrientation, out int outIsogridOrientation) {
					outIsogridOrientation = isogridOrientation ?? Settings.ValidValues.SLayupRule.Default.IsogridOrientation;
					if (outIsogridOrientation > Settings.ValidValues.SLayupRule.Default.IsogridOrientationMax) outIsogridOrientation = Settings.ValidValues.SLayupRule.Default.IsogridOrientation;
					if (outIsogridOrientation < Settings.ValidValues.SLayupRule.Default.IsogridOrientationMin) outIsogridOrientation = Settings.ValidValues.SLayupRule.Default.IsogridOrientation;
					return outIsogridOrientation == TrueIsogridOrientation;
				}
				if (!SelectIsogridOrientation(value, out int outIsogridOrientation)) {
					TrueIsogridOrientation = outIsogridOrientation;
					NotifyPropertyChanged();
				}
			}
		}
		[Newtonsoft.Json.JsonIgnore]
		public int TrueIsogridDensity { get; private set; }
		[Newtonsoft.Json.JsonProperty]
		public int? IsogridDensity {
			get => TrueIsogridDensity;
			set {
				bool SelectIsogridDensity(int? isogridDensity, out int outIsogridDensity) {
					outIsogridDensity = isogridDensity ?? Settings.ValidValues.SLayupRule.Default.IsogridDensity;
					if (outIsogridDensity > Settings.ValidValues.SLayupRule.Default.IsogridDensityMax) outIsogridDensity = Settings.ValidValues.SLayupRule.Default.IsogridDensity;
					if (outIsogridDensity < Settings.ValidValues.SLayupRule.Default.IsogridDensityMin) outIsogridDensity = Settings.ValidValues.SLayupRule.Default.IsogridDensity;
					return outIsogridDensity == TrueIsogridDensity;
				}
				if (!SelectIsogridDensity(value, out int outIsogridDensity)) {
					TrueIsogridDensity = outIsogridDensity;
					NotifyPropertyChanged();
				}
			}
		}
		[Newtonsoft.Json.JsonIgnore]
		public int TrueAnisogridOrientation { get; private set; }
		[Newtonsoft.Json.JsonProperty]
		public int? AnisogridOrientation {
			get => TrueAnisogridOrientation;
			set {
				bool SelectAnisogridOrientation(int? anisogridOrientation, out int outAnisogridOrientation) {
					outAnisogridOrientation = anisogridOrientation ?? Settings.ValidValues.SLayupRule.Default.AnisogridOrientation;
					if (outAnisogridOrientation < Settings.ValidValues.SLayupRule.Default.AnisogridOrientationMin) outAnisogridOrientation = Settings.ValidValues.SLayupRule.Default.AnisogridOrientation;
					if (outAnisogridOrientation > Settings.ValidValues.SLayupRule.Default.AnisogridOrientationMax) outAnisogridOrientation = Settings.ValidValues.SLayupRule.Default.AnisogridOrientation;
					return outAnisogridOrientation == TrueAnisogridOrientation;
				}
				if (!SelectAnisogridOrientation(value, out int outAnisogridOrientation)) {
					TrueAnisogridOrientation = outAnisogridOrientation;
					NotifyPropertyChanged();
				}
			}
		}
		[Newtonsoft.Json.JsonIgnore]
		public int TrueAnisogridAngleBetweenMainRibs { get; private set; }
		[Newtonsoft.Json.JsonProperty]
		public int? AnisogridAngleBetweenMainRibs {
			get => TrueAnisogridAngleBetweenMainRibs;
			set {
				bool SelectAnisogridAngleBetweenMainRibs(int? anisogridAngleBetweenMainRibs, out int outAnisogridAngleBetweenMainRibs) {
					outAnisogridAngleBetweenMainRibs = anisogridAngleBetweenMainRibs ?? Settings.ValidValues.SLayupRule.Default.AnisogridAngleBetweenMainRibs;
					if (outAnisogridAngleBetweenMainRibs > Settings.ValidValues.SLayupRule.Default.AnisogridAngleBetweenMainRibsMax) outAnisogridAngleBetweenMainRibs = Settings.ValidValues.SLayupRule.Default.AnisogridAngleBetweenMainRibs;
					if (outAnisogridAngleBetweenMainRibs < Settings.ValidValues.SLayupRule.Default.AnisogridAngleBetweenMainRibsMin) outAnisogridAngleBetweenMainRibs = Settings.ValidValues.SLayupRule.Default.AnisogridAngleBetweenMainRibs;
					return outAnisogridAngleBetweenMainRibs == TrueAnisogridAngleBetweenMainRibs;
				}
				if (!SelectAnisogridAngleBetweenMainRibs(value, out int outAnisogridAngleBetweenMainRibs)) {
					TrueAnisogridAngleBetweenMainRibs = outAnisogridAngleBetweenMainRibs;
					NotifyPropertyChanged();
				}
			}
		}
		[Newtonsoft.Json.JsonIgnore]
		public int TrueAnisogridDensity { get; private set; }
		[Newtonsoft.Json.JsonProperty]
		public int? AnisogridDensity {
			get => TrueAnisogridDensity;
			set {
				bool SelectAnisogridDensity(int? anisogridDensity, out int outAnisogridDensity) {
					outAnisogridDensity = anisogridDensity ?? Settings.ValidValues.SLayupRule.Default.AnisogridDensity;
					if (outAnisogridDensity > Settings.ValidValues.SLayupRule.Default.AnisogridDensityMax) outAnisogridDensity = Settings.ValidValues.SLayupRule.Default.AnisogridDensity;
					if (outAnisogridDensity < Settings.ValidValues.SLayupRule.Default.AnisogridDensityMin) outAnisogridDensity = Settings.ValidValues.SLayupRule.Default.AnisogridDensity;
					return outAnisogridDensity == TrueAnisogridDensity;
				}
				if (!SelectAnisogridDensity(value, out int outAnisogridDensity)) {
					TrueAnisogridDensity = outAnisogridDensity;
					NotifyPropertyChanged();
				}
			}
		}
		/// <summary>
		/// Leaves every True property at its type default and the angle list null, without
		/// consulting Settings.ValidValues. Call SetDefault or assign the properties to get
		/// validated values.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public LayupRule() {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public LayupRule(ILayupRule memento) {
			UseLayupRules = memento.UseLayupRules;
			GenerateFiberPerimeters = memento.GenerateFiberPerimeters;
			GenerateFiberInfill = memento.GenerateFiberInfill;
			Inset0Count = memento.Inset0Count;
			InsetFOuterCount = memento.InsetFOuterCount;
			InnerPlasticWhenFiberCount = memento.InnerPlasticWhenFiberCount;
			OuterPlasticWhenFiberCount = memento.OuterPlasticWhenFiberCount;
			InsetXPOnlyCount = memento.InsetXPOnlyCount;
			InsetFInnerCount = memento.InsetFInnerCount;
			InfillCPercent = memento.InfillCPercent;
			FiberInfillType = memento.FiberInfillType;
			AngleList = memento.AngleList;
			RombicGridFirstRibAngle = memento.RombicGridFirstRibAngle;
			RombicGridSecondRibAngle = memento.RombicGridSecondRibAngle;
			RombicGridDensity = memento.RombicGridDensity;
			IsogridOrientation = memento.IsogridOrientation;
			IsogridDensity = memento.IsogridDensity;
			AnisogridOrientation = memento.AnisogridOrientation;
			AnisogridAngleBetweenMainRibs = memento.AnisogridAngleBetweenMainRibs;
			AnisogridDensity = memento.AnisogridDensity;
		}
		/// <summary>
		/// Newtonsoft.Json uses this constructor when deserializing and matches JSON property names
		/// to parameter names. A property missing from the JSON arrives as null and becomes its
		/// default, so partial JSON still yields a full set of values.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Newtonsoft.Json.JsonConstructor]
		public LayupRule(bool? generateFiberPerimeters, 
		                 bool? generateFiberInfill, 
		                 int? inset0Count, 
		                 int? insetXPOnlyCount, 
		                 int? outerPlasticWhenFiberCount, 
		                 int? innerPlasticWhenFiberCount, 
		                 int? insetFOuterCount, 
		                 int? insetFInnerCount,
		                 int? infillCPercent, 
		                 Aura.Models.Enums.FiberInfillType? fiberInfillType, 
		                 string angleList,
		                 int? rombicGridFirstRibAngle, 
		                 int? rombicGridSecondRibAngle, 
		                 int? rombicGridDensity,
		                 int? isogridOrientation, 
		                 int? isogridDensity, 
		                 int? anisogridOrientation, 
		                 int? anisogridAngleBetweenMainRibs,
		                 int? anisogridDensity,
		                 bool? useLayupRules) {
			// Each setter touches only its own value, so the assignment order does not matter and
			// need not follow the parameter order.
			UseLayupRules = useLayupRules;
			GenerateFiberPerimeters = generateFiberPerimeters;
			GenerateFiberInfill = generateFiberInfill;
			Inset0Count = inset0Count;
			InsetFOuterCount = insetFOuterCount;
			InnerPlasticWhenFiberCount = innerPlasticWhenFiberCount;
			OuterPlasticWhenFiberCount = outerPlasticWhenFiberCount;
			InsetXPOnlyCount = insetXPOnlyCount;
			InsetFInnerCount = insetFInnerCount;
			InfillCPercent = infillCPercent;
			FiberInfillType = fiberInfillType;
			AngleList = angleList;
			RombicGridFirstRibAngle = rombicGridFirstRibAngle;
			RombicGridSecondRibAngle = rombicGridSecondRibAngle;
			RombicGridDensity = rombicGridDensity;
			IsogridOrientation = isogridOrientation;
			IsogridDensity = isogridDensity;
			AnisogridOrientation = anisogridOrientation;
			AnisogridAngleBetweenMainRibs = anisogridAngleBetweenMainRibs;
			AnisogridDensity = anisogridDensity;
		}
		/// <summary>
		/// Events raised from the constructors reach no handler, because none can be attached
		/// before the constructor returns.
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// CallerMemberName supplies the calling setter's name, such as AngleList, so callers pass
		/// no argument. The null-conditional invoke skips the call when nobody is listening.
		/// </summary>
		private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
			PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}
		/// <summary>
		/// Resets every setting through its setter, so only settings that differ from their default
		/// raise PropertyChanged. Unlike the parameterless constructor, this leaves validated
		/// values behind.
		/// </summary>
		public void SetDefault() {
			UseLayupRules = Settings.ValidValues.SLayupRule.Default.UseLayupRules;
			GenerateFiberPerimeters = Settings.ValidValues.SLayupRule.Default.GenerateFiberPerimeters;
			GenerateFiberInfill = Settings.ValidValues.SLayupRule.Default.GenerateFiberInfill;
			Inset0Count = Settings.ValidValues.SLayupRule.Default.Inset0Count;
			InsetFOuterCount = Settings.ValidValues.SLayupRule.Default.InsetFOuterCount;
			InnerPlasticWhenFiberCount = Settings.ValidValues.SLayupRule.Default.InnerPlasticWhenFiberCount;
			OuterPlasticWhenFiberCount = Settings.ValidValues.SLayupRule.Default.OuterPlasticWhenFiberCount;
			InsetXPOnlyCount = Settings.ValidValues.SLayupRule.Default.InsetXPOnlyCount;
			InsetFInnerCount = Settings.ValidValues.SLayupRule.Default.InsetFInnerCount;
			InfillCPercent = Settings.ValidValues.SLayupRule.Default.InfillCPercent;
			FiberInfillType = Settings.ValidValues.SLayupRule.Default.FiberInfillType;
			AngleList = Settings.ValidValues.SLayupRule.Default.AngleList;
			RombicGridFirstRibAngle = Settings.ValidValues.SLayupRule.Default.RombicGridFirstRibAngle;
			RombicGridSecondRibAngle = Settings.ValidValues.SLayupRule.Default.RombicGridSecondRibAngle;
			RombicGridDensity = Settings.ValidValues.SLayupRule.Default.RombicGridDensity;
			IsogridOrientation = Settings.ValidValues.SLayupRule.Default.IsogridOrientation;
			IsogridDensity = Settings.ValidValues.SLayupRule.Default.IsogridDensity;
			AnisogridOrientation = Settings.ValidValues.SLayupRule.Default.AnisogridOrientation;
			AnisogridAngleBetweenMainRibs = Settings.ValidValues.SLayupRule.Default.AnisogridAngleBetweenMainRibs;
			AnisogridDensity = Settings.ValidValues.SLayupRule.Default.AnisogridDensity;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected bool Equals(LayupRule other) {
			// Compares the stored True values and the raw angle text. Two rules holding the same
			// angles written differently, such as 45 and 45.0, therefore count as unequal. The
			// static string.Equals handles null on either side.
			return TrueUseLayupRules == other.TrueUseLayupRules && TrueGenerateFiberInfill == other.TrueGenerateFiberInfill && TrueInset0Count == other.TrueInset0Count && TrueInsetFInnerCount == other.TrueInsetFInnerCount && TrueInsetFOuterCount == other.TrueInsetFOuterCount && TrueInsetXPOnlyCount == other.TrueInsetXPOnlyCount && TrueInnerPlasticWhenFiberCount == other.TrueInnerPlasticWhenFiberCount && TrueOuterPlasticWhenFiberCount == other.TrueOuterPlasticWhenFiberCount && TrueGenerateFiberPerimeters == other.TrueGenerateFiberPerimeters && TrueInfillCPercent == other.TrueInfillCPercent && TrueFiberInfillType == other.TrueFiberInfillType && string.Equals(angleList, other.angleList) && TrueRombicGridFirstRibAngle == other.TrueRombicGridFirstRibAngle && TrueRombicGridSecondRibAngle == other.TrueRombicGridSecondRibAngle && TrueRombicGridDensity == other.TrueRombicGridDensity && TrueIsogridOrientation == other.TrueIsogridOrientation && TrueIsogridDensity == other.TrueIsogridDensity && TrueAnisogridOrientation == other.TrueAnisogridOrientation && TrueAnisogridAngleBetweenMainRibs == other.TrueAnisogridAngleBetweenMainRibs && TrueAnisogridDensity == other.TrueAnisogridDensity;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override bool Equals(object obj) {
			if (obj == null) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != GetType()) return false;
			return Equals((LayupRule)obj);
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public bool CheckAngleList() {
			var checkAngles = CheckAngles(AngleList);
			return checkAngles.Item1;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public System.Collections.Generic.List<int> GetTrueAngles() {
			var checkAngles = CheckAngles(AngleList);
			var flag = checkAngles.Item1;
			var angles = checkAngles.Item2;

			if (!flag) return new System.Collections.Generic.List<int>() { 0 };

			return angles;
		}

		/// <summary>
		/// Parses text such as 0/45/-45 into whole-number angles; the bool reports success, and the
		/// list is null on failure. Parsing uses the invariant culture unless one is passed in, so
		/// by default only a dot is accepted as the decimal separator.
		/// </summary>
		public static (bool, System.Collections.Generic.List<int>) CheckAngles(string angleStr, System.Globalization.CultureInfo cultureInfo = null) {
			var culture = cultureInfo ?? System.Globalization.CultureInfo.InvariantCulture;
			var angles = new System.Collections.Generic.List<int>();

			// Null and empty text count as a valid, empty list. Any on a string is true only when
			// it has at least one character.
			if (angleStr == null || !System.Linq.Enumerable.Any(angleStr)) {
				return (true, angles);
			}
			
			// Every part between slashes must parse. An empty part, as in 0//90 or from a trailing
			// slash, fails the whole list. No whitespace flag is set, so 0 / 90 also fails.
			var anglesStr = angleStr.Split('/');
			for (var i = 0; i < anglesStr.Length; i++) {
				var angleStrElement = anglesStr[i];
				// int.TryParse accepts a decimal point only when the fractional digits are zero.
				// So 45.0 gives 45 here, while 45.5 falls through to the double parse.
				if (int.TryParse(angleStrElement, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, culture, out var angle)) {
					angles.Add(angle);
				} else if (double.TryParse(angleStrElement, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, culture, out var angleDouble)) {
					// Math.Round rounds halves to even by default: 45.5 becomes 46, 44.5 becomes
					// 44, and 30.4 becomes 30.
					angles.Add((int) System.Math.Round(angleDouble));
				} else {
					// Any unparseable part aborts at once, and the angles already read are
					// discarded.
					return (false, null);
				}
			}

			// Example: 0/45.0/-30.5 yields (true, [0, 45, -30]), since -30.5 rounds to its even
			// neighbour, -30.
			return (true, angles);
		}
	}
}

/*
 * Holds the settings for a cellular fiber infill. Five numeric values each sit in a plain double
 * field behind a nullable double property. On set, that property swaps null or out-of-range input
 * for a default from SInfillFCellular.Default. It ignores input within 0.0001 of the stored value
 * and otherwise stores it and raises PropertyChanged. JSON reads and writes only the nullable
 * properties. Constructors, SetDefault and the copy path all assign through those setters, so
 * every path gets the same checks. The True* accessors expose the stored doubles for reading and
 * for Equals.
 */
using Newtonsoft.Json;
using Settings.Entities.Infill;
using Settings.ValidValues;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Aura.Models.Enums;

namespace Settings.Memento
{
	/// <summary>
	/// Each field starts at 0, so the first assignment of a value within 0.0001 of 0 leaves the
	/// field as it is and raises no event.
	/// </summary>
	public class InfillXFiberCellularSettingsMemento : IInfillXFiberCellularSettingsMemento, INotifyPropertyChanged
	{
		private double ew;
		private double extrusionFiberRegularPercent;
		private double speedCoefficient;
		private double minSegmentLength;
		private double extendIntoPerimeters;
		private AnisogridRibPlacement anisogridTransverseRibPlacement;

		[JsonIgnore]
		public double TrueEW
		{
			get => ew;
			private set => ew = value;
		}

		[JsonProperty]
		public double? EW
		{
			get => TrueEW;
			set
			{
				// A true result means the checked value already matches what is stored, so the
				// setter leaves the field alone and raises no event.
				if (ValidateEw(value, out var val)) return;

				TrueEW = val;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// An out-of-range value is replaced by the default, not moved to the nearer limit. For
		/// example, any value below EWMin becomes Default.EW, not EWMin. The two limits themselves
		/// pass, because the comparisons are strict.
		/// </summary>
		private bool ValidateEw(double? value, out double output)
		{
			var val = value ?? SInfillFCellular.Default.EW;

			if (val < SInfillFCellular.Default.EWMin)
				val = SInfillFCellular.Default.EW;
			else if (val > SInfillFCellular.Default.EWMax)
				val = SInfillFCellular.Default.EW;

			output = val;

			// The tolerance of 0.0001 keeps rounding noise, such as from JSON round trips, from
			// counting as a change.
			return Math.Abs(TrueEW - val) < 0.0001;
		}

		[JsonIgnore]
		public double TrueExtrusionFiberRegularPercent
		{
			get => extrusionFiberRegularPercent;
			private set => extrusionFiberRegularPercent = value;
		}

		[JsonProperty]
		public double? ExtrusionFiberRegularPercent
		{
			get => TrueExtrusionFiberRegularPercent;
			set
			{
				if (ValidateExtrusionFiberRegularPercent(value, out var val)) return;

				TrueExtrusionFiberRegularPercent = val;
				OnPropertyChanged();
			}
		}

		private bool ValidateExtrusionFiberRegularPercent(double? value, out double output)
		{
			var val = value ?? SInfillFCellular.Default.ExtrusionFiberRegularPercent;

			if (val < SInfillFCellular.Default.ExtrusionFiberRegularPercentMin)
				val = SInfillFCellular.Default.ExtrusionFiberRegularPercent;
			else if (val > SInfillFCellular.Default.ExtrusionFiberRegularPercentMax)
				val = SInfillFCellular.Default.ExtrusionFiberRegularPercent;

			output = val;

			// The result is compared with the stored value after null or out-of-range input has
			// become the default. So a bad value arriving while the default is stored does not
			// count as a change.
			return Math.Abs(TrueExtrusionFiberRegularPercent - val) < 0.0001;
		}

		[JsonIgnore]
		public double TrueSpeedCoefficient
		{
			get => speedCoefficient;
			private set => speedCoefficient = value;
		}

		[JsonProperty]
		public double? SpeedCoefficient
		{
			get => TrueSpeedCoefficient;
			set
			{
				if (ValidateSpeedCoefficient(value, out var val)) return;

				TrueSpeedCoefficient = val;
				OnPropertyChanged();
			}
		}

		private bool ValidateSpeedCoefficient(double? value, out double output)
		{
			// The property is named SpeedCoefficient, but its default and limits come from the
			// PrintingSpeedCoefficient members.
			var val = value ?? SInfillFCellular.Default.PrintingSpeedCoefficient;

			if (val < SInfillFCellular.Default.PrintingSpeedCoefficientMin)
				val = SInfillFCellular.Default.PrintingSpeedCoefficient;
			else if (val > SInfillFCellular.Default.PrintingSpeedCoefficientMax)
				val = SInfillFCellular.Default.PrintingSpeedCoefficient;

			output = val;

			return Math.Abs(TrueSpeedCoefficient - val) < 0.0001;
		}

		[JsonIgnore]
		public double TrueMinSegmentLength
		{
			get => minSegmentLength;
			private set => minSegmentLength = value;
		}

		[JsonProperty]
		public double? MinSegmentLength
		{
			get => TrueMinSegmentLength;
			set
			{
				if (ValidateMinSegmentLength(value, out var val)) return;

				TrueMinSegmentLength = val;
				OnPropertyChanged();
			}
		}

		private bool ValidateMinSegmentLength(double? value, out double output)
		{
			// Same pattern as the EW check: null or a value outside [MinSegmentLengthMin,
			// MinSegmentLengthMax] becomes Default.MinSegmentLength.
			var val = value ?? SInfillFCellular.Default.MinSegmentLength;

			if (val < SInfillFCellular.Default.MinSegmentLengthMin)
				val = SInfillFCellular.Default.MinSegmentLength;
			else if (val > SInfillFCellular.Default.MinSegmentLengthMax)
				val = SInfillFCellular.Default.MinSegmentLength;

			output = val;

			return Math.Abs(TrueMinSegmentLength - val) < 0.0001;
		}

		[JsonIgnore]
		public double TrueExtendIntoPerimeters
		{
			get => extendIntoPerimeters;
			private set => extendIntoPerimeters = value;
		}

		[JsonProperty]
		public double? ExtendIntoPerimeters
		{
			get => TrueExtendIntoPerimeters;
			set
			{
				if (ValidateExtendIntoPerimeters(value, out var val)) return;

				TrueExtendIntoPerimeters = val;
				OnPropertyChanged();
			}
		}

		private bool ValidateExtendIntoPerimeters(double? value, out double output)
		{
			// Same pattern, with the limits and default taken from the ExtendIntoPerimeters
			// members.
			var val = value ?? SInfillFCellular.Default.ExtendIntoPerimeters;

			if (val < SInfillFCellular.Default.ExtendIntoPerimetersMin)
				val = SInfillFCellular.Default.ExtendIntoPerimeters;
			else if (val > SInfillFCellular.Default.ExtendIntoPerimetersMax)
				val = SInfillFCellular.Default.ExtendIntoPerimeters;

			output = val;

			return Math.Abs(TrueExtendIntoPerimeters - val) < 0.0001;
		}

		[ExcludeFromCodeCoverage]
		[JsonIgnore]
		public AnisogridRibPlacement TrueAnisogridRibPlacement
		{
			get => anisogridTransverseRibPlacement;
			private set => anisogridTransverseRibPlacement = value;
		}

		[JsonProperty]
		public AnisogridRibPlacement? AnisogridRibPlacement
		{
			get => TrueAnisogridRibPlacement;
			set
			{
				// A null value never equals the stored enum, so null always goes on to assign the
				// default and raise PropertyChanged, even when the default is already stored.
				if (TrueAnisogridRibPlacement == value) return;

				// The default here comes from SLayupRule.Default, not SInfillFCellular.Default
				// like the numeric settings.
				TrueAnisogridRibPlacement = value ?? SLayupRule.Default.AnisogridRibPlacement;
				OnPropertyChanged();
			}
		}

		public InfillXFiberCellularSettingsMemento()
		{
		}

		[ExcludeFromCodeCoverage]
		[JsonConstructor]
		public InfillXFiberCellularSettingsMemento(double? ewCoeff, double? extrusionFiberRegularPercent, double? speedCoefficient, double? minSegmentLength, 
			double? extendIntoPerimeters, AnisogridRibPlacement? anisogridTransverseRibPlacement)
		{
			// Each argument goes through its public setter, so null or out-of-range arguments end
			// up as defaults rather than being stored raw.
			EW = ewCoeff;
			ExtrusionFiberRegularPercent = extrusionFiberRegularPercent;
			SpeedCoefficient = speedCoefficient;
			MinSegmentLength = minSegmentLength;
			ExtendIntoPerimeters = extendIntoPerimeters;
			AnisogridRibPlacement = anisogridTransverseRibPlacement;
		}

		[ExcludeFromCodeCoverage]
		public InfillXFiberCellularSettingsMemento(IInfillXFiberCellularSettingsMemento memento)
		{
			// Copying through the setters re-checks every value from the source memento against
			// this type's limits.
			EW = memento.EW;
			ExtrusionFiberRegularPercent = memento.ExtrusionFiberRegularPercent;
			SpeedCoefficient = memento.SpeedCoefficient;
			MinSegmentLength = memento.MinSegmentLength;
			ExtendIntoPerimeters = memento.ExtendIntoPerimeters;
			AnisogridRibPlacement = memento.AnisogridRibPlacement;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			// CallerMemberName fills in the calling setter's name, such as "EW", so listeners see
			// the nullable property name and never a True* name.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		[ExcludeFromCodeCoverage]
		public void SetDefault()
		{
			// Since the setters skip values that are already equal, PropertyChanged fires only for
			// settings that were not already at their defaults.
			EW = SInfillFCellular.Default.EW;
			ExtrusionFiberRegularPercent = SInfillFCellular.Default.ExtrusionFiberRegularPercent;
			SpeedCoefficient = SInfillFCellular.Default.PrintingSpeedCoefficient;
			MinSegmentLength = SInfillFCellular.Default.MinSegmentLength;
			ExtendIntoPerimeters = SInfillFCellular.Default.ExtendIntoPerimeters;
			AnisogridRibPlacement = SLayupRule.Default.AnisogridRibPlacement;
		}

		[ExcludeFromCodeCoverage]
		protected bool Equals(InfillXFiberCellularSettingsMemento other)
		{
			// Compares the stored doubles exactly, without the 0.0001 tolerance the setters use,
			// so two values the setters treat as equal can still make this return false.
			return TrueEW.Equals(other.TrueEW) && TrueExtrusionFiberRegularPercent.Equals(other.TrueExtrusionFiberRegularPercent) 
				&& TrueSpeedCoefficient.Equals(other.TrueSpeedCoefficient) && TrueMinSegmentLength.Equals(other.TrueMinSegmentLength) 
				&& TrueExtendIntoPerimeters.Equals(other.TrueExtendIntoPerimeters) && TrueAnisogridRibPlacement == other.TrueAnisogridRibPlacement;
		}

		[ExcludeFromCodeCoverage]
		public override bool Equals(object obj)
		{
			if (obj is null) return false;
			if (ReferenceEquals(this, obj)) return true;
			// Requiring the exact runtime type keeps an instance of a derived type from being
			// equal to an instance of this class.
			if (obj.GetType() != GetType()) return false;
			return Equals((InfillXFiberCellularSettingsMemento) obj);
		}
	}
}

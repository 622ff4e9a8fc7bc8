/*
 * Holds three inset fiber parameters as a JSON-serializable memento that notifies listeners when
 * they change. Each nullable property is the serialized face of a non-nullable True backing value.
 * Its setter passes the input to a TrySet helper, which replaces null or out-of-range input with
 * the SInsetF default. The helper also reports whether the result differs from the stored value by
 * at least 0.0001, and only then is the value stored and PropertyChanged raised with the property
 * name.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Settings.ValidValues;
using System.ComponentModel;

namespace Settings.Memento
{
	public class InsetXFiberSettingsMemento : IInsetXFiberSettingsMemento, INotifyPropertyChanged
	{
		[JsonIgnore]
		public double TrueEW { get; private set; }
		[JsonProperty]
		public double? EW
		{
			get { return TrueEW; }
			set
			{
				if(!TrySetEW(value, out var set)) return;
				
				TrueEW = set;
				_RaisePropertyChanged();
			}
		}

		/// <summary>
		/// An out-of-range value is reset to the default rather than clamped to the nearest bound,
		/// and EWMin and EWMax themselves are accepted.
		/// </summary>
		private bool TrySetEW(double? x, out double y)
		{
			y = x ?? SInsetF.Default.EW;
			if(y < SInsetF.Default.EWMin) y = SInsetF.Default.EW;
			else if(y > SInsetF.Default.EWMax) y = SInsetF.Default.EW;
			
			// Changes smaller than 0.0001 count as no change: with 0.5 stored and both values in
			// range, assigning 0.50005 is dropped and raises nothing.
			return Math.Abs(TrueEW - y) >= 0.0001;
		}


		[JsonIgnore]
		public double TrueExtrusionFiberRegularPercent { get; private set; }
		[JsonProperty]
		public double? ExtrusionFiberRegularPercent
		{
			get { return TrueExtrusionFiberRegularPercent; }
			set
			{
				if(!TrySetExtrusionFiberRegularPercent(value, out var set)) return;

				TrueExtrusionFiberRegularPercent = set;
				_RaisePropertyChanged();
			}
		}

		private bool TrySetExtrusionFiberRegularPercent(double? x, out double y)
		{
			y = x ?? SInsetF.Default.ExtrusionFiberRegularPercent;
			if(y > SInsetF.Default.ExtrusionFiberRegularPercentMax) y = SInsetF.Default.ExtrusionFiberRegularPercent;
			else if(y < SInsetF.Default.ExtrusionFiberRegularPercentMin) y = SInsetF.Default.ExtrusionFiberRegularPercent;

			return Math.Abs(TrueExtrusionFiberRegularPercent - y) >= 0.0001;
		}



		[JsonIgnore]
		public double TrueSpeedCoefficient { get; private set; }

		[JsonProperty]
		public double? SpeedCoefficient
		{
			get { return TrueSpeedCoefficient; }
			set
			{
				if(!TrySetSpeedCoefficient(value, out var set)) return;

				TrueSpeedCoefficient = set;
				_RaisePropertyChanged();
			}
		}

		private bool TrySetSpeedCoefficient(double? x, out double y)
		{
			y = x ?? SInsetF.Default.PrintingSpeedCoefficient;
			if(y > SInsetF.Default.PrintingSpeedCoefficientMax) y = SInsetF.Default.PrintingSpeedCoefficient;
			else if(y < SInsetF.Default.PrintingSpeedCoefficientMin) y = SInsetF.Default.PrintingSpeedCoefficient;

			return Math.Abs(TrueSpeedCoefficient - y) >= 0.0001;
		}



		/// <summary>
		/// Copies through the setters, so the source's values are checked again against this type's
		/// ranges and defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InsetXFiberSettingsMemento(IInsetXFiberSettingsMemento memento)
		{
			EW = memento.EW;
			ExtrusionFiberRegularPercent = memento.ExtrusionFiberRegularPercent;
			SpeedCoefficient = memento.SpeedCoefficient;
		}

		/// <summary>
		/// Leaves every True value at 0 rather than at the defaults, so SetDefault or the property
		/// setters must fill them.
		/// </summary>
		[ExcludeFromCodeCoverage] // на случай если будут какие параметры задачи, всегда использовать [JsonConstructor]
		public InsetXFiberSettingsMemento()
		{ } 
		
		/// <summary>
		/// Each argument goes through its setter, so null or out-of-range JSON values become
		/// defaults.
		/// </summary>
		[JsonConstructor, ExcludeFromCodeCoverage] 
		public InsetXFiberSettingsMemento(double? ew, double? extrusionFiberRegularPercent, double? speedCoefficient)
		{
			EW = ew;
			ExtrusionFiberRegularPercent = extrusionFiberRegularPercent;
			SpeedCoefficient = speedCoefficient;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void _RaisePropertyChanged([CallerMemberName] string name = null)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			handler?.Invoke(this, new PropertyChangedEventArgs(name));
		}


		[ExcludeFromCodeCoverage]
		public void SetDefault()
		{
			EW = SInsetF.Default.EW;
			ExtrusionFiberRegularPercent = SInsetF.Default.ExtrusionFiberRegularPercent;
			SpeedCoefficient = SInsetF.Default.PrintingSpeedCoefficient;
		}


		/// <summary>
		/// EW and the regular percent are compared exactly, while the speed coefficient allows the
		/// same 0.0001 tolerance the setters use.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected bool Equals(InsetXFiberSettingsMemento other)
		{
			return TrueEW.Equals(other.TrueEW)
				&& TrueExtrusionFiberRegularPercent.Equals(other.TrueExtrusionFiberRegularPercent)
				&& Math.Abs(TrueSpeedCoefficient - other.TrueSpeedCoefficient) < 0.0001;
		}

		[ExcludeFromCodeCoverage]
		public override bool Equals(object obj)
		{
			if(ReferenceEquals(null, obj)) return false;
			if(ReferenceEquals(this, obj)) return true;
			if(obj.GetType() != this.GetType()) return false;
			return Equals((InsetXFiberSettingsMemento) obj);
		}
	}
}

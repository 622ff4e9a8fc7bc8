/*
 * Holds one composite extruder's settings as a JSON-serialisable memento that raises change
 * notifications. Each nullable property is a front for a non-null stored value, and its setter
 * runs a matching Replace...IfNeeded helper. That helper turns null or out-of-range input into the
 * SExtruderPF.Default value and reports whether the result matches what is already stored. When it
 * matches, the setter stores nothing and raises no event. The constructors, SetDefault and
 * FillFromAnother all assign through these setters, so the same rules apply whichever way values
 * arrive.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Settings.ValidValues;

namespace Settings.Memento
{
	public class ExtruderPFMemento : IExtruderPFMemento
	{
		/// <summary>
		/// The validated index behind ExtruderIndex; it is excluded from JSON so only the nullable
		/// form is written.
		/// </summary>
		[JsonIgnore] public int TrueExtruderIndex { get; private set; }

		[JsonProperty]
		public int? ExtruderIndex {
			get => TrueExtruderIndex;
			set {
				// A true result means the resolved value already equals the stored one, so the
				// setter leaves the value alone and raises no PropertyChanged.
				if (ReplaceExtruderIndexIfNeeded(value, out int x))
					return;
				
				TrueExtruderIndex = x;
				OnPropertyChanged(nameof(IExtruderPFMemento.ExtruderIndex));
			}
		}
		
		/// <summary>
		/// Resolves input in two steps: null takes the default index, and a value outside
		/// [ExtruderIndexMin, ExtruderIndexMax] also takes the default. On ints the 1e-4 test
		/// amounts to exact equality.
		/// </summary>
		private bool ReplaceExtruderIndexIfNeeded(int? x, out int y)
		{
			y = x ?? SExtruderPF.Default.ExtruderIndex;
			if (y < SExtruderPF.Default.ExtruderIndexMin || y > SExtruderPF.Default.ExtruderIndexMax)
				y = SExtruderPF.Default.ExtruderIndex;
			
			return Math.Abs(TrueExtruderIndex - y) < 1e-4;
		}

		[JsonIgnore] public double TrueOffsetX { get; private set; }

		[JsonProperty]
		public double? OffsetX {
			get => TrueOffsetX;
			set {
				if (ReplaceOffsetXIfNeeded(value, out double x))
					return;
				
				TrueOffsetX = x;
				OnPropertyChanged(nameof(IExtruderPFMemento.OffsetX));
			}
		}

		/// <summary>
		/// Example: with TrueOffsetX at 0, assigning 0.00005 resolves to 0.00005, which lies within
		/// 1e-4 of 0. The method returns true, so the stored 0 is kept and no event fires.
		/// </summary>
		private bool ReplaceOffsetXIfNeeded(double? x, out double y)
		{
			y = x ?? SExtruderPF.Default.OffsetX;
			if (y < SExtruderPF.Default.OffsetXMin || y > SExtruderPF.Default.OffsetXMax)
				y = SExtruderPF.Default.OffsetX;

			return Math.Abs(TrueOffsetX - y) < 1e-4;
		}
		
		[JsonIgnore] public string Name { get; set; }
		[JsonIgnore] public bool? IsBelmetoApproved { get; set; }
		/// <summary>
		/// Reads a null approval flag as false.
		/// </summary>
		[JsonIgnore] public bool TrueIsBelmetoApproved => IsBelmetoApproved ?? false;

		[ExcludeFromCodeCoverage]
		public ExtruderPFMemento()
		{
		}

		/// <summary>
		/// Copies every value of another memento through the validating setters, so invalid source
		/// values become defaults. Name and approval are not copied.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public ExtruderPFMemento(IExtruderPFMemento memento)
		{
			ExtruderIndex = memento.ExtruderIndex;
			OffsetX = memento.OffsetX;
			OffsetY = memento.OffsetY;
			OffsetZ = memento.OffsetZ;
			CutDistance = memento.CutDistance;
			ExtraLengthF = memento.ExtraLengthF;
			HeatupSpeed = memento.HeatupSpeed;
			HasFan = memento.HasFan;
			FanIndex = memento.FanIndex;
			CutCode = memento.CutCode;
			NozzleContactRadius = memento.NozzleContactRadius;
			NozzleContactRadiusExtended = memento.NozzleContactRadiusExtended;
		}

		/// <summary>
		/// Newtonsoft.Json matches JSON property names to these parameters. A value that is missing
		/// from the JSON arrives as null and therefore resolves to its default.
		/// </summary>
		[JsonConstructor]
		[ExcludeFromCodeCoverage]
		public ExtruderPFMemento(
			int? extruderIndex,
			double? offsetX,
			double? offsetY,
			double? offsetZ,
			double? cutDistance,
			double? extraLengthF,
			double? heatupSpeed,
			bool? hasFan,
			int? fanIndex,
			string cutCode,
			double? nozzleContactRadius,
			double? nozzleContactRadiusExtended,
			int? pauseForHeating)
		{
			ExtruderIndex = extruderIndex;
			OffsetX = offsetX;
			OffsetY = offsetY;
			OffsetZ = offsetZ;
			CutDistance = cutDistance;
			ExtraLengthF = extraLengthF;
			HeatupSpeed = heatupSpeed;
			HasFan = hasFan;
			FanIndex = fanIndex;
			CutCode = cutCode;
			NozzleContactRadius = nozzleContactRadius;
			NozzleContactRadiusExtended = nozzleContactRadiusExtended;
		}


		/// <summary>
		/// Each assignment goes through its setter, so PropertyChanged fires only for values that
		/// actually differ from their defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public void SetDefault()
		{
			ExtruderIndex = SExtruderPF.Default.ExtruderIndex;
			OffsetX = SExtruderPF.Default.OffsetX;
			OffsetY = SExtruderPF.Default.OffsetY;
			OffsetZ = SExtruderPF.Default.OffsetZ;
			CutDistance = SExtruderPF.Default.CutDistance;
			ExtraLengthF = SExtruderPF.Default.ExtraLengthF;
			HeatupSpeed = SExtruderPF.Default.HeatupSpeed;
			HasFan = SExtruderPF.Default.HasFan;
			FanIndex = SExtruderPF.Default.FanIndex;
			CutCode = SExtruderPF.Default.CutCode;
			NozzleContactRadius = SExtruderPF.Default.NozzleContactRadius;
			NozzleContactRadiusExtended = SExtruderPF.Default.NozzleContactRadiusExtended;
		}
		
		/// <summary>
		/// OffsetX, OffsetY, OffsetZ, HeatupSpeed and both contact radii are compared on their
		/// stored values within 1e-4. ExtruderIndex, CutDistance, ExtraLengthF, HasFan and FanIndex
		/// use the nullable getters, which always hold a value, so those comparisons are exact.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public bool Equals(ExtruderPFMemento other) => 
			ExtruderIndex == other.ExtruderIndex &&
			Math.Abs(TrueOffsetX - other.TrueOffsetX) < 1e-4 &&
			Math.Abs(TrueOffsetY - other.TrueOffsetY) < 1e-4 &&
			Math.Abs(TrueOffsetZ - other.TrueOffsetZ) < 1e-4 &&
			Math.Abs(TrueHeatupSpeed - other.TrueHeatupSpeed) < 1e-4 &&
			CutDistance.Equals(other.CutDistance) &&
			ExtraLengthF.Equals(other.ExtraLengthF) &&
			HasFan == other.HasFan &&
			FanIndex == other.FanIndex &&
			CutCode == other.CutCode &&
			Math.Abs(TrueNozzleContactRadius - other.TrueNozzleContactRadius) < 1e-4 && 
			Math.Abs(TrueNozzleContactRadiusExtended - other.TrueNozzleContactRadiusExtended) < 1e-4;
		
		/// <summary>
		/// The exact runtime type must match, so an instance of a derived type never equals a plain
		/// ExtruderPFMemento.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override bool Equals(object obj) => obj switch
		{
			null => false,
			_ when ReferenceEquals(this, obj) => true,
			_ when obj.GetType() != GetType() => false,
			_ => Equals((ExtruderPFMemento) obj)
		};

		/// <summary>
		/// Values only, as Equals compares them; the memento carries no version and its name and
		/// approval are not saved.
		/// </summary>
		public bool EqualsWithoutNameVersionApproved(ISettingsMemento other) => other is ExtruderPFMemento memento && Equals(memento);

		/// <summary>
		/// Copies the values of another composite extruder memento through the validating setters;
		/// another kind of memento is ignored.
		/// </summary>
		public void FillFromAnother(ISettingsMemento other)
		{
			if (!(other is IExtruderPFMemento memento)) return;
			ExtruderIndex = memento.ExtruderIndex;
			OffsetX = memento.OffsetX;
			OffsetY = memento.OffsetY;
			OffsetZ = memento.OffsetZ;
			CutDistance = memento.CutDistance;
			ExtraLengthF = memento.ExtraLengthF;
			HeatupSpeed = memento.HeatupSpeed;
			HasFan = memento.HasFan;
			FanIndex = memento.FanIndex;
			CutCode = memento.CutCode;
			NozzleContactRadius = memento.NozzleContactRadius;
			NozzleContactRadiusExtended = memento.NozzleContactRadiusExtended;
		}

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Every setter passes the IExtruderPFMemento member name explicitly, so listeners receive
		/// interface property names rather than caller names.
		/// </summary>
		private void OnPropertyChanged([CallerMemberName] string propertyName = null) => PropertyChanged?.Invoke(this,
			new PropertyChangedEventArgs(propertyName));

		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Works the same way as OffsetX, validating against OffsetYMin and OffsetYMax.
		/// </summary>
		[JsonProperty] public double? OffsetY { get => TrueOffsetY; set {
				if(ReplaceOffsetYIfNeeded(value, out double x))
					return;

				TrueOffsetY = x;
				OnPropertyChanged(nameof(IExtruderPFMemento.OffsetY));
			} }

		private bool ReplaceOffsetYIfNeeded(double? x, out double y)
		{
			y = x ?? SExtruderPF.Default.OffsetY;
			if (y < SExtruderPF.Default.OffsetYMin || y > SExtruderPF.Default.OffsetYMax)
				y = SExtruderPF.Default.OffsetY;

			return Math.Abs(TrueOffsetY - y) < 1e-4;
		}
		
		[JsonIgnore]
		public double TrueOffsetY { get; private set; }

		/// <summary>
		/// Works the same way as OffsetX, validating against OffsetZMin and OffsetZMax.
		/// </summary>
		[JsonProperty] public double? OffsetZ { get => TrueOffsetZ; set {
				if(ReplaceOffsetZIfNeeded(value, out double x))
					return;

				TrueOffsetZ = x;
				OnPropertyChanged(nameof(IExtruderPFMemento.OffsetZ));
			} }

		private bool ReplaceOffsetZIfNeeded(double? x, out double y)
		{
			y = x ?? SExtruderPF.Default.OffsetZ;
			if (y < SExtruderPF.Default.OffsetZMin || y > SExtruderPF.Default.OffsetZMax)
				y = SExtruderPF.Default.OffsetZ;

			return Math.Abs(TrueOffsetZ - y) < 1e-4;
		}

		/// <summary>
		/// A plain serialised value with no range check. The constructors, SetDefault,
		/// FillFromAnother and Equals do not use it.
		/// </summary>
		[JsonProperty]
		public double NozzleCDiameter { get; set; }
		[JsonIgnore]
		public double TrueOffsetZ { get; private set; }

		/// <summary>
		/// The validated value is also exposed as FiberDelay.
		/// </summary>
		[JsonProperty] public double? CutDistance { get => TrueCutDistance; set {
				if(ReplaceCutDistanceIfNeeded(value, out double x))
					return;

				TrueCutDistance = x;
				OnPropertyChanged(nameof(IExtruderPFMemento.CutDistance));
			} }

		private bool ReplaceCutDistanceIfNeeded(double? x, out double y)
		{
			y = x ?? SExtruderPF.Default.CutDistance;
			if (y < SExtruderPF.Default.CutDistanceMin || y > SExtruderPF.Default.CutDistanceMax)
				y = SExtruderPF.Default.CutDistance;

			return Math.Abs(TrueCutDistance - y) < 1e-4;
		}

		[JsonIgnore]
		public double TrueCutDistance { get; private set; }

		/// <summary>
		/// Validated against ExtraLengthFMin and ExtraLengthFMax in the same way as the offsets.
		/// </summary>
		[JsonProperty] public double? ExtraLengthF { get => TrueExtraLengthF; set {
				if(ReplaceExtraLengthFIfNeeded(value, out double x))
					return;

				TrueExtraLengthF = x;
				OnPropertyChanged(nameof(IExtruderPFMemento.ExtraLengthF));
			} }

		private bool ReplaceExtraLengthFIfNeeded(double? x, out double y)
		{
			y = x ?? SExtruderPF.Default.ExtraLengthF;
			if (y < SExtruderPF.Default.ExtraLengthFMin || y > SExtruderPF.Default.ExtraLengthFMax)
				y = SExtruderPF.Default.ExtraLengthF;

			return Math.Abs(TrueExtraLengthF - y) < 1e-4;
		}

		[JsonIgnore]
		public double TrueExtraLengthF { get; private set; }

		/// <summary>
		/// Backing store for HeatupSpeed, exposed read-only through TrueHeatupSpeed.
		/// </summary>
		private double heatupSpeed;

		[JsonIgnore] public double TrueHeatupSpeed => heatupSpeed;
		[JsonProperty] public double? HeatupSpeed {
			get => heatupSpeed;
			set {
				if (ReplaceHeatupSpeedIfNeeded(value, out double x))
					return;

				heatupSpeed = x;
				OnPropertyChanged(nameof(IExtruderPFMemento.HeatupSpeed));
			}
		}

		private bool ReplaceHeatupSpeedIfNeeded(double? x, out double y)
		{
			// A null or out-of-range speed resolves to SExtruderPF.Default.HeatupSpeed.
			y = x ?? SExtruderPF.Default.HeatupSpeed;
			if (y < SExtruderPF.Default.HeatupSpeedMin || y > SExtruderPF.Default.HeatupSpeedMax)
				y = SExtruderPF.Default.HeatupSpeed;

			return Math.Abs(heatupSpeed - y) < 1e-4;
		}

		/// <summary>
		/// Returns the validated cut distance under a second name, so any change to CutDistance
		/// also changes this value.
		/// </summary>
		[JsonIgnore]
		public double FiberDelay => TrueCutDistance;

		[JsonIgnore] public bool TrueHasFan { get; private set; }

		[JsonProperty]
		public bool? HasFan {
			get => TrueHasFan;
			set {
				// A non-null value equal to the stored flag is ignored. Any other input is stored,
				// with null replaced by the default flag, and the event is raised.
				if (TrueHasFan == value)
					return;

				TrueHasFan = value ?? SExtruderPF.Default.HasFan;
				OnPropertyChanged(nameof(IExtruderPFMemento.HasFan));
			}
		}
		
		[JsonIgnore]
		public int TrueFanIndex { get; private set; }

		[JsonProperty]
		public int? FanIndex {
			get => TrueFanIndex;
			set {
				if (ReplaceFanIndexIfNeeded(value, out int x))
					return;
				
				TrueFanIndex = x;
				OnPropertyChanged(nameof(IExtruderPFMemento.FanIndex));
			}
		}

		/// <summary>
		/// A null index, or one outside [FanIndexMin, FanIndexMax], resolves to the default fan
		/// index. The tolerance test amounts to exact equality on ints.
		/// </summary>
		private bool ReplaceFanIndexIfNeeded(int? x, out int y)
		{
			y = x ?? SExtruderPF.Default.FanIndex;
			if (y < SExtruderPF.Default.FanIndexMin || y > SExtruderPF.Default.FanIndexMax)
				y = SExtruderPF.Default.FanIndex;

			return Math.Abs(TrueFanIndex - y) < 1e-4;
		}

		private string cutCode;

		[JsonProperty]
		public string CutCode {
			get => cutCode;
			set {
				// Unlike the numeric properties, the resolved text is compared with the stored
				// text using ordinal string equality.
				if (ReplaceIfNeeded(value, out string x))
					return;
				
				cutCode = x;
				OnPropertyChanged(nameof(IExtruderPFMemento.CutCode));
			}
		}
		
		/// <summary>
		/// A null or empty code becomes the default code. Every two-character backslash-n sequence
		/// is then turned into Environment.NewLine, so a code stored on one line with "\n" escapes
		/// becomes multi-line text. The comparison runs after this conversion, so a code already
		/// holding real line breaks matches its escaped form.
		/// </summary>
		private bool ReplaceIfNeeded(string x, out string y)
		{
			y = x;
			if (y is null || y.Equals(string.Empty))
				y = SExtruderPF.Default.CutCode;
			y = y.Replace(@"\n", Environment.NewLine);
			
			return y.Equals(cutCode);
		}

		[JsonIgnore]
		public double TrueNozzleContactRadius { get; private set; }

		[JsonProperty]
		public double? NozzleContactRadius {
			get => TrueNozzleContactRadius;
			set {
				if (ReplaceNozzleContactRadiusIfNeeded(value, out double x))
					return;

				TrueNozzleContactRadius = x;
				OnPropertyChanged(nameof(IExtruderPFMemento.NozzleContactRadius));
			}
		}

		/// <summary>
		/// A null radius, or one outside [NozzleContactRadiusMin, NozzleContactRadiusMax], resolves
		/// to the default. Values within 1e-4 of the stored radius count as unchanged.
		/// </summary>
		private bool ReplaceNozzleContactRadiusIfNeeded(double? x, out double y)
		{
			y = x ?? SExtruderPF.Default.NozzleContactRadius;
			if (y < SExtruderPF.Default.NozzleContactRadiusMin || y > SExtruderPF.Default.NozzleContactRadiusMax)
				y = SExtruderPF.Default.NozzleContactRadius;

			return Math.Abs(TrueNozzleContactRadius - y) < 1e-4;
		}

		[JsonIgnore]
		public double TrueNozzleContactRadiusExtended { get; private set; }

		[JsonProperty]
		public double? NozzleContactRadiusExtended {
			get => TrueNozzleContactRadiusExtended;
			set {
				if (ReplaceNozzleContactRadiusExtendedIfNeeded(value, out double x))
					return;

				TrueNozzleContactRadiusExtended = x;
				OnPropertyChanged(nameof(IExtruderPFMemento.NozzleContactRadiusExtended));
			}
		}
		
		/// <summary>
		/// Has its own bounds, NozzleContactRadiusExtendedMin and NozzleContactRadiusExtendedMax,
		/// and its own default, independent of NozzleContactRadius.
		/// </summary>
		private bool ReplaceNozzleContactRadiusExtendedIfNeeded(double? x, out double y)
		{
			y = x ?? SExtruderPF.Default.NozzleContactRadiusExtended;
			if (y < SExtruderPF.Default.NozzleContactRadiusExtendedMin || y > SExtruderPF.Default.NozzleContactRadiusExtendedMax)
				y = SExtruderPF.Default.NozzleContactRadiusExtended;
			
			return Math.Abs(TrueNozzleContactRadiusExtended - y) < 1e-4;
		}
	}
}

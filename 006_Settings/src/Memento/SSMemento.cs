/*
 * Holds one set of support-generation settings as a snapshot that can be serialized with
 * Newtonsoft.Json and that raises change notifications. Each setting is a pair: a non-nullable
 * True value with a private setter, initialized from Default, and a nullable public twin whose
 * getter returns it and whose setter is the only way to change it. That setter maps null to the
 * Default value, and for numbers it also maps any value outside the Default min and max to the
 * Default value. It stores the result and raises PropertyChanged, except that numeric setters skip
 * a result equal to the held value and bool and enum setters skip an incoming value equal to it.
 * The constructors and SetDefault all write through these setters, so every path in gets the same
 * normalization. No setting's check reads another setting, so assignment order does not matter.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using Newtonsoft.Json;
using ValidSSupport = Settings.ValidValues.SSupport;
using Settings.ValidValues;
using Aura.Models.Enums;
using System.Diagnostics.CodeAnalysis;
using static Settings.Entities.Inset.InsetFiberSettings;
using static Settings.Entities.Infill.InfillSettings;
using static Settings.ValidValues.SSupport;

namespace Settings.Memento
{
	/// <summary>
	/// Implements ISSMemento, whose properties the copy constructor reads, and
	/// INotifyPropertyChanged. The event carries the nullable property names, not the True names,
	/// because NotifyChanges is called only from the nullable setters.
	/// </summary>
	public sealed class SSMemento : ISSMemento, INotifyPropertyChanged
	{
		/// <summary>
		/// Store for the setting. JsonIgnore keeps it out of the JSON, so only the nullable
		/// GenerateTopInterface is written and read.
		/// </summary>
		[JsonIgnore]
		public bool TrueGenerateTopInterface { get; private set; } = Default.GenerateTopInterface;
		[JsonProperty]
		public bool? GenerateTopInterface
		{
			get => TrueGenerateTopInterface;
			set
			{
				// This is a lifted bool? comparison. A null value equals neither true nor false,
				// so assigning null falls through, stores the default and raises PropertyChanged
				// even if the default was already held.
				if (TrueGenerateTopInterface == value)
					return;

				TrueGenerateTopInterface = value ?? Default.GenerateTopInterface;
				// CallerMemberName fills in "GenerateTopInterface" here, so listeners see the
				// nullable property's name.
				NotifyChanges();
			}
		}

		[JsonIgnore]
		public bool TrueGenerateBottomInterface { get; private set; } = Default.GenerateBottomInterface;
		[JsonProperty]
		public bool? GenerateBottomInterface
		{
			get => TrueGenerateBottomInterface;
			set
			{
				if (TrueGenerateBottomInterface == value)
					return;

				TrueGenerateBottomInterface = value ?? Default.GenerateBottomInterface;
				NotifyChanges();
			}
		}

		[JsonIgnore]
		public int TrueTopInterfaceLayerCount { get; private set; } = Default.TopInterfaceLayerCount;
		[JsonProperty]
		public int? TopInterfaceLayerCount
		{
			get => TrueTopInterfaceLayerCount;
			set
			{
				// The validator returns true when the normalized value equals the current one,
				// meaning there is nothing to store or announce. False means store and notify.
				if (ValidateTopInterfaceLayerCount(value, out int validTopInterfaceLayerCount))
					return;

				TrueTopInterfaceLayerCount = validTopInterfaceLayerCount;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Out-of-range input is replaced by the default, not clamped to the nearest bound. With a
		/// range of 1 to 10 and a default of 3, 12 becomes 3 rather than 10, and null also becomes
		/// 3. Both bounds are inclusive, so 1 and 10 are kept.
		/// </summary>
		private bool ValidateTopInterfaceLayerCount(int? x, out int y)
		{
			y = x ?? Default.TopInterfaceLayerCount;

			if (y < Default.TopInterfaceLayerCountMin || y > Default.TopInterfaceLayerCountMax)
				y = Default.TopInterfaceLayerCount;

			// The comparison runs after normalization. Writing an out-of-range value while the
			// default is already held is therefore a no-op with no event.
			return TrueTopInterfaceLayerCount == y;
		}

		[JsonIgnore]
		public int TrueBottomInterfaceLayerCount { get; private set; } = Default.BottomInterfaceLayerCount;
		[JsonProperty]
		public int? BottomInterfaceLayerCount
		{
			get => TrueBottomInterfaceLayerCount;
			set
			{
				if (ValidateBottomInterfaceLayerCount(value, out int validBottomInterfaceLayerCount))
					return;

				TrueBottomInterfaceLayerCount = validBottomInterfaceLayerCount;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Same default-replacement rule as the top count, but with its own bounds and default.
		/// </summary>
		private bool ValidateBottomInterfaceLayerCount(int? x, out int y)
		{
			y = x ?? Default.BottomInterfaceLayerCount;

			if (y < Default.BottomInterfaceLayerCountMin || y > Default.BottomInterfaceLayerCountMax)
				y = Default.BottomInterfaceLayerCount;

			return TrueBottomInterfaceLayerCount == y;
		}

		public double TrueInterfaceExtrusionMultiplierP { get; private set; } = Default.InterfaceExtrusionMultiplierP;
		[JsonProperty]
		public double? InterfaceExtrusionMultiplierP
		{
			get => TrueInterfaceExtrusionMultiplierP;
			set
			{
				// Double setters treat any result within 0.0001 of the stored value as no change.
				if (ValidateInterfaceExtrusionMultiplier(value, out double validInterfaceExtrusionMultiplier))
					return;

				TrueInterfaceExtrusionMultiplierP = validInterfaceExtrusionMultiplier;
				NotifyChanges();
			}
		}

		private bool ValidateInterfaceExtrusionMultiplier(double? x, out double y)
		{
			y = x ?? Default.InterfaceExtrusionMultiplierP;

			// A value past either inclusive bound is swapped for the default, not for that bound.
			if (y > Default.InterfaceExtrusionMultiplierPMax || y < Default.InterfaceExtrusionMultiplierPMin)
				y = Default.InterfaceExtrusionMultiplierP;

			// Example: with 1.0 stored and 1.00005 incoming, the difference is 0.00005, below
			// 0.0001, so the setter returns and 1.0 stays. This tolerance is ten times looser than
			// the 0.00001 used by Equals.
			return Math.Abs(TrueInterfaceExtrusionMultiplierP - y) < 0.0001;
		}

		public double TrueExtrusionMultiplierP { get; private set; } = Default.ExtrusionMultiplierP;
		[JsonProperty]
		public double? ExtrusionMultiplierP
		{
			get => TrueExtrusionMultiplierP;
			set
			{
				if (ValidateExtrusionMultiplier(value, out double validExtrusionMultiplier))
					return;

				TrueExtrusionMultiplierP = validExtrusionMultiplier;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Validated separately from the interface multiplier; each multiplier has its own bounds
		/// and default.
		/// </summary>
		private bool ValidateExtrusionMultiplier(double? x, out double y)
		{
			y = x ?? Default.ExtrusionMultiplierP;

			if (y < Default.ExtrusionMultiplierPMin || y > Default.ExtrusionMultiplierPMax)
				y = Default.ExtrusionMultiplierP;

			return Math.Abs(TrueExtrusionMultiplierP - y) < 0.0001;
		}

		[JsonIgnore]
		public bool TrueGenerateInternalSupport { get; private set; } = Default.GenerateInternalSupport;
		[JsonProperty]
		public bool? GenerateInternalSupport
		{
			get => TrueGenerateInternalSupport;
			set
			{
				// Same null handling as GenerateTopInterface: null never equals the held bool, so
				// it always stores the default and notifies.
				if (TrueGenerateInternalSupport == value)
					return;

				TrueGenerateInternalSupport = value ?? Default.GenerateInternalSupport;
				NotifyChanges();
			}
		}

		[JsonIgnore]
		public int TrueShellLoopsCount { get; private set; } = Default.ShellLoopsCount;
		[JsonProperty]
		public int? ShellLoopsCount
		{
			get => TrueShellLoopsCount;
			set
			{
				if (ValidateShellLoopsCount(value, out int validShellLoopsCount))
					return;

				TrueShellLoopsCount = validShellLoopsCount;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Loop counts outside the Default bounds fall back to the default count, with no clamping.
		/// </summary>
		private bool ValidateShellLoopsCount(int? x, out int y)
		{
			y = x ?? Default.ShellLoopsCount;

			if (y > Default.ShellLoopsCountMax || y < Default.ShellLoopsCountMin)
				y = Default.ShellLoopsCount;

			return TrueShellLoopsCount == y;
		}

		[JsonIgnore]
		public int TrueInterfaceShellLoopsCount { get; private set; } = Default.InterfaceShellLoopsCount;
		[JsonProperty]
		public int? InterfaceShellLoopsCount
		{
			get => TrueInterfaceShellLoopsCount;
			set
			{
				if (ValidateInterfaceShellLoopsCount(value, out int validInterfaceShellLoopsCount))
					return;

				TrueInterfaceShellLoopsCount = validInterfaceShellLoopsCount;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Interface shell loops use their own bounds, and nothing ties this count to
		/// ShellLoopsCount.
		/// </summary>
		private bool ValidateInterfaceShellLoopsCount(int? x, out int y)
		{
			y = x ?? Default.InterfaceShellLoopsCount;

			if (y > Default.InterfaceShellLoopsCountMax || y < Default.InterfaceShellLoopsCountMin)
				y = Default.InterfaceShellLoopsCount;

			return TrueInterfaceShellLoopsCount == y;
		}

		[JsonIgnore]
		public bool TrueDoAirGap { get; private set; } = Default.DoAirGap;
		[JsonProperty]
		public bool? DoAirGap
		{
			get => TrueDoAirGap;
			set
			{
				// Toggling the air gap leaves AirGapToUp and AirGapToBottom untouched; the gap
				// values keep whatever they hold whether this is true or false.
				if (TrueDoAirGap == value)
					return;

				TrueDoAirGap = value ?? Default.DoAirGap;
				NotifyChanges();
			}
		}

		[JsonIgnore]
		public int TrueAirGapToUp { get; private set; } = Default.AirGapToUp;
		[JsonProperty]
		public int? AirGapToUp
		{
			get => TrueAirGapToUp;
			set
			{
				if (ValidateAirGapToUp(value, out int validAirGapToUp))
					return;
				TrueAirGapToUp = validAirGapToUp;
				NotifyChanges();
			}
		}

		/// <summary>
		/// The upper and lower gaps are validated separately, each against its own inclusive bounds
		/// and default.
		/// </summary>
		private bool ValidateAirGapToUp(int? x, out int y)
		{
			y = x ?? Default.AirGapToUp;

			if (y < Default.AirGapToUpMin || y > Default.AirGapToUpMax)
				y = Default.AirGapToUp;

			return TrueAirGapToUp == y;
		}

		[JsonIgnore]
		public int TrueAirGapToBottom { get; private set; } = Default.AirGapToBottom;
		[JsonProperty]
		public int? AirGapToBottom
		{
			get => TrueAirGapToBottom;
			set
			{
				if (ValidateAirGapToBottom(value, out int validAirGapToBottom))
					return;

				TrueAirGapToBottom = validAirGapToBottom;
				NotifyChanges();
			}
		}

		private bool ValidateAirGapToBottom(int? x, out int y)
		{
			y = x ?? Default.AirGapToBottom;

			if (y < Default.AirGapToBottomMin || y > Default.AirGapToBottomMax)
				y = Default.AirGapToBottom;

			return TrueAirGapToBottom == y;
		}

		[JsonIgnore]
		public double TrueSelfSupportDistanceCoeff { get; private set; } = Default.SelfSupportDistanceCoeff;
		[JsonProperty]
		public double? SelfSupportDistanceCoeff
		{
			get => TrueSelfSupportDistanceCoeff;
			set
			{
				if (ValidateSelfSupportDistanceCoeff(value, out double validSelfSupportDistanceCoeff))
					return;

				TrueSelfSupportDistanceCoeff = validSelfSupportDistanceCoeff;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Uses the same 0.0001 tolerance, so coefficient edits smaller than that are dropped
		/// without an event.
		/// </summary>
		private bool ValidateSelfSupportDistanceCoeff(double? x, out double y)
		{
			y = x ?? Default.SelfSupportDistanceCoeff;

			if (y < Default.SelfSupportDistanceCoeffMin || y > Default.SelfSupportDistanceCoeffMax)
				y = Default.SelfSupportDistanceCoeff;

			return Math.Abs(TrueSelfSupportDistanceCoeff - y) < 0.0001;
		}

		[JsonIgnore]
		public double TrueEWCoeff { get; private set; } = Default.EWCoeff;
		[JsonProperty]
		public double? EWCoeff
		{
			get => TrueEWCoeff;
			set
			{
				if (ValidateEWCoeff(value, out double validEWCoeff))
					return;

				TrueEWCoeff = validEWCoeff;
				NotifyChanges();
			}
		}

		/// <summary>
		/// EWCoeff and InterfaceEWCoeff have separate bounds and defaults; changing one never
		/// touches the other.
		/// </summary>
		private bool ValidateEWCoeff(double? x, out double y)
		{
			y = x ?? Default.EWCoeff;

			if (y < Default.EWCoeffMin || y > Default.EWCoeffMax)
				y = Default.EWCoeff;

			return Math.Abs(TrueEWCoeff - y) < 0.0001;
		}

		[JsonIgnore]
		public double TrueInterfaceEWCoeff { get; private set; } = Default.InterfaceEWCoeff;
		[JsonProperty]
		public double? InterfaceEWCoeff
		{
			get => TrueInterfaceEWCoeff;
			set
			{
				if (ValidateInterfaceEWCoeff(value, out double validInterfaceEWCoeff))
					return;

				TrueInterfaceEWCoeff = validInterfaceEWCoeff;
				NotifyChanges();
			}
		}

		private bool ValidateInterfaceEWCoeff(double? x, out double y)
		{
			y = x ?? Default.InterfaceEWCoeff;

			if (y < Default.InterfaceEWCoeffMin || y > Default.InterfaceEWCoeffMax)
				y = Default.InterfaceEWCoeff;

			return Math.Abs(TrueInterfaceEWCoeff - y) < 0.0001;
		}

		[JsonIgnore]
		public int TrueInfillPercent { get; private set; } = Default.InfillPercent;
		[JsonProperty]
		public int? InfillPercent
		{
			get => TrueInfillPercent;
			set
			{
				if (ValidateInfillPercent(value, out int validInfillPercent))
					return;

				TrueInfillPercent = validInfillPercent;
				NotifyChanges();
			}
		}

		/// <summary>
		/// The accepted range comes from Default's min and max. An out-of-range percentage becomes
		/// the default percentage.
		/// </summary>
		private bool ValidateInfillPercent(int? x, out int y)
		{
			y = x ?? Default.InfillPercent;

			if (y > Default.InfillPercentMax || y < Default.InfillPercentMin)
				y = Default.InfillPercent;

			return TrueInfillPercent == y;
		}

		[JsonIgnore]
		public int TrueInterfaceInfillPercent { get; private set; } = Default.InterfaceInfillPercent;
		[JsonProperty]
		public int? InterfaceInfillPercent
		{
			get => TrueInterfaceInfillPercent;
			set
			{
				if (ValidateInterfaceInfillPercent(value, out int validInterfaceInfillPercent))
					return;

				TrueInterfaceInfillPercent = validInterfaceInfillPercent;
				NotifyChanges();
			}
		}

		private bool ValidateInterfaceInfillPercent(int? x, out int y)
		{
			y = x ?? Default.InterfaceInfillPercent;

			if (y > Default.InterfaceInfillPercentMax || y < Default.InterfaceInfillPercentMin)
				y = Default.InterfaceInfillPercent;

			return TrueInterfaceInfillPercent == y;
		}

		[JsonIgnore]
		public int TrueInfillStartingAngle { get; private set; } = Default.InfillStartingAngle;
		[JsonProperty]
		public int? InfillStartingAngle
		{
			get => TrueInfillStartingAngle;
			set
			{
				if (ValidateInfillStartingAngle(value, out int validInfillStartingAngle))
					return;

				TrueInfillStartingAngle = validInfillStartingAngle;
				NotifyChanges();
			}
		}

		/// <summary>
		/// An angle past either bound is not wrapped around a full turn. It falls back to the
		/// default angle.
		/// </summary>
		private bool ValidateInfillStartingAngle(int? x, out int y)
		{
			y = x ?? Default.InfillStartingAngle;

			if (y < Default.InfillStartingAngleMin || y > Default.InfillStartingAngleMax)
				y = Default.InfillStartingAngle;

			return TrueInfillStartingAngle == y;
		}

		[JsonIgnore]
		public double TrueXYDistanceFromObject { get; private set; } = Default.XYDistanceFromObject;
		[JsonProperty]
		public double? XYDistanceFromObject
		{
			get => TrueXYDistanceFromObject;
			set
			{
				if (ValidateXYDistanceFromObject(value, out double validXYDistanceFromObject))
					return;

				TrueXYDistanceFromObject = validXYDistanceFromObject;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Bounds are checked max first and then min, with the same inclusive result as the other
		/// validators.
		/// </summary>
		private bool ValidateXYDistanceFromObject(double? x, out double y)
		{
			y = x ?? Default.XYDistanceFromObject;

			if (y > Default.XYDistanceFromObjectMax || y < Default.XYDistanceFromObjectMin)
				y = Default.XYDistanceFromObject;

			return Math.Abs(TrueXYDistanceFromObject - y) < 0.0001;
		}

		[JsonIgnore]
		public int TrueSpeed { get; private set; } = Default.Speed;
		[JsonProperty]
		public int? Speed
		{
			get => TrueSpeed;
			set
			{
				if (ValidateSpeed(value, out int validSpeed))
					return;

				TrueSpeed = validSpeed;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Speeds outside the Default range revert to the default speed rather than the nearest
		/// limit.
		/// </summary>
		private bool ValidateSpeed(int? x, out int y)
		{
			y = x ?? Default.Speed;

			if (y > Default.SpeedMax || y < Default.SpeedMin)
				y = Default.Speed;

			return TrueSpeed == y;
		}

		[JsonIgnore]
		public int TrueInterfaceSpeed { get; private set; } = Default.InterfaceSpeed;
		[JsonProperty]
		public int? InterfaceSpeed
		{
			get => TrueInterfaceSpeed;
			set
			{
				if (ValidateInterfaceSpeed(value, out int validInterfaceSpeed))
					return;

				TrueInterfaceSpeed = validInterfaceSpeed;
				NotifyChanges();
			}
		}

		/// <summary>
		/// The interface speed has its own range and default, independent of Speed.
		/// </summary>
		private bool ValidateInterfaceSpeed(int? x, out int y)
		{
			y = x ?? Default.InterfaceSpeed;

			if (y < Default.InterfaceSpeedMin || y > Default.InterfaceSpeedMax)
				y = Default.InterfaceSpeed;

			return TrueInterfaceSpeed == y;
		}

		[JsonIgnore]
		public SupportInfillType TrueCellularType { get; private set; } = Default.CellularType;
		[JsonProperty]
		public SupportInfillType? CellularType
		{
			get => TrueCellularType;
			set
			{
				// Enum settings have no range check; only null is mapped to the default. As with
				// the bools, null never equals the held value, so it always stores the default and
				// notifies.
				if (TrueCellularType == value)
					return;

				TrueCellularType = value ?? Default.CellularType;
				NotifyChanges();
			}
		}

		[JsonIgnore]
		public InterfaceSupportInfillType TrueInterfaceCellularType { get; private set; } = Default.InterfaceCellularType;
		[JsonProperty]
		public InterfaceSupportInfillType? InterfaceCellularType
		{
			get => TrueInterfaceCellularType;
			set
			{
				if (TrueInterfaceCellularType == value)
					return;

				// Uses InterfaceSupportInfillType, a separate enum from CellularType, with its own
				// default.
				TrueInterfaceCellularType = value ?? Default.InterfaceCellularType;
				NotifyChanges();
			}
		}

		[SuppressMessage("ReSharper", "ExceptionNotDocumentedOptional")]
		[ExcludeFromCodeCoverage]
		public SSMemento(ISSMemento iss)
		{
			GenerateTopInterface = iss.GenerateTopInterface;
			GenerateBottomInterface = iss.GenerateBottomInterface;
			TopInterfaceLayerCount = iss.TopInterfaceLayerCount;
			BottomInterfaceLayerCount = iss.BottomInterfaceLayerCount;
			InterfaceExtrusionMultiplierP = iss.InterfaceExtrusionMultiplierP;
			ExtrusionMultiplierP = iss.ExtrusionMultiplierP;
			GenerateInternalSupport = iss.GenerateInternalSupport;
			ShellLoopsCount = iss.ShellLoopsCount;
			InterfaceShellLoopsCount = iss.InterfaceShellLoopsCount;
			DoAirGap = iss.DoAirGap;
			AirGapToUp= iss.AirGapToUp;
			AirGapToBottom = iss.AirGapToBottom;
			SelfSupportDistanceCoeff = iss.SelfSupportDistanceCoeff;
			EWCoeff = iss.EWCoeff;
			InterfaceEWCoeff = iss.InterfaceEWCoeff;
			InfillPercent = iss.InfillPercent;
			InterfaceInfillPercent = iss.InterfaceInfillPercent;
			InfillStartingAngle = iss.InfillStartingAngle;
			XYDistanceFromObject = iss.XYDistanceFromObject;
			Speed = iss.Speed;
			InterfaceSpeed = iss.InterfaceSpeed;
			CellularType = iss.CellularType;
			InterfaceCellularType = iss.InterfaceCellularType;
		}

		/// <summary>
		/// Every setting starts at its Default value through the property initializers.
		/// </summary>
		public SSMemento() { }

		[JsonConstructor]
		[ExcludeFromCodeCoverage]
		public SSMemento(bool? generateTopInterface, bool? generateBottomInterface, int? topInterfaceLayerCount, int? bottomInterfaceLayerCount, double? interfaceExtrusionMultiplierP, double? extrusionMultiplierP,
			bool? generateInternalSupport, int? shellLoopsCount, int? interfaceShellLoopsCount, bool? doAirGap, int? airGapToUp, int? airGapToBottom,
			double? selfSupportDistanceCoeff, double? ewCoeff, double? interfaceEWCoeff, int? infillPercent, int? interfaceInfillPercent, int? infillStartingAngle,
			double? xyDistanceFromObject, int? speed, int? interfaceSpeed, SupportInfillType? cellularType, InterfaceSupportInfillType? interfaceCellularType)
		{
			GenerateTopInterface = generateTopInterface;
			GenerateBottomInterface = generateBottomInterface;
			TopInterfaceLayerCount = topInterfaceLayerCount;
			BottomInterfaceLayerCount = bottomInterfaceLayerCount;
			InterfaceExtrusionMultiplierP = interfaceExtrusionMultiplierP;
			ExtrusionMultiplierP = extrusionMultiplierP;
			GenerateInternalSupport = generateInternalSupport;
			ShellLoopsCount = shellLoopsCount;
			InterfaceShellLoopsCount = interfaceShellLoopsCount;
			DoAirGap = doAirGap;
			AirGapToUp = airGapToUp;
			AirGapToBottom = airGapToBottom;
			SelfSupportDistanceCoeff = selfSupportDistanceCoeff;
			EWCoeff = ewCoeff;
			InterfaceEWCoeff = interfaceEWCoeff;
			InfillPercent = infillPercent;
			InterfaceInfillPercent = interfaceInfillPercent;
			InfillStartingAngle = infillStartingAngle;
			XYDistanceFromObject = xyDistanceFromObject;
			Speed = speed;
			InterfaceSpeed = interfaceSpeed;
			CellularType = cellularType;
			InterfaceCellularType = interfaceCellularType;
		}

		#region INotifyPropertyChanged implementation
		/// <summary>
		/// Raised after a setter stores a new value. It carries the nullable property's name,
		/// filled in by CallerMemberName.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The null-conditional call skips raising the event when no handler is subscribed.
		/// </summary>
		private void NotifyChanges([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion

		[SuppressMessage("ReSharper", "ExceptionNotDocumentedOptional")]
		[ExcludeFromCodeCoverage]
		public void SetDefault()
		{
			GenerateTopInterface = Default.GenerateTopInterface;
			GenerateBottomInterface = Default.GenerateBottomInterface;
			TopInterfaceLayerCount = Default.TopInterfaceLayerCount;
			BottomInterfaceLayerCount = Default.BottomInterfaceLayerCount;
			InterfaceExtrusionMultiplierP = Default.InterfaceExtrusionMultiplierP;
			ExtrusionMultiplierP = Default.ExtrusionMultiplierP;
			GenerateInternalSupport = Default.GenerateInternalSupport;
			ShellLoopsCount = Default.ShellLoopsCount;
			InterfaceShellLoopsCount = Default.InterfaceShellLoopsCount;
			DoAirGap = Default.DoAirGap;
			AirGapToUp = Default.AirGapToUp;
			AirGapToBottom = Default.AirGapToBottom;
			SelfSupportDistanceCoeff = Default.SelfSupportDistanceCoeff;
			EWCoeff = Default.EWCoeff;
			InterfaceEWCoeff = Default.InterfaceEWCoeff;
			InfillPercent = Default.InfillPercent;
			InterfaceInfillPercent = Default.InterfaceInfillPercent;
			InfillStartingAngle = Default.InfillStartingAngle;
			XYDistanceFromObject = Default.XYDistanceFromObject;
			Speed = Default.Speed;
			InterfaceSpeed = Default.InterfaceSpeed;
			CellularType = Default.CellularType;
			InterfaceCellularType = Default.InterfaceCellularType;
		}

		/// <summary>
		/// Compares every stored value: ints, bools and enums exactly, and the doubles within
		/// 0.00001. It is called only from Equals(object) after the type check, so ssMemento is
		/// non-null here.
		/// </summary>
		private bool Equals(SSMemento ssMemento)
		{
			if (TrueGenerateTopInterface != ssMemento.TrueGenerateTopInterface ||
				TrueGenerateBottomInterface != ssMemento.TrueGenerateBottomInterface ||
				TrueTopInterfaceLayerCount != ssMemento.TrueTopInterfaceLayerCount ||
				TrueBottomInterfaceLayerCount != ssMemento.TrueBottomInterfaceLayerCount ||
				!(Math.Abs(TrueInterfaceExtrusionMultiplierP - ssMemento.TrueInterfaceExtrusionMultiplierP) < 0.00001) ||
				!(Math.Abs(TrueExtrusionMultiplierP - ssMemento.TrueExtrusionMultiplierP) < 0.00001) ||
				TrueGenerateInternalSupport != ssMemento.TrueGenerateInternalSupport ||
				TrueShellLoopsCount != ssMemento.TrueShellLoopsCount ||
				TrueInterfaceShellLoopsCount != ssMemento.TrueInterfaceShellLoopsCount ||
				TrueDoAirGap != ssMemento.TrueDoAirGap ||
				TrueAirGapToUp != ssMemento.TrueAirGapToUp ||
				TrueAirGapToBottom != ssMemento.TrueAirGapToBottom ||
				!(Math.Abs(TrueSelfSupportDistanceCoeff - ssMemento.TrueSelfSupportDistanceCoeff) < 0.00001) ||
				!(Math.Abs(TrueEWCoeff - ssMemento.TrueEWCoeff) < 0.00001) ||
				!(Math.Abs(TrueInterfaceEWCoeff - ssMemento.TrueInterfaceEWCoeff) < 0.00001) ||
				TrueInfillPercent != ssMemento.TrueInfillPercent ||
				TrueInterfaceInfillPercent != ssMemento.TrueInterfaceInfillPercent ||
				TrueInfillStartingAngle != ssMemento.TrueInfillStartingAngle ||
				!(Math.Abs(TrueXYDistanceFromObject - ssMemento.TrueXYDistanceFromObject) < 0.00001) ||
				TrueSpeed != ssMemento.TrueSpeed ||
				TrueInterfaceSpeed != ssMemento.TrueInterfaceSpeed ||
				TrueCellularType != ssMemento.TrueCellularType ||
				TrueInterfaceCellularType != ssMemento.TrueInterfaceCellularType)
				return false;

			return true;
		}

		[ExcludeFromCodeCoverage]
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != GetType()) return false;
			return Equals((SSMemento)obj);
		}
	}
}

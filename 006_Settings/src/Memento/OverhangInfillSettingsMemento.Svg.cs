/*
 * Holds overhang-infill settings as a change-notifying memento that Newtonsoft.Json serializes by
 * opt-in. Each setting lives in a non-nullable backing field, exposed as a read-only True* value
 * and as a nullable property used for JSON and binding. Every nullable setter replaces null, and
 * for numbers any out-of-range value, with the matching SOverhangInfill.Default value before
 * storing it. The numeric setters skip storing and notifying when the result matches the stored
 * value. The constructors and SetDefault all assign through these setters, so they share the same
 * normalization and notifications.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Settings.Entities.Infill;
using Settings.ValidValues;

namespace Settings.Memento
{
    [JsonObject(MemberSerialization.OptIn)]
    public partial class OverhangInfillSettingsMemento : IOverhangInfillSettingsMemento, INotifyPropertyChanged
    {
        /// <summary>
        /// Fields start at false or zero, not at the SOverhangInfill defaults, until a constructor
        /// or SetDefault assigns them.
        /// </summary>
        private bool _trueGenerateOverhangInfill;
        private bool _trueNeedOverrideFanSpeed;
        private double _trueInfillFlowMultiplier;
        private int _trueInfillPrintSpeed;
        private int _trueInfillFanSpeed;

        [JsonIgnore]
        public bool TrueGenerateOverhangInfill
        {
            get => _trueGenerateOverhangInfill;
            private set => _trueGenerateOverhangInfill = value;
        }

        [JsonProperty]
#nullable enable
        public bool? GenerateOverhangInfill
        {
            get => TrueGenerateOverhangInfill;
            set
            {
                // Comparing bool with bool? means null never matches, so null always falls through
                // to the default and raises both events.
                if (TrueGenerateOverhangInfill == value) return;
                TrueGenerateOverhangInfill = value ?? SOverhangInfill.Default.GenerateOverhangInfill;
                OnPropertyChanged();
                // Also notified because NeedOverrideFanSpeed's getter depends on this flag.
                OnPropertyChanged(nameof(NeedOverrideFanSpeed));
            }
        }

        [JsonIgnore]
        public bool TrueNeedOverrideFanSpeed
        {
            get => _trueNeedOverrideFanSpeed;
            private set => _trueNeedOverrideFanSpeed = value;
        }


        [JsonProperty]
        public bool? NeedOverrideFanSpeed
        {
            // Masked by the generation flag: reads false while generation is off, even though the
            // stored flag keeps its own value.
            get => TrueNeedOverrideFanSpeed && TrueGenerateOverhangInfill;
            set
            {
                if (TrueNeedOverrideFanSpeed == value) return;
                TrueNeedOverrideFanSpeed = value ?? SOverhangInfill.Default.NeedOverrideFanSpeed;
                OnPropertyChanged();
            }
        }

        [JsonIgnore]
        public double TrueInfillFlowMultiplier => _trueInfillFlowMultiplier;

        [JsonProperty]
        public double? InfillFlowMultiplier
        {
            get => _trueInfillFlowMultiplier;
            set
            {
                // The validator returns true when the normalized value already equals the stored
                // one, in which case nothing is written or raised.
                if (ValidateInfillFlowMultiplier(value, out var multiplier)) return;
                _trueInfillFlowMultiplier = multiplier;
                OnPropertyChanged();
            }
        }

        private bool ValidateInfillFlowMultiplier(double? value, out double result)
        {
            result = value ?? SOverhangInfill.Default.InfillFlowMultiplier;
            // Out-of-range input is reset to the default rather than clamped to the nearer bound.
            if (result < SOverhangInfill.Default.InfillFlowMultiplierMin)
                result = SOverhangInfill.Default.InfillFlowMultiplier;
            else if (result > SOverhangInfill.Default.InfillFlowMultiplierMax)
                result = SOverhangInfill.Default.InfillFlowMultiplier;

            // Values closer than 0.0001 count as unchanged.
            return System.Math.Abs(_trueInfillFlowMultiplier - result) < 0.0001;
        }

        [JsonIgnore]
        public int TrueInfillPrintSpeed => _trueInfillPrintSpeed;


        [JsonProperty]
        public int? InfillPrintSpeed
        {
            get => _trueInfillPrintSpeed;
            set
            {
                // With the stored value already at the default, a speed above the maximum
                // normalizes to the default and is ignored.
                if (ValidateInfillPrintSpeed(value, out var speed)) return;
                _trueInfillPrintSpeed = speed;
                OnPropertyChanged();
            }
        }

        private bool ValidateInfillPrintSpeed(int? value, out int result)
        {
            result = value ?? SOverhangInfill.Default.InfillPrintSpeed;
            if (result > SOverhangInfill.Default.InfillPrintSpeedMax)
                result = SOverhangInfill.Default.InfillPrintSpeed;
            else if (result < SOverhangInfill.Default.InfillPrintSpeedMin)
                result = SOverhangInfill.Default.InfillPrintSpeed;

            return _trueInfillPrintSpeed == result;
        }

        [JsonIgnore]
        public int TrueInfillFanSpeed => _trueInfillFanSpeed;


        [JsonProperty]
        public int? InfillFanSpeed
        {
            get => _trueInfillFanSpeed;
            set
            {
                if (ValidateInfillFanSpeed(value, out var speed)) return;
                _trueInfillFanSpeed = speed;
                OnPropertyChanged();
            }
        }

        private bool ValidateInfillFanSpeed(int? value, out int result)
        {
            result = value ?? SOverhangInfill.Default.InfillFanSpeed;
            if (result < SOverhangInfill.Default.InfillFanSpeedMin)
                result = SOverhangInfill.Default.InfillFanSpeed;
            else if (result > SOverhangInfill.Default.InfillFanSpeedMax)
                result = SOverhangInfill.Default.InfillFanSpeed;

            // Both operands are integers, so this test is exact equality.
            return System.Math.Abs(_trueInfillFanSpeed - result) < 0.0001;
        }

        /// <summary>
        /// Leaves every setting at false or zero; call SetDefault to load the defaults.
        /// </summary>
        public OverhangInfillSettingsMemento()
        {
        }

        [ExcludeFromCodeCoverage]
        public OverhangInfillSettingsMemento(IOverhangInfillSettingsMemento memento)
        {
            GenerateOverhangInfill = memento.GenerateOverhangInfill;
            InfillFlowMultiplier = memento.InfillFlowMultiplier;
            InfillFanSpeed = memento.InfillFanSpeed;
            // Reads the source's masked getter, so a source with generation off yields a stored
            // override flag of false.
            NeedOverrideFanSpeed = memento.NeedOverrideFanSpeed;
            InfillPrintSpeed = memento.InfillPrintSpeed;
        }

        [ExcludeFromCodeCoverage]
        [JsonConstructor]
        public OverhangInfillSettingsMemento(bool? generateOverhangInfill, double? infillFlowMultiplier,
            int? infillPrintSpeed, int? infillFanSpeed, bool? assignFanSpeed)
        {
            GenerateOverhangInfill = generateOverhangInfill;
            InfillFlowMultiplier = infillFlowMultiplier;
            InfillPrintSpeed = infillPrintSpeed;
            InfillFanSpeed = infillFanSpeed;
            // Each parameter passes through its validating setter, so null arguments become
            // defaults.
            NeedOverrideFanSpeed = assignFanSpeed;
        }

        [ExcludeFromCodeCoverage]
        public void SetDefault()
        {
            // Assigning through the setters raises PropertyChanged for the values that change, and
            // always for the two flags.
            GenerateOverhangInfill = SOverhangInfill.Default.GenerateOverhangInfill;
            InfillFlowMultiplier = SOverhangInfill.Default.InfillFlowMultiplier;
            InfillPrintSpeed = SOverhangInfill.Default.InfillPrintSpeed;
            InfillFanSpeed = SOverhangInfill.Default.InfillFanSpeed;
            NeedOverrideFanSpeed = SOverhangInfill.Default.NeedOverrideFanSpeed;
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name when no name is passed.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

/*
 * Holds a fixed group of global settings as a memento that can be serialized to JSON and raises
 * change notifications: infill top and bottom layer counts, brim, skirt, support and wipe-tower
 * switches, and wipe-tower position, size and loop counts. Each setting keeps a non-nullable
 * backing field behind a JSON-ignored "True" property with a private setter, and is written and
 * serialized through a nullable public property. Public setters replace null with that setting's
 * default from SGlobalVariable.Default or SWipeTower.Default. Numeric setters also replace values
 * outside its Min/Max bounds with the default. Both constructors and SetDefault assign through
 * these public setters, so every input path is validated the same way.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Newtonsoft.Json;
using Settings.ValidValues;

namespace Settings.Memento
{
    /// <inheritdoc cref="IGlobalVariableSettingsMemento"/>
    public class GlobalVariableSettingsMemento : IGlobalVariableSettingsMemento, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Backing fields start at zero and false, and the parameterless constructor leaves them
        /// so, until SetDefault or a setter assigns them.
        /// </summary>
        private int _trueInfillSTopLayerCount;
        private int _trueInfillSBottomLayerCount;
        private bool _trueGenerateBrim;
        private bool _trueGenerateSkirt;
        private bool _trueGenerateSupport;
        private bool _trueGenerateWipeTower;
        private double _trueWipeTowerPosX;
        private double _trueWipeTowerPosY;
        private double _trueWipeTowerWidth;
        private double _trueWipeTowerLength;
        private int _trueWTLoopsCount;
        private int _trueBrimWTLoopsCount;

        #endregion

        #region Properties

        /// <summary>
        /// The private setter means outside code can read the validated value but can only change
        /// it through the nullable property, which applies the default and range rules.
        /// </summary>
        [JsonIgnore]
        public int TrueInfillSTopLayerCount
        {
            get => _trueInfillSTopLayerCount;
            private set => _trueInfillSTopLayerCount = value;
        }

        [JsonIgnore]
        public int TrueInfillSBottomLayerCount
        {
            get => _trueInfillSBottomLayerCount;
            private set => _trueInfillSBottomLayerCount = value;
        }

        /// <summary>
        /// Nullable so that a missing or null JSON value can be accepted and turned into the
        /// default. The getter converts the stored int, so it never returns null.
        /// </summary>
        [JsonProperty]
        public int? InfillSTopLayerCount
        {
            get => TrueInfillSTopLayerCount;
            set
            {
                // The helper returns true when the resolved value equals what is already stored,
                // so an unchanged value skips both the assignment and the PropertyChanged event.
                if (TSetInfillSTopLayerCount(value, out var newValue)) return;
                TrueInfillSTopLayerCount = newValue;
                // CallerMemberName supplies "InfillSTopLayerCount", the public nullable name, not
                // the name of the True property.
                OnPropertyChanged();
            }
        }

        [JsonProperty]
        public int? InfillSBottomLayerCount
        {
            get => TrueInfillSBottomLayerCount;
            set
            {
                if (TSetInfillSBottomLayerCount(value, out var newValue)) return;
                TrueInfillSBottomLayerCount = newValue;
                OnPropertyChanged();
            }
        }

        [JsonIgnore]
        public bool TrueGenerateBrim
        {
            get => _trueGenerateBrim;
            private set => _trueGenerateBrim = value;
        }

        [JsonProperty]
        public bool? GenerateBrim
        {
            get => TrueGenerateBrim;
            set
            {
                // Comparing the stored bool with a bool? is never true when value is null. Null
                // therefore always falls through, stores the default and raises PropertyChanged,
                // even when the default was already held.
                if (TrueGenerateBrim == value) return;
                // A non-null value is stored as given. Booleans have no range to check, so only
                // null is replaced.
                TrueGenerateBrim = value ?? SGlobalVariable.Default.GenerateBrim;
                OnPropertyChanged();
            }
        }

        [JsonIgnore]
        public bool TrueGenerateSkirt
        {
            get => _trueGenerateSkirt;
            private set => _trueGenerateSkirt = value;
        }

        [JsonProperty]
        public bool? GenerateSkirt
        {
            get => TrueGenerateSkirt;
            set
            {
                if (TrueGenerateSkirt == value) return;
                TrueGenerateSkirt = value ?? SGlobalVariable.Default.GenerateSkirt;
                OnPropertyChanged();
            }
        }

        [JsonIgnore]
        public bool TrueGenerateSupport
        {
            get => _trueGenerateSupport;
            private set => _trueGenerateSupport = value;
        }

        [JsonProperty]
        public bool? GenerateSupport
        {
            get => TrueGenerateSupport;
            set
            {
                if (TrueGenerateSupport == value) return;
                TrueGenerateSupport = value ?? SGlobalVariable.Default.GenerateSupport;
                OnPropertyChanged();
            }
        }

        [JsonIgnore]
        public bool TrueGenerateWipeTower
        {
            get => _trueGenerateWipeTower;
            private set => _trueGenerateWipeTower = value;
        }

        [JsonProperty]
        public bool? GenerateWipeTower
        {
            get => TrueGenerateWipeTower;
            set
            {
                if (TrueGenerateWipeTower == value) return;
                TrueGenerateWipeTower = value ?? SGlobalVariable.Default.GenerateWipeTower;
                OnPropertyChanged();
            }
        }
        
        [JsonIgnore]
        public double TrueWipeTowerPosX
        {
            get => _trueWipeTowerPosX;
            private set => _trueWipeTowerPosX = value;
        }

        [JsonProperty]
        public double? WipeTowerPosX
        {
            get => TrueWipeTowerPosX;
            set
            {
                // Same pattern as the integer settings, but the helper treats values within 0.0001
                // of the current one as unchanged.
                if (TSetWipeTowerPosX(value, out var newValue)) return;
                TrueWipeTowerPosX = newValue;
                OnPropertyChanged();
            }
        }

        [JsonIgnore]
        public double TrueWipeTowerPosY
        {
            get => _trueWipeTowerPosY;
            private set => _trueWipeTowerPosY = value;
        }

        [JsonProperty]
        public double? WipeTowerPosY
        {
            get => TrueWipeTowerPosY;
            set
            {
                if (TSetWipeTowerPosY(value, out var newValue)) return;
                TrueWipeTowerPosY = newValue;
                OnPropertyChanged();
            }
        }

        [JsonIgnore]
        public double TrueWipeTowerWidth
        {
            get => _trueWipeTowerWidth;
            private set => _trueWipeTowerWidth = value;
        }
        [JsonProperty]
        public double? WipeTowerWidth
        {
            get => TrueWipeTowerWidth;
            set
            {
                if (TSetWipeTowerWidth(value, out var newValue)) return;
                TrueWipeTowerWidth = newValue;
                OnPropertyChanged();
            }
        }

        [JsonIgnore]
        public double TrueWipeTowerLength
        {
            get => _trueWipeTowerLength;
            private set => _trueWipeTowerLength = value;
        }
        [JsonProperty]
        public double? WipeTowerLength
        {
            get => TrueWipeTowerLength;
            set
            {
                if (TSetWipeTowerLength(value, out var newValue)) return;
                TrueWipeTowerLength = newValue;
                OnPropertyChanged();
            }
        }

        [JsonIgnore]
        public int TrueWTLoopsCount
        {
            get => _trueWTLoopsCount;
            private set => _trueWTLoopsCount = value;
        }
        [JsonProperty]
        public int? WTLoopsCount
        {
            get => TrueWTLoopsCount;
            set
            {
                // Out-of-range or null loop counts fall back to SWipeTower.Default.LoopsCount
                // before the change check.
                if (TSetWTLoopsCount(value, out var newValue)) return;
                TrueWTLoopsCount = newValue;
                OnPropertyChanged();
            }
        }

        [JsonIgnore]
        public int TrueBrimWTLoopsCount
        {
            get => _trueBrimWTLoopsCount;
            private set => _trueBrimWTLoopsCount = value;
        }

        [JsonProperty]
        public int? WTBrimLoopsCount
        {
            get => TrueBrimWTLoopsCount;
            set
            {
                // The public name WTBrimLoopsCount is what JSON and PropertyChanged use. The
                // stored value lives in TrueBrimWTLoopsCount.
                if (TSetWTBrimLoopsCount(value, out var newValue)) return;
                TrueBrimWTLoopsCount = newValue;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every field at zero or false without applying defaults. Call SetDefault if
        /// default values are wanted.
        /// </summary>
        public GlobalVariableSettingsMemento()
        {
        }

        /// <summary>
        /// Copies through the public setters, so values from the source are re-validated rather
        /// than copied raw. A null memento throws NullReferenceException on the first read.
        /// </summary>
        [ExcludeFromCodeCoverage]  // memento structure
        public GlobalVariableSettingsMemento(IGlobalVariableSettingsMemento memento)
        {
            InfillSTopLayerCount = memento.InfillSTopLayerCount;
            InfillSBottomLayerCount = memento.InfillSBottomLayerCount;
            GenerateBrim = memento.GenerateBrim;
            GenerateSkirt = memento.GenerateSkirt;
            GenerateSupport = memento.GenerateSupport;
            GenerateWipeTower = memento.GenerateWipeTower;
            WipeTowerPosX = memento.WipeTowerPosX;
            WipeTowerPosY = memento.WipeTowerPosY;
            WipeTowerWidth = memento.WipeTowerWidth;
            WipeTowerLength = memento.WipeTowerLength;
            WTLoopsCount = memento.WTLoopsCount;
            WTBrimLoopsCount = memento.WTBrimLoopsCount;
        }

        /// <summary>
        /// Newtonsoft.Json uses this constructor when deserializing. Each argument goes through the
        /// matching public setter, so null or out-of-range values in the JSON become defaults.
        /// </summary>
        [JsonConstructor]
        [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
        [ExcludeFromCodeCoverage]  // memento structure
        public GlobalVariableSettingsMemento(int? infillSTopLayerCount, int? infillSBottomLayerCount, bool? generateBrim, bool? generateSkirt, bool? generateSupport, bool? generateWipeTower, double? posX, double? posY, double? width, double? length, int? wtLoopsCount, int? wtBrimLoopsCount)
        {
            InfillSTopLayerCount = infillSTopLayerCount;
            InfillSBottomLayerCount = infillSBottomLayerCount;
            GenerateBrim = generateBrim;
            GenerateSkirt = generateSkirt;
            GenerateSupport = generateSupport;
            GenerateWipeTower = generateWipeTower;
            WipeTowerPosX = posX;
            WipeTowerPosY = posY;
            WipeTowerWidth = width;
            WipeTowerLength = length;
            WTLoopsCount = wtLoopsCount;
            WTBrimLoopsCount = wtBrimLoopsCount;
        }
        #endregion
        
        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate to a local first means a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        
        #region Methods
        
        /// <summary>
        /// Assigns through the public setters, so PropertyChanged fires only for numeric settings
        /// whose value actually changes. Because the values are non-null, the boolean settings fire
        /// only when they differ too.
        /// </summary>
        public void SetDefault()
        {
            InfillSTopLayerCount = SGlobalVariable.Default.InfillSTopLayerCount;
            InfillSBottomLayerCount = SGlobalVariable.Default.InfillSBottomLayerCount;
            GenerateBrim = SGlobalVariable.Default.GenerateBrim;
            GenerateSkirt = SGlobalVariable.Default.GenerateSkirt;
            GenerateSupport = SGlobalVariable.Default.GenerateSupport;
            GenerateWipeTower = SGlobalVariable.Default.GenerateWipeTower;
            WipeTowerPosX = SWipeTower.Default.PosX;
            WipeTowerPosY = SWipeTower.Default.PosY;
            WipeTowerWidth = SWipeTower.Default.Width;
            WipeTowerLength = SWipeTower.Default.Length;
            WTLoopsCount = SWipeTower.Default.LoopsCount;
            WTBrimLoopsCount = SWipeTower.Default.BrimLoopsCount;
        }

        /// <summary>
        /// Resolves the value to store and reports whether it matches the current one. For example,
        /// null gives the default, and so does a value one below InfillSTopLayerCountMin. A value
        /// inside [Min, Max] is kept. The method returns true only when that result equals
        /// TrueInfillSTopLayerCount.
        /// </summary>
        private bool TSetInfillSTopLayerCount(int? x, out int y)
        {
            y = x ?? SGlobalVariable.Default.InfillSTopLayerCount;
            // An out-of-range value is replaced by the default, not clamped to the nearest bound.
            // A value just above Max does not become Max.
            if (y < SGlobalVariable.Default.InfillSTopLayerCountMin)
                y = SGlobalVariable.Default.InfillSTopLayerCount;
            if (y > SGlobalVariable.Default.InfillSTopLayerCountMax)
                y = SGlobalVariable.Default.InfillSTopLayerCount;

            return TrueInfillSTopLayerCount == y;
        }

        private bool TSetInfillSBottomLayerCount(int? x, out int y)
        {
            y = x ?? SGlobalVariable.Default.InfillSBottomLayerCount;
            if (y < SGlobalVariable.Default.InfillSBottomLayerCountMin)
                y = SGlobalVariable.Default.InfillSBottomLayerCount;
            if (y > SGlobalVariable.Default.InfillSBottomLayerCountMax)
                y = SGlobalVariable.Default.InfillSBottomLayerCount;

            return TrueInfillSBottomLayerCount == y;
        }

        private bool TSetWipeTowerPosX(double? x, out double y)
        {
            y = x ?? SWipeTower.Default.PosX;
            if (y < SWipeTower.Default.PosXMin)
                y = SWipeTower.Default.PosX;
            if (y > SWipeTower.Default.PosXMax)
                y = SWipeTower.Default.PosX;

            // Floating-point comparison with a tolerance. If the stored value is 10.0, setting
            // 10.00005 gives a difference of 0.00005, below 0.0001, so the setter returns early
            // and 10.0 stays stored with no event.
            return Math.Abs(TrueWipeTowerPosX - y) < 0.0001;
        }

        private bool TSetWipeTowerPosY(double? x, out double y)
        {
            y = x ?? SWipeTower.Default.PosY;
            if (y < SWipeTower.Default.PosYMin)
                y = SWipeTower.Default.PosY;
            if (y > SWipeTower.Default.PosYMax)
                y = SWipeTower.Default.PosY;

            return Math.Abs(TrueWipeTowerPosY - y) < 0.0001;
        }

        private bool TSetWipeTowerWidth(double? x, out double y)
        {
            // Bounds are read from SWipeTower.Default on every call, so changing those limits
            // affects later assignments only, not values already stored.
            y = x ?? SWipeTower.Default.Width;
            if (y < SWipeTower.Default.WidthMin)
                y = SWipeTower.Default.Width;
            if (y > SWipeTower.Default.WidthMax)
                y = SWipeTower.Default.Width;

            return Math.Abs(TrueWipeTowerWidth - y) < 0.0001;
        }

        private bool TSetWipeTowerLength(double? x, out double y)
        {
            y = x ?? SWipeTower.Default.Length;
            if (y < SWipeTower.Default.LengthMin)
                y = SWipeTower.Default.Length;
            if (y > SWipeTower.Default.LengthMax)
                y = SWipeTower.Default.Length;

            return Math.Abs(TrueWipeTowerLength - y) < 0.0001;
        }

        private bool TSetWTLoopsCount(int? x, out int y)
        {
            y = x ?? SWipeTower.Default.LoopsCount;
            if (y < SWipeTower.Default.LoopsCountMin)
                y = SWipeTower.Default.LoopsCount;
            if (y > SWipeTower.Default.LoopsCountMax)
                y = SWipeTower.Default.LoopsCount;

            // Integer counts need no tolerance, so exact equality decides whether the setter skips
            // the update.
            return y == TrueWTLoopsCount;
        }
        private bool TSetWTBrimLoopsCount(int? x, out int y)
        {
            // Same rule as the main loop count, but against the brim loop bounds and default.
            y = x ?? SWipeTower.Default.BrimLoopsCount;
            if (y < SWipeTower.Default.BrimLoopsCountMin)
                y = SWipeTower.Default.BrimLoopsCount;
            if (y > SWipeTower.Default.BrimLoopsCountMax)
                y = SWipeTower.Default.BrimLoopsCount;

            return y == TrueBrimWTLoopsCount;
        }
        #endregion

        #region Equality members

        /// <summary>
        /// Compares through the nullable getters, which never return null, so this amounts to
        /// comparing the stored values. Doubles are compared exactly here, unlike the 0.0001
        /// tolerance the setters use.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected bool Equals(GlobalVariableSettingsMemento other)
        {
            return InfillSTopLayerCount == other.InfillSTopLayerCount
                   && InfillSBottomLayerCount == other.InfillSBottomLayerCount
                   && GenerateBrim == other.GenerateBrim
                   && GenerateSkirt == other.GenerateSkirt
                   && GenerateSupport == other.GenerateSupport
                   && GenerateWipeTower == other.GenerateWipeTower
                   && WipeTowerPosX.Equals(other.WipeTowerPosX)
                   && WipeTowerPosY.Equals(other.WipeTowerPosY)
                   && WipeTowerWidth.Equals(other.WipeTowerWidth)
                   && WipeTowerLength.Equals(other.WipeTowerLength)
                   && WTLoopsCount.Equals(other.WTLoopsCount)
                   && WTBrimLoopsCount.Equals(other.WTBrimLoopsCount);
        }

        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requiring the exact same runtime type means an instance of a derived class never
            // equals a base-class instance with the same values.
            if (obj.GetType() != GetType()) return false;
            return Equals((GlobalVariableSettingsMemento)obj);
        }
        #endregion
    }
}

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace SettingsDB.ValueGeneric
{
    /// <summary>
    /// A setting value: the stored base and an override on top of it. Total is the override when
    /// one is set, else the base. Setting Total to the base drops the override; FixChanges makes
    /// Total the new base; ResetToBase drops the override.
    /// </summary>
    public abstract class Value<T> : IValue, IValueDB, INotifyPropertyChanged, ICloneable
    {
        private T _baseValue;
        private object _overrideValue;
        private bool _isEnabled;

        [JsonIgnore]
        public T BaseValue
        {
            get { return _baseValue; }
            protected set
            {
                _baseValue = value;
                OnPropertyChanged(nameof(IValue.Value));
            }
        }

        [JsonIgnore]
        public object OverrideValue
        {
            get { return _overrideValue; }
            protected set
            {
                var wasOverride = IsOverrideValue;
                _overrideValue = value;
                OnPropertyChanged(nameof(IValue.Value));
                if (wasOverride != IsOverrideValue)
                {
                    OnPropertyChanged(nameof(HasOverride));
                    OnPropertyChanged(nameof(IsOverrideValue));
                }
            }
        }

        public T Total
        {
            get { return _overrideValue != null ? (T)_overrideValue : _baseValue; }
            set
            {
                if (Equals(value, _baseValue))
                {
                    if (_overrideValue != null)
                        OverrideValue = null;
                    else
                        OnPropertyChanged(nameof(IValue.Value));
                }
                else
                {
                    OverrideValue = value;
                }
            }
        }

        object IValue.Value => Total;

        [JsonIgnore]
        public object BaseValueObject => _baseValue;

        [JsonIgnore]
        public bool IsOverrideValue => _overrideValue != null;

        [JsonIgnore]
        public bool HasOverride => _overrideValue != null;

        [JsonIgnore]
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (_isEnabled == value)
                    return;
                _isEnabled = value;
                OnPropertyChanged();
            }
        }

        public void ResetToBase()
        {
            OverrideValue = null;
        }

        /// <summary>
        /// Drops the override without raising notifications; the caller raises its own.
        /// </summary>
        public void SilentResetToBase()
        {
            _overrideValue = null;
        }

        public void FixChanges()
        {
            var total = Total;
            _overrideValue = null;
            BaseValue = total;
            OnPropertyChanged(nameof(HasOverride));
            OnPropertyChanged(nameof(IsOverrideValue));
        }

        public void SetBaseValue(IValueDB value)
        {
            BaseValue = (T)value.BaseValueObject;
            // An override equal to the new base is no override.
            if (_overrideValue != null && _overrideValue.Equals(BaseValue))
                OverrideValue = null;
        }

        public void SetTotalValue(IValueDB value)
        {
            Total = (T)(value.OverrideValue ?? value.BaseValueObject);
        }

        public abstract object Clone();

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            if (!(obj is Value<T> other))
                return false;
            return Equals(BaseValue, other.BaseValue) && Equals(OverrideValue, other.OverrideValue);
        }

        public override int GetHashCode()
        {
            return (BaseValue?.GetHashCode() ?? 0) ^ (OverrideValue?.GetHashCode() ?? 0);
        }

        public override string ToString()
        {
            return Total?.ToString();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// The view of a setting value that records and views use: its total, override state and
    /// edition gate.
    /// </summary>
    public interface IValue : INotifyPropertyChanged
    {
        object Value { get; }

        bool IsEnabled { get; set; }

        bool IsOverrideValue { get; }

        bool HasOverride { get; }

        void ResetToBase();

        void SilentResetToBase();

        void FixChanges();
    }

    /// <summary>
    /// The view of a setting value that the database and fills use: base and override as objects.
    /// </summary>
    public interface IValueDB
    {
        object BaseValueObject { get; }

        object OverrideValue { get; }

        void SetBaseValue(IValueDB value);

        void SetTotalValue(IValueDB value);
    }
}

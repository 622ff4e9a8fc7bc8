/*
 * Supports a dialog in which the user chooses, for each imported settings item, how a clash with
 * an existing item is resolved. ConflictsVM.Initialize wraps each incoming item in an
 * EssenseConflict that starts at SAVE_OLD_AS_COPY, then publishes the list and the header.
 * SetConflictModeExecuteMethod then applies one mode to every entry. The two converters turn a
 * ConflictMode into a bool for bindings and back: one treats the mode as a single toggle, the
 * other tests it against one option per control.
 */
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using SettingsDB.Enums;
using SettingsDB.Settings;

namespace Aura.ViewModels
{
    [ValueConversion(typeof(bool), typeof(ConflictMode))]
    public class ConflictModeToBoolConverter : IValueConverter
    {
        /// <summary>
        /// Maps the two handled modes to a checkbox state: FILL_OLD_FROM_NEW gives false and
        /// SAVE_OLD_AS_COPY gives true. Any other enum value throws, so a new ConflictMode member
        /// needs its own case here.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            switch ((ConflictMode)value)
            {
                case ConflictMode.FILL_OLD_FROM_NEW:
                    return false;
                case ConflictMode.SAVE_OLD_AS_COPY:
                    return true;
                default:
                    throw new NotImplementedException();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Inverse of Convert: true becomes SAVE_OLD_AS_COPY and false becomes
            // FILL_OLD_FROM_NEW. A null or non-bool value fails the cast.
            return (bool)value ? ConflictMode.SAVE_OLD_AS_COPY : ConflictMode.FILL_OLD_FROM_NEW;
        }
    }

    [ValueConversion(typeof(bool), typeof(ConflictMode))]
    public class ConflictModeEqualityToBoolConverter : IValueConverter
    {
        /// <summary>
        /// Returns whether the bound mode equals the mode given as the converter parameter, so
        /// several option controls can share this converter. The parameter must already be a
        /// ConflictMode, because unboxing any other type, such as a string, throws.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var conflictModeEssence = (ConflictMode)value;
            var parameterConflictMode = (ConflictMode)parameter;
            return conflictModeEssence == parameterConflictMode;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var bool_val = (bool)value;
            var param = (ConflictMode)parameter;
            // With only two modes, an unchecked option stands for the other one. For parameter
            // FILL_OLD_FROM_NEW, false yields SAVE_OLD_AS_COPY and true yields FILL_OLD_FROM_NEW.
            var oppositeParam = param == ConflictMode.SAVE_OLD_AS_COPY ? ConflictMode.FILL_OLD_FROM_NEW : ConflictMode.SAVE_OLD_AS_COPY;
            return bool_val ? param : oppositeParam;
        }
    }

    public class ConflictsVM : INotifyPropertyChanged
    {
        public ObservableCollection<EssenseConflict> Conflicts
        {
            get { return _conflicts; }
            private set
            {
                this._conflicts = value;
                OnPropertyChanged();
            }
        }
        public string Header
        {
            get { return _header; }
            set
            {
                this._header = value;
                OnPropertyChanged();
            }
        }

        private ObservableCollection<EssenseConflict> _conflicts;
        private string _header;

        /// <summary>
        /// Sets the mode on every entry, and each entry raises its own change notification so bound
        /// rows update. Conflicts is null until Initialize runs, so calling this earlier throws.
        /// </summary>
        public void SetConflictModeExecuteMethod(ConflictMode conflictMode)
        {
            foreach (var c in Conflicts)
                c.ConflictMode = conflictMode;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string caller = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
        }

        public void Initialize(IEnumerable<IBaseSettingsWithName> items, string header)
        {
            // Builds a fresh collection and swaps it in whole, so the view gets one Conflicts
            // notification rather than one per added item. An empty items sequence yields an empty
            // list.
            var conflicts = new ObservableCollection<EssenseConflict>();
            foreach (var item in items)
            {
                var essenceConflict = new EssenseConflict
                {
                    ConflictMode = ConflictMode.SAVE_OLD_AS_COPY,
                    Essence = item
                };
                conflicts.Add(essenceConflict);
            }
            Conflicts = conflicts;
            Header = header;
        }
    }

    public class EssenseConflict : INotifyPropertyChanged
    {
        /// <summary>
        /// The setters here notify on every assignment, even when the value is unchanged.
        /// </summary>
        public IBaseSettingsWithName Essence
        {
            get
            {
                return this._essence;
            }
            set
            {
                this._essence = value;
                OnPropertyChanged();
            }
        }
        private IBaseSettingsWithName _essence;

        public ConflictMode ConflictMode
        {
            get
            {
                return _conflictMode;
            }
            set
            {
                this._conflictMode = value;
                OnPropertyChanged();
            }
        }
        private ConflictMode _conflictMode;

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string caller = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
        }
    }
}

/*
 * Wraps a material settings object with an availability flag for display. It raises
 * PropertyChanged, plus a separate IsAvailableChanged event, when that flag changes. It also
 * defines a sort order: temporary materials first, then plastic ones, then by full name.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using SettingsDB.Settings;

namespace Aura.ViewModels
{
    public class PMVM : INotifyPropertyChanged, IComparable<PMVM>
    {
        public event EventHandler<bool> IsAvailableChanged;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The constructor writes this field directly, so creating an instance raises neither
        /// event.
        /// </summary>
        private bool _isAvailable;

        /// <summary>
        /// Set once in the constructor from the material passed in; SetMaterial does not recompute
        /// it.
        /// </summary>
        public bool IsPlastic { get; private set; }
        public IMaterial Material { get; private set; }
        public void SetMaterial(IMaterial material)
        {
            Material = material;
            OnPropertyChanged("Material");
            OnPropertyChanged("IsTemp");
        }

        public bool IsAvailable 
        {
            get { return _isAvailable; }
            set
            {
                // Assigning the current value does nothing, so listeners hear only real changes;
                // IsAvailableChanged fires before PropertyChanged.
                if (_isAvailable == value) return;
                _isAvailable = value;
                IsAvailableChanged?.Invoke(this, _isAvailable);
                OnPropertyChanged();
            }
        }

        public PMVM(bool isAvailable, IMaterial material)
        {
            _isAvailable = isAvailable;
            Material = material;
            IsPlastic = Material is PlasticSettings;
        }

        /// <summary>
        /// Material.IsTemp is tested before IsPlastic, so a temporary non-plastic item sorts before
        /// a non-temporary plastic one; names decide only when both flags match, and other must be
        /// non-null.
        /// </summary>
        public int CompareTo(PMVM other)
        {
            if (Material.IsTemp && !other.Material.IsTemp)
            {
                return -1;
            }

            if (!Material.IsTemp && other.Material.IsTemp)
            {
                return 1;
            }

            if (IsPlastic && !other.IsPlastic)
            {
                return -1;
            }

            if (!IsPlastic && other.IsPlastic)
            {
                return 1;
            }

            return string.Compare(Material.Name.Total, other.Material.Name.Total);
        }
        protected void OnPropertyChanged([CallerMemberName] string caller = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
        }
    }
}

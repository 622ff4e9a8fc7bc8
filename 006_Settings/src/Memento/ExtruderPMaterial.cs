/*
 * Holds an index and a single P material memento, each marked for JSON serialization. It raises
 * PropertyChanged when either is set to a new value or when the held material raises its own
 * PropertyChanged. Setting Material moves the forwarding subscription from the old instance to the
 * new one.
 */
using System.ComponentModel;

using System.Runtime.CompilerServices;
using Newtonsoft.Json;


using System;
using System.Diagnostics.CodeAnalysis;

namespace Settings.Memento
{
    public sealed class ExtruderPMaterial : INotifyPropertyChanged
    {
        private int _index;
        private MaterialPMemento _materialP;

        [JsonProperty]
        [ExcludeFromCodeCoverage]
        public int Index
        {
            get => _index;
            set
            {
                // Equal values return early, so no event is raised for a repeated index.
                if (_index == value)
                    { return; }

                _index = value;

                OnPropertyChanged();
            }
        }

        [JsonProperty]
        public MaterialPMemento Material
        {
            get => _materialP;
            set
            {
                // A null assignment is ignored, keeping the previous material and its
                // subscription.
                if (value == null) { return; }

                // Unhooking the old material first means only the current instance forwards its
                // changes.
                if (_materialP != null) { _materialP.PropertyChanged -= OnMaterialPropertyChanged; }

                _materialP = value;

                _materialP.PropertyChanged += OnMaterialPropertyChanged;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The forwarded event's name is this handler's method name, supplied by CallerMemberName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void OnMaterialPropertyChanged(object sender, PropertyChangedEventArgs e) => OnPropertyChanged();

        private PropertyChangedEventHandler _propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            // Retries until CompareExchange confirms that no other thread replaced the delegate
            // between the snapshot and the publish.
            add
            {
                PropertyChangedEventHandler current = _propertyChanged;
                PropertyChangedEventHandler original;
                do
                {
                    original = current;
                    PropertyChangedEventHandler combined = (PropertyChangedEventHandler) System.Delegate.Combine(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, combined, original);
                } while (current != original);
            }

            remove
            {
                PropertyChangedEventHandler current = _propertyChanged;
                PropertyChangedEventHandler original;
                do
                {
                    original = current;
                    PropertyChangedEventHandler reduced = (PropertyChangedEventHandler) System.Delegate.Remove(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, reduced, original);
                } while (current != original);
            }
        }

        /// <summary>
        /// Reading the field once through the null-conditional avoids invoking a list that was
        /// emptied concurrently.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string letter = null) => _propertyChanged?.Invoke(this, new PropertyChangedEventArgs(letter));
    }
}

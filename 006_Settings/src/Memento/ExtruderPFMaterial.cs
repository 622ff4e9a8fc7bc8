/*
 * Holds an index plus a P and an F material memento, each marked for JSON serialization. It raises
 * PropertyChanged from its own setters and whenever either child memento raises PropertyChanged.
 * Each assignment moves the subscription: the old child is unhooked before the new one is hooked,
 * so only the current children forward changes.
 */
using System.ComponentModel;

using System.Runtime.CompilerServices;
using Newtonsoft.Json;


using System;
using System.Diagnostics.CodeAnalysis;

namespace Settings.Memento
{
    public sealed class ExtruderPFMaterial : INotifyPropertyChanged
    {
        private int _index;
        private MaterialPMemento _materialP;
        private MaterialFMemento _materialF;

        [JsonProperty]
        [ExcludeFromCodeCoverage]
        public int Index
        {
            get => _index;
            set
            {
                // An equal value returns early, so assigning the same index raises no event.
                if (_index == value)
                    { return; }

                _index = value;

                OnPropertyChanged();
            }
        }

        [JsonProperty]

        [ExcludeFromCodeCoverage]
        public MaterialPMemento MaterialP
        {
            get => _materialP;
            set
            {
                // Null is ignored, which leaves the current material and its subscription in
                // place, so this property cannot be cleared.
                if (value == null) { return; }

                // Unhooking first stops the old material from forwarding events through this
                // object and from keeping a reference to it. Assigning the same instance unhooks,
                // rehooks and still raises.
                if (_materialP != null) { _materialP.PropertyChanged -= OnMaterialPPropertyChanged; }

                _materialP = value;

                _materialP.PropertyChanged += OnMaterialPPropertyChanged;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// CallerMemberName fills in this handler's own method name, so the forwarded event carries
        /// that name rather than MaterialP.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void OnMaterialPPropertyChanged(object sender, PropertyChangedEventArgs e) => OnPropertyChanged();

        [JsonProperty]
        public MaterialFMemento MaterialF
        {
            get => _materialF;
            set
            {
                if (value == null) { return; }

                // If the old instance were not unhooked, both the old and the new F material would
                // forward their changes.
                if (_materialF != null) { _materialF.PropertyChanged -= OnMaterialFPropertyChanged; }

                _materialF = value;

                _materialF.PropertyChanged += OnMaterialFPropertyChanged;

                OnPropertyChanged();
            }
        }

        [ExcludeFromCodeCoverage]
        private void OnMaterialFPropertyChanged(object sender, PropertyChangedEventArgs e) => OnPropertyChanged();

        private PropertyChangedEventHandler _propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            // Lock-free add: combine the handler with a snapshot, then publish only if the field
            // still holds that snapshot. If another thread changed it, CompareExchange returns the
            // newer value and the loop retries with it.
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

            // Same retry loop with Delegate.Remove; removing a handler that is not subscribed
            // leaves the list unchanged.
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
        /// The null-conditional reads the field once, so a concurrent removal of the last handler
        /// cannot cause a null call. With no subscribers, nothing is raised.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string letter = null) => _propertyChanged?.Invoke(this, new PropertyChangedEventArgs(letter));
    }
}

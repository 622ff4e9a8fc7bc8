/*
 * Holds a single Generate flag for infill settings and raises PropertyChanged every time it is
 * assigned, even when the value does not change. Equality compares only that flag, and only
 * between objects of exactly the same runtime type.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Settings.Entities.Infill;

namespace Settings.Memento
{
    [ExcludeFromCodeCoverage]
    public class InfillSettingsMemento : IInfillSettingsMemento, INotifyPropertyChanged
    {
        private bool _generate;
        public bool Generate
        {
            get => _generate;
            set
            {
                _generate = value;
                OnPropertyChanged();
            }
        }

        public InfillSettingsMemento(IInfillSettingsMemento memento)
        {
        }
        
        public InfillSettingsMemento()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the event to a local first means a subscriber that detaches after the null
            // check cannot leave a null delegate to invoke.
            var handler = PropertyChanged;
            if (handler is null)
            {
                return;
            }

            handler(this, new PropertyChangedEventArgs(propertyName));
        }
        
        public void SetDefault()
        {
        }

        protected bool Equals(InfillSettingsMemento other)
        {
            return Generate == other.Generate;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact type match is required, so a subclass instance with the same Generate value
            // still compares unequal.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((InfillSettingsMemento) obj);
        }
    }
}

/*
 * Adds no settings of its own: only change notification and a parameterless SetDefault.
 */
using System.ComponentModel;

namespace Settings.Memento
{
    public interface IInfillSettingsMemento : INotifyPropertyChanged
    {
        void SetDefault();
    }
}

/*
 * Base contract for named settings mementos. They raise both PropertyChanging and PropertyChanged,
 * and they can be compared with or filled from another instance.
 */
using System.ComponentModel;

namespace Settings.Memento
{
    public interface ISettingsMemento : INotifyPropertyChanged, INotifyPropertyChanging
    {
        string Name { get; set; }
        bool? IsBelmetoApproved { get; set; }
        bool TrueIsBelmetoApproved { get; }

        /// <summary>
        /// The method name says the comparison ignores name, version and approval, but this
        /// interface declares no version member.
        /// </summary>
        bool EqualsWithoutNameVersionApproved(ISettingsMemento other);
        void FillFromAnother(ISettingsMemento other);
    }
}

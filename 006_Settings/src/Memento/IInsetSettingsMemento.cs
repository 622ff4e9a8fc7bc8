/*
 * Declares a bindable contract holding one thin-wall flag as a nullable/True pair, plus change
 * notification and SetDefault.
 */
using System.ComponentModel;

namespace Settings.Memento
{
    public interface IInsetSettingsMemento : INotifyPropertyChanged
    {
        bool? ExpandThinWalls { get; set; }
        bool TrueExpandThinWalls { get; }


        void SetDefault();
    }
}

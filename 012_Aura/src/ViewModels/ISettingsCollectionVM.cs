/*
 * Settings-collection view model contract: a selected item, add, export-all and import commands,
 * and label and tooltip texts, with property change notification.
 */
using System.ComponentModel;
using Prism.Commands;

namespace Aura.ViewModels {
  public interface ISettingsCollectionVM : INotifyPropertyChanged {
    object SelectedItem { get; set; }
    DelegateCommand AddItemCommand { get; }
    DelegateCommand ExportAllCommand { get; }
    DelegateCommand ImportCommand { get; }
    string AddItemText { get; }
    string ImportTip { get; }
    string ExportTip { get; }
  }
}

/*
 * Printer settings detail view. InitView sets the data context and passes its slots and extruders
 * view models to the child views SlotView and ExtrudersView. Dispose disposes those two children
 * before clearing its own bindings.
 */
using Aura.ViewModels;
using System;
using System.Windows.Controls;
using System.Windows.Data;

namespace Aura.Views
{
  sealed partial class SettingsItemPrinterView : UserControl
  {
    private bool disposed;

    #region constructor, dispose, destructor

    public SettingsItemPrinterView()
    {
      InitializeComponent();
    }

    public void InitView(SettingsItemVMPrinter datacontext)
    {
      DataContext = datacontext;

      SlotView.InitView(datacontext.SlotsVM);
      ExtrudersView.InitView(datacontext.ExtrudersVM);
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Repeated calls return early because of the disposed flag.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (disposed)
      {
        return;
      }

      if (disposing)
      {
        ExtrudersView.Dispose();
        SlotView.Dispose();
        BindingOperations.ClearAllBindings(this);
      }

      disposed = true;
    }

    ~SettingsItemPrinterView()
    {
      Dispose(false);
    }
    #endregion
  }
}

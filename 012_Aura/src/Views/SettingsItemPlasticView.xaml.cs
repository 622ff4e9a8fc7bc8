/*
 * Plastic settings detail view whose InitView sets the data context for the XAML bindings and
 * whose Dispose clears those bindings. A second call, or a call from the finalizer, only sets the
 * disposed flag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Aura.ViewModels;

namespace Aura.Views
{
  partial class SettingsItemPlasticView : UserControl
  {
    private bool disposed;

    #region constructor, dispose, destructor

    public SettingsItemPlasticView()
    {
      InitializeComponent();
    }

    public void InitView(SettingsItemVMPlastic datacontext)
    {
      DataContext = datacontext;
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Bindings are cleared only on the first explicit call.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (disposed)
      {
        return;
      }

      if (disposing)
      {
        BindingOperations.ClearAllBindings(this);
      }

      disposed = true;
    }

    ~SettingsItemPlasticView()
    {
      Dispose(false);
    }

    #endregion
  }
}

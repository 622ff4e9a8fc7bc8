/*
 * Composite settings detail view whose InitView only sets the data context and leaves display to
 * the XAML bindings. Dispose clears those bindings once, and the finalizer only marks the object
 * disposed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Aura.Controls;
using Aura.ViewModels;
using Aura.Properties;

namespace Aura.Views
{
  sealed partial class SettingsItemCompositeView : UserControl
  {
    private bool disposed;

    #region constructor, dispose, destructor

    public SettingsItemCompositeView()
    {
      InitializeComponent();
    }

    public void InitView(SettingsItemVMComposite datacontext)
    {

      DataContext = datacontext;
    }


    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The flag makes repeated calls do nothing. Bindings are cleared only when the call comes from
    /// Dispose, not from the finalizer.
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

    ~SettingsItemCompositeView()
    {
      Dispose(false);
    }
    #endregion
  }
}

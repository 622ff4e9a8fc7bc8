/*
 * Code-behind for a XAML-defined control whose Dispose clears every binding on it once. Later
 * calls return early, and the finalizer only marks the control disposed without touching its
 * bindings.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Aura.Views
{
  public partial class ResizeModelView : UserControl, IDisposable
  {
    private bool disposed;

    public ResizeModelView()
    {
      InitializeComponent();
    }

    #region dispose

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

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

    ~ResizeModelView()
    {
      Dispose(false);
    }

    #endregion
    
  }
}

/*
 * Shows one ModelView for each ModelVM of a ModelsCollectionVM in the lvModels list. InitView sets
 * the data context and builds a view for each model already present. It then subscribes to the
 * collection's changes, and the handler adds, removes or moves views so the list stays in step
 * with the models. InitView must run before Dispose, because Dispose reads the data context back
 * to unsubscribe and then drops the view list.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Aura.ViewModels;

namespace Aura.Views
{
  public sealed partial class ModelsView : UserControl, IDisposable
  {
    /// <summary>
    /// Views shown by lvModels, in the same order as the view model collection, so the indices of a
    /// Move event line up with this list.
    /// </summary>
    private ObservableCollection<ModelView> _modelViews;
    private bool disposed;

    #region **************** constructor, destructor, dispose ******************

    public ModelsView()
    {
      InitializeComponent();
    }

    public void InitView(ModelsCollectionVM datacontext)
    {
      DataContext = datacontext;

      _modelViews = new ObservableCollection<ModelView>();
      lvModels.ItemsSource = _modelViews;

      datacontext.CollectionChanged += ModelsOnCollectionChanged;
      foreach (ModelVM model_vm in datacontext)
      {
        ModelView model_view = new ModelView();
        model_view.InitView(model_vm);
        _modelViews.Add(model_view);
      }
    }
    #endregion

    private void ModelsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      if (e.Action == NotifyCollectionChangedAction.Add)
      {
        foreach (ModelVM model_vm in e.NewItems.Cast<ModelVM>())
        {
          ModelView model_view = new ModelView();
          model_view.InitView(model_vm);
          _modelViews.Add(model_view);
        }
        return;
      }
      if (e.Action == NotifyCollectionChangedAction.Remove)
      {
        foreach (ModelVM model_vm in e.OldItems.Cast<ModelVM>())
        {
          // A view is matched to its model by reference equality on DataContext.
          ModelView model_view = _modelViews.First(a => a.DataContext == model_vm);
          _modelViews.Remove(model_view);
          // A removed view is disposed once it has been taken out of the list.
          model_view.Dispose();
        }
        return;
      }
      if (e.Action == NotifyCollectionChangedAction.Move)
      {
        _modelViews.Move(e.OldStartingIndex, e.NewStartingIndex);
        return;
      }
      // Any other action, such as Replace or Reset, throws.
      throw new Exception();
    }

    #region dispose

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// With disposing false, as called from the finalizer, only the flag is set. The event handler,
    /// bindings and view list are released only on an explicit Dispose.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (disposed)
      {
        return;
      }

      if (disposing)
      {
        ModelsCollectionVM vm = (ModelsCollectionVM) DataContext;
        vm.CollectionChanged -= ModelsOnCollectionChanged;

        BindingOperations.ClearAllBindings(this);
        _modelViews.Clear();
        _modelViews = null;
      }

      disposed = true;
    }

    ~ModelsView()
    {
      Dispose(false);
    }

    #endregion
  }
}

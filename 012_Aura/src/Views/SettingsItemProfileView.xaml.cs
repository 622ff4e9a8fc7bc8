/*
 * Shows the PMVMs list of a profile settings item in lbPMVMs through a local copy. InitView fills
 * the copy and subscribes to changes in the source, and the handler mirrors Add, Remove and Move.
 * Dispose empties the copy, unsubscribes and detaches the list box. InitView must run before
 * Dispose, because Dispose casts the data context back to reach the source.
 */
using Aura.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;

namespace Aura.Views
{
  sealed partial class SettingsItemProfileView : UserControl, IDisposable
  {
    /// <summary>
    /// Local copy bound to lbPMVMs, kept in the same order as the source PMVMs.
    /// </summary>
    private ObservableCollection<PMVM> _pmvms;
    private bool disposed;

    #region constructor, dispose, destructor

    public SettingsItemProfileView()
    {
      InitializeComponent();
    }

    public void InitView(SettingsItemVMProfile datacontext)
    {
      DataContext = datacontext;

      _pmvms = new ObservableCollection<PMVM>();
      lbPMVMs.ItemsSource = _pmvms;

      datacontext.PMVMs.CollectionChanged += PMVMsOnCollectionChanged;
      foreach (PMVM pmvm in datacontext.PMVMs)
      {
        _pmvms.Add(pmvm);
      }
    }

    /// <summary>
    /// Move reuses the source's indices, which match only while the copy holds the same items in
    /// the same order. Replace, Reset and any other action throw.
    /// </summary>
    private void PMVMsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      if (e.Action == NotifyCollectionChangedAction.Add)
      {
        foreach (PMVM pmvm in e.NewItems.Cast<PMVM>())
        {
          _pmvms.Add(pmvm);
        }
      }
      else if (e.Action == NotifyCollectionChangedAction.Remove)
      {
        foreach (PMVM pmvm in e.OldItems.Cast<PMVM>())
        {
          _pmvms.Remove(pmvm);
        }
      }
      else if (e.Action == NotifyCollectionChangedAction.Move)
      {
        _pmvms.Move(e.OldStartingIndex, e.NewStartingIndex);
      }
      else
      {
        throw new Exception();
      }
    }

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
        _pmvms.Clear();
        SettingsItemVMProfile vm = (SettingsItemVMProfile)DataContext;
        vm.PMVMs.CollectionChanged -= PMVMsOnCollectionChanged;

        BindingOperations.ClearAllBindings(this);
        // Detaching the ItemsSource leaves the list box with no reference to the emptied copy.
        lbPMVMs.ItemsSource = null;
      }

      disposed = true;
    }

    ~SettingsItemProfileView()
    {
      Dispose(false);
    }

    #endregion
  }
}

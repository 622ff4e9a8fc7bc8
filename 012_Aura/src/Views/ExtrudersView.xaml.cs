/*
 * Mirrors an ExtrudersVM's ExtrudersVMs collection into a private ObservableCollection bound to
 * the list box. InitView must run first: it sets the data context, subscribes to collection
 * changes and copies the current items. The handler then forwards later adds and removes, and
 * Dispose clears the copy, unsubscribes and drops the bindings.
 */
using Aura.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Aura.Views
{
    /// <summary>
    ///     Interaction logic for ExtrudersView.xaml
    /// </summary>
    internal sealed partial class ExtrudersView : UserControl, IDisposable
    {
        /// <summary>
        /// Local copy shown by lbExtrudersVM; it follows the source only through Add and Remove
        /// changes.
        /// </summary>
        private ObservableCollection<ExtruderVM> _extruderVMs;

        #region [Construction]

        public ExtrudersView()
        {
            InitializeComponent();
        }

        #endregion

        #region [Method] -> Public
        public void InitView(ExtrudersVM datacontext)
        {
            DataContext = datacontext;
            _extruderVMs = new ObservableCollection<ExtruderVM>();
            lbExtrudersVM.ItemsSource = _extruderVMs;
            // Dispose later casts DataContext back to ExtrudersVM to unsubscribe, so the data
            // context should not be replaced after this call.
            datacontext.ExtrudersVMs.CollectionChanged += ExtruderVMsOnCollectionChanged;
            foreach (var extruder in datacontext.ExtrudersVMs)
            {
                _extruderVMs.Add(extruder);
            }
        }

        private void ExtruderVMsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (ExtruderVM vm in e.NewItems.Cast<ExtruderVM>())
                {
                    _extruderVMs.Add(vm);
                }

                return;
            }
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (ExtruderVM vm in e.OldItems.Cast<ExtruderVM>())
                {
                    _extruderVMs.Remove(vm);
                }
                return;
            }
            // Any other action, such as Replace, Move or Reset, throws here, so the source
            // collection may only change by adding or removing items.
            throw new Exception();

        }
        bool disposed;

        public void Dispose()
        {
            Dispose(true);
            //Takes this object off the finalization queue
            //and prevents finalization code for this object
            //from executing a second time.
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Expects InitView to have run, since it uses _extruderVMs and the DataContext cast; the
        /// finalizer path only sets the flag.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                //Clean up nested VMs
                _extruderVMs.Clear();
                ((ExtrudersVM)DataContext).ExtrudersVMs.CollectionChanged -= ExtruderVMsOnCollectionChanged;
                BindingOperations.ClearAllBindings(this);
                lbExtrudersVM.ItemsSource = null;
            }

            //Indicate that Cleanup is done
            disposed = true;
        }
        ~ExtrudersView()
        {
            Dispose(false);
        }
        #endregion

    }
}

using System;
using System.Windows.Controls;
using System.Windows.Data;
using Aura.ViewModels;
using System.Windows;

namespace Aura.Views
{
    /// <summary>
    /// Interaction logic for MaskDataCollectionView.xaml
    /// </summary>
    public partial class MaskDataCollectionView : UserControl, IDisposable
    {
        private bool disposed;

        public MaskDataCollectionView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The view model is supplied here rather than in the constructor.
        /// </summary>
        public void InitView(MaskDataCollectionVM datacontext)
        {
            DataContext = datacontext;
        }

        #region IDisposable Implementation
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// disposing is false only from the finalizer, which runs off the UI thread and so must not
        /// touch bindings.
        /// </summary>
        void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (this.disposed) return;
            // If disposing equals true, dispose all managed
            // and unmanaged resources.
            if (disposing)
            {
                // Clears bindings set on this control only; bindings on child elements are left in
                // place.
                BindingOperations.ClearAllBindings(this);
            }

            // Set on both paths, so any later call returns at once.
            disposed = true;
        }

        ~MaskDataCollectionView()
        {
            Dispose(false);
        }

        #endregion

    }
}

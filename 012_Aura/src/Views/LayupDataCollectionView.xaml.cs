using Aura.Controls;
using Aura.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Aura.Views
{
    /// <summary>
    /// Interaction logic for LayupDataCollectionView.xaml
    /// </summary>
    public partial class LayupDataCollectionView : UserControl, IDisposable
    {
        #region [Construction]

        public LayupDataCollectionView()
        {
            InitializeComponent();
        }

        #endregion

        #region [IDisposable]
        bool disposed;

        public void Dispose()
        {
            Dispose(true);
            //This object will be cleaned up by the Dispose method.
            //Therefore, you should call GC.SupressFinalize to
            //take this object off the finalization queue
            //and prevent finalization code for this object
            //from executing a second time.
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Only bindings are released. A second call returns at once because of the disposed flag.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (disposed)
                return;
            //If disposing equals true, dispose all managed
            //and unmanaged resources.
            if (disposing)
            {
                // Dispose managed resources.
                BindingOperations.ClearAllBindings(this);
            }

            // Indicate that the instance has been disposed.
            disposed = true;
        }
        /// <summary>
        /// The finalizer passes false, so it only marks the instance disposed and never touches
        /// bindings.
        /// </summary>
        ~LayupDataCollectionView()
        {
            //Do not re-create Dispose clean-up code here.
            //Calling Dispose(false) is optimal in terms of
            //readability and maintainability.
            Dispose(false);
        }
        #endregion
    }
}

using System;
using System.Windows.Controls;
using System.Windows.Data;

namespace Aura.Views
{
    /// <summary>
    /// The slicing tab's view; its DataContext is the SessionVM.
    /// </summary>
    public partial class SessionView : UserControl, IDisposable
    {
        public SessionView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Leaving the tab disposes the view, which leaves the code viewer.
        /// </summary>
        public void Dispose()
        {
            (DataContext as ViewModels.SessionVM.SessionVM)?.OnUnload();
            BindingOperations.ClearAllBindings(this);
        }
    }
}

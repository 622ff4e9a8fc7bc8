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

        public void Dispose()
        {
            BindingOperations.ClearAllBindings(this);
        }
    }
}

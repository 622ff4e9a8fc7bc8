using System.Windows.Controls;

namespace Aura.Views
{
    /// <summary>
    /// Description for CodeViewerGeometryView.
    /// </summary>
    public partial class CodeViewerGeometryView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the CodeViewerGeometryView class.
        /// </summary>
        public CodeViewerGeometryView() 
        {
            // Only loads the XAML layout. This view has no logic of its own.
            InitializeComponent();
        }
    }
}

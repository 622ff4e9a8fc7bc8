/*
 * Builds the control from its XAML; Dispose is empty, so calling it has no effect.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Aura.Themes
{
    public partial class SendReportView : UserControl, IDisposable
    {
        public SendReportView()
        {
            InitializeComponent();
        }

        public void Dispose()
        {
        }
    }
}

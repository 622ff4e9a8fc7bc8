using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Aura.ViewModels
{
    /// <summary>
    /// The support tab: a report to the maker, sent by e-mail with an optional project.
    /// </summary>
    public class SendReportVM : INotifyPropertyChanged
    {
        /// <summary>
        /// Called each time the support tab is selected, before its view is built.
        /// </summary>
        public void OnLoad()
        {
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string caller = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
        }
        #endregion
    }
}

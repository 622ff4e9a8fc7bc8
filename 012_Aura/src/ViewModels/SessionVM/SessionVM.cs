using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Aura.ViewModels.SessionVM
{
    /// <summary>
    /// The slicing tab: the session's printer, profile and slots, and the generation of G-code.
    /// </summary>
    public class SessionVM : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string caller = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
        }
        #endregion
    }
}

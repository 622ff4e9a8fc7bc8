/*
 * Holds a failure message for the activation screens and raises PropertyChanged whenever it is
 * set; LicenseVM and NotActivatedVM set it after a failed license call.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Aura.ViewModels.DictionariesForVMs;
using GUILib.Localization;
using LM.Enums;

namespace Aura.ViewModels.LicenseVMs
{
    public abstract class BaseActivationVM : INotifyPropertyChanged
    {
        private string _failMessage = string.Empty;
        public string FailMessage
        {
            get => _failMessage;
            private set
            {
                _failMessage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Looks up the result's key in ActivationResultDict and localizes it from the "License"
        /// table; a null entry becomes an empty key.
        /// </summary>
        internal void SetFailMessage(LicenseActivationResult deactivationResult)
        {
            FailMessage = LocalizationProvider.Instance.GetString("License", 
                LicenseDictionaries.ActivationResultDict[deactivationResult] ?? "");
        }
        /// <summary>
        /// Shows the text exactly as given; used for exception messages.
        /// </summary>
        internal void SetFailMessage(string deactivationResult)
        {
            FailMessage = deactivationResult;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Aura.CORE.Enums;
using Aura.Managers;
using Aura.Properties;
using Aura.ViewModels.DictionariesForVMs;

namespace Aura.ViewModels.PreferencesViewModel
{
    /// <summary>
    /// The general page of the preferences: the start screen, the collision check and the
    /// interface language, each written to the stored preferences as soon as it changes.
    /// </summary>
    public class GeneralSettingsVM : INotifyPropertyChanged
    {
        private bool _showWelcomeOnStart;
        private bool _checkCollisions;
        private Languages _selectedLanguage;

        public List<KeyValuePair<Languages, string>> LanguageDict => Dictionaries.LanguageDict;

        public bool ShowWelcomeOnStart
        {
            get => _showWelcomeOnStart;
            set
            {
                _showWelcomeOnStart = value;
                Preferences.Default.ShowWelcomeOnStart = value;
                Preferences.Default.Save();
                OnPropertyChanged();
            }
        }

        public bool CheckCollisions
        {
            get => _checkCollisions;
            set
            {
                _checkCollisions = value;
                Preferences.Default.CheckCollisions = value;
                Preferences.Default.Save();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Stored as a culture name: en_US is kept as "en-US".
        /// </summary>
        public Languages SelectedLanguage
        {
            get => _selectedLanguage;
            set
            {
                _selectedLanguage = value;
                Preferences.Default.LanguageSelected = value.ToString().Replace('_', '-');
                Preferences.Default.Save();
                OnPropertyChanged();
            }
        }

        public GeneralSettingsVM(ISettingsManager settingsManager)
        {
            InitOthers();
        }

        /// <summary>
        /// Rereads the stored preferences, for instance after they were reset to the defaults. An
        /// unknown stored language leaves the first one of the list.
        /// </summary>
        public void InitOthers()
        {
            _showWelcomeOnStart = Preferences.Default.ShowWelcomeOnStart;
            _checkCollisions = Preferences.Default.CheckCollisions;
            _selectedLanguage = LanguageDict
                .Select(a => a.Key)
                .FirstOrDefault(a => a.ToString().Replace('_', '-') == Preferences.Default.LanguageSelected);
            OnPropertyChanged(nameof(ShowWelcomeOnStart));
            OnPropertyChanged(nameof(CheckCollisions));
            OnPropertyChanged(nameof(SelectedLanguage));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

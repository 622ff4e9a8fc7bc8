using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Prism.Commands;
using SettingsDB.Enums;
using SettingsDB.Settings;

namespace Aura.ViewModels
{
    /// <summary>
    /// The conflict dialog's rows: one per settings item that clashes with a stored one, each with
    /// the resolution the user picks. Every row starts as FILL_OLD_FROM_NEW; only the modes in
    /// Modes, those the caller's store path acts on, are offered.
    /// </summary>
    public class ConflictCollectionVM : INotifyPropertyChanged, IDialogResultVMHelper
    {
        public ObservableCollection<EssenseConflict> Conflicts { get; } = new ObservableCollection<EssenseConflict>();

        public IReadOnlyList<ConflictMode> Modes { get; private set; }

        public DelegateCommand<string> SetConflictModeCommand { get; }
        public DelegateCommand ApplyCommand { get; }
        public DelegateCommand CancelCommand { get; }

        public event EventHandler<RequestCloseDialogEventArgs> RequestCloseDialog;

        public ConflictCollectionVM()
        {
            // The parameter names a ConflictMode member; it is applied to every row, if offered.
            SetConflictModeCommand = new DelegateCommand<string>(mode =>
            {
                var conflictMode = (ConflictMode) Enum.Parse(typeof(ConflictMode), mode);
                foreach (var conflict in Conflicts)
                {
                    conflict.ConflictMode = conflictMode;
                }
            }, mode => mode != null && Modes.Contains((ConflictMode) Enum.Parse(typeof(ConflictMode), mode)));
            ApplyCommand = new DelegateCommand(() => RequestCloseDialog?.Invoke(this, new RequestCloseDialogEventArgs(true)), () => true);
            CancelCommand = new DelegateCommand(() => RequestCloseDialog?.Invoke(this, new RequestCloseDialogEventArgs(false)), () => true);
        }

        public void Initialize(IEnumerable<IBaseSettings> conflicts, IReadOnlyList<ConflictMode> modes)
        {
            Modes = modes;
            Conflicts.Clear();
            foreach (var item in conflicts.OfType<IBaseSettingsWithName>())
            {
                Conflicts.Add(new EssenseConflict { ConflictMode = ConflictMode.FILL_OLD_FROM_NEW, Essence = item });
            }

            OnPropertyChanged(nameof(Modes));
        }

        /// <summary>
        /// The rows whose item is of type T, with their chosen resolution.
        /// </summary>
        public Dictionary<T, ConflictMode> GetConflicts<T>() where T : IBaseSettings
        {
            return Conflicts.Where(c => c.Essence is T).ToDictionary(c => (T) (object) c.Essence, c => c.ConflictMode);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string caller = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
        }
    }
}

/*
 * Exposes each editable hotkey as a bindable property that mirrors one gesture in IHotkeysManager.
 * Every setter writes the new gesture through to the manager when it differs from the manager's
 * stored one. It then keeps the value in its own field and raises PropertyChanged. InitKeyGestures
 * copies every gesture from the manager, which fills the fields without writing back, since each
 * value already equals the manager's. The constructor runs it once, and ResetToDefaultExecute runs
 * it again after the manager restores its defaults.
 */
using System;
using Aura.Managers;
using Prism.Commands;

namespace Aura.ViewModels.PreferencesViewModel
{
    public class HotkeysVM: System.ComponentModel.INotifyPropertyChanged
    {
        private readonly IHotkeysManager _hotkeysManager;
        /// <summary>
        /// Resets the manager's hotkeys and re-reads them; PreferencesVM also executes it during
        /// its own reset.
        /// </summary>
        public DelegateCommand ResetToDefaultCommand { get; private set; }

        #region KeyGestures
        /// <summary>
        /// Bound copy of the gesture; the getter returns this field and never asks the manager.
        /// </summary>
        private Gesture _resizeModelKeyGesture;
        public Gesture ResizeModelKeyGesture
        {
            get => _resizeModelKeyGesture;
            set
            {
                // Equals is called on the manager's stored gesture, so that gesture must not be
                // null; an equal value skips the manager write.
                if (!_hotkeysManager.ResizeModelGesture.Equals(value))
                {
                    _hotkeysManager.ResizeModelGesture = value;
                }

                _resizeModelKeyGesture = value;
                // Raised even when the value is unchanged, so a re-read after a reset still
                // refreshes the view.
                OnPropertyChanged();
            }
        }

        private Gesture _cloneModelKeyGesture;
        /// <summary>
        /// Mirrors the manager's CloneModelGesture with the same compare, write-through and notify
        /// steps; InitKeyGestures assigns it first.
        /// </summary>
        public Gesture CloneModelKeyGesture
        {
            get => _cloneModelKeyGesture;
            set
            {
                if (!_hotkeysManager.CloneModelGesture.Equals(value))
                {
                    _hotkeysManager.CloneModelGesture = value;
                }

                _cloneModelKeyGesture = value;
                OnPropertyChanged();
            }
        }

        private Gesture _rotateModelKeyGesture;
        /// <summary>
        /// Mirrors RotateModelGesture; a value set from a binding reaches the manager only when it
        /// differs from the gesture the manager already holds.
        /// </summary>
        public Gesture RotateModelKeyGesture
        {
            get => _rotateModelKeyGesture;

            set
            {
                if (!_hotkeysManager.RotateModelGesture.Equals(value))
                {
                    _hotkeysManager.RotateModelGesture = value;
                }

                _rotateModelKeyGesture = value;
                OnPropertyChanged();
            }
        }

        private Gesture _shiftModelKeyGesture;
        /// <summary>
        /// Mirrors ShiftModelGesture; after any set, the field and the manager hold equal gestures.
        /// </summary>
        public Gesture ShiftModelKeyGesture
        {
            get => _shiftModelKeyGesture;
            set
            {
                if (!_hotkeysManager.ShiftModelGesture.Equals(value))
                {
                    _hotkeysManager.ShiftModelGesture = value;
                }

                _shiftModelKeyGesture = value;
                OnPropertyChanged();
            }
        }

        private Gesture _setLayersKeyGesture;
        /// <summary>
        /// Mirrors SetLayersGesture; its field is null only until InitKeyGestures runs in the
        /// constructor.
        /// </summary>
        public Gesture SetLayersKeyGesture
        {
            get => _setLayersKeyGesture;
            set
            {
                if (!_hotkeysManager.SetLayersGesture.Equals(value))
                {
                    _hotkeysManager.SetLayersGesture = value;
                }

                _setLayersKeyGesture = value;
                OnPropertyChanged();
            }
        }

        private Gesture _generateKeyGesture;
        /// <summary>
        /// Mirrors GenerateGesture; setting a gesture equal to the manager's only updates the field
        /// and raises PropertyChanged.
        /// </summary>
        public Gesture GenerateKeyGesture
        {
            get => _generateKeyGesture;
            set
            {
                if (!_hotkeysManager.GenerateGesture.Equals(value))
                {
                    _hotkeysManager.GenerateGesture = value;
                }

                _generateKeyGesture = value;
                OnPropertyChanged();
            }
        }

        private Gesture _saveCodeToFileKeyGesture;
        /// <summary>
        /// Mirrors SaveCodeToFileGesture; CallerMemberName makes the notified name
        /// "SaveCodeToFileKeyGesture".
        /// </summary>
        public Gesture SaveCodeToFileKeyGesture
        {
            get => _saveCodeToFileKeyGesture;
            set
            {
                if (!_hotkeysManager.SaveCodeToFileGesture.Equals(value))
                {
                    _hotkeysManager.SaveCodeToFileGesture = value;
                }

                _saveCodeToFileKeyGesture = value;
                OnPropertyChanged();
            }
        }

        private Gesture _exitKeyGesture;
        /// <summary>
        /// Mirrors ExitGesture; it is assigned near the end of InitKeyGestures, which is harmless
        /// because no property depends on another.
        /// </summary>
        public Gesture ExitKeyGesture
        {
            get => _exitKeyGesture;
            set
            {
                if (!_hotkeysManager.ExitGesture.Equals(value))
                {
                    _hotkeysManager.ExitGesture = value;
                }

                _exitKeyGesture = value;
                OnPropertyChanged();
            }
        }

        private Gesture _selectAllModelsKeyGesture;
        /// <summary>
        /// Mirrors SelectAllModelsGesture; after ResetToDefaultExecute it shows the manager's
        /// default through InitKeyGestures.
        /// </summary>
        public Gesture SelectAllModelsKeyGesture
        {
            get => _selectAllModelsKeyGesture;
            set
            {
                if (!_hotkeysManager.SelectAllModelsGesture.Equals(value))
                {
                    _hotkeysManager.SelectAllModelsGesture = value;
                }

                _selectAllModelsKeyGesture = value;
                OnPropertyChanged();
            }
        }

        private Gesture _openModelKeyGesture;
        /// <summary>
        /// Mirrors OpenModelGesture; no check against the other gestures is made here, so this
        /// class lets two properties hold equal gestures.
        /// </summary>
        public Gesture OpenModelKeyGesture
        {
            get => _openModelKeyGesture;
            set
            {
                if (!_hotkeysManager.OpenModelGesture.Equals(value))
                {
                    _hotkeysManager.OpenModelGesture = value;
                }

                _openModelKeyGesture = value;
                OnPropertyChanged();
            }
        }

        private Gesture _newProjectKeyGesture;
        /// <summary>
        /// Mirrors NewProjectGesture; a change made in the manager elsewhere shows here only after
        /// InitKeyGestures runs again.
        /// </summary>
        public Gesture NewProjectKeyGesture
        {
            get => _newProjectKeyGesture;
            set
            {
                if (!_hotkeysManager.NewProjectGesture.Equals(value))
                {
                    _hotkeysManager.NewProjectGesture = value;
                }

                _newProjectKeyGesture = value;
                OnPropertyChanged();
            }
        }

        private Gesture _saveProjectKeyGesture;
        /// <summary>
        /// Mirrors SaveProjectGesture with the same write-through setter as the properties above.
        /// </summary>
        public Gesture SaveProjectKeyGesture
        {
            get => _saveProjectKeyGesture;
            set
            {
                if (!_hotkeysManager.SaveProjectGesture.Equals(value))
                {
                    _hotkeysManager.SaveProjectGesture = value;
                }

                _saveProjectKeyGesture = value;
                OnPropertyChanged();
            }
        }

        private Gesture _openProjectKeyGesture;
        /// <summary>
        /// Mirrors OpenProjectGesture; the manager is written before the field and the
        /// notification, so PropertyChanged handlers that read the manager see the new gesture.
        /// </summary>
        public Gesture OpenProjectKeyGesture
        {
            get => _openProjectKeyGesture;
            set
            {
                if (!_hotkeysManager.OpenProjectGesture.Equals(value))
                {
                    _hotkeysManager.OpenProjectGesture = value;
                }

                _openProjectKeyGesture = value;
                OnPropertyChanged();
            }
        }

        private Gesture _plasticsKeyGesture;
        /// <summary>
        /// Mirrors PlasticsGesture; it is set by bindings and by InitKeyGestures on load and on
        /// reset.
        /// </summary>
        public Gesture PlasticsKeyGesture
        {
            get => _plasticsKeyGesture;
            set
            {
                if (!_hotkeysManager.PlasticsGesture.Equals(value))
                {
                    _hotkeysManager.PlasticsGesture = value;
                }

                _plasticsKeyGesture = value;
                OnPropertyChanged();
            }
        }

        private Gesture _fibersKeyGesture;
        /// <summary>
        /// Mirrors FibersGesture; each differing value goes straight to the manager, and this class
        /// has no separate save step.
        /// </summary>
        public Gesture FibersKeyGesture
        {
            get => _fibersKeyGesture;
            set
            {
                if (!_hotkeysManager.FibersGesture.Equals(value))
                {
                    _hotkeysManager.FibersGesture = value;
                }

                _fibersKeyGesture = value;
                OnPropertyChanged();
            }
        }

        private Gesture _printersKeyGesture;
        /// <summary>
        /// Mirrors PrintersGesture; the comparison uses Equals, so whether the manager is written
        /// depends on how Gesture defines equality.
        /// </summary>
        public Gesture PrintersKeyGesture
        {
            get => _printersKeyGesture;
            set
            {
                if (!_hotkeysManager.PrintersGesture.Equals(value))
                {
                    _hotkeysManager.PrintersGesture = value;
                }

                _printersKeyGesture = value;
                OnPropertyChanged();
            }
        }

        private Gesture _profilesKeyGesture;
        /// <summary>
        /// Mirrors ProfilesGesture with the same compare, write-through and notify sequence.
        /// </summary>
        public Gesture ProfilesKeyGesture
        {
            get => _profilesKeyGesture;
            set
            {
                if (!_hotkeysManager.ProfilesGesture.Equals(value))
                {
                    _hotkeysManager.ProfilesGesture = value;
                }

                _profilesKeyGesture = value;
                OnPropertyChanged();
            }
        }

        private Gesture _slicingKeyGesture;
        /// <summary>
        /// Mirrors SlicingGesture; the manager's getter is read on every set to make the
        /// comparison.
        /// </summary>
        public Gesture SlicingKeyGesture
        {
            get => _slicingKeyGesture;
            set
            {
                if (!_hotkeysManager.SlicingGesture.Equals(value))
                {
                    _hotkeysManager.SlicingGesture = value;
                }

                _slicingKeyGesture = value;
                OnPropertyChanged();
            }
        }

        private Gesture _supportKeyGesture;
        /// <summary>
        /// Mirrors SupportGesture; like the others, it is always raised as changed, even when the
        /// manager is left untouched.
        /// </summary>
        public Gesture SupportKeyGesture
        {
            get => _supportKeyGesture;
            set
            {
                if (!_hotkeysManager.SupportGesture.Equals(value))
                {
                    _hotkeysManager.SupportGesture = value;
                }

                _supportKeyGesture = value;
                OnPropertyChanged();
            }
        }

        private Gesture _modelsKeyGesture;
        /// <summary>
        /// Mirrors ModelsGesture; its field holds the value set last, whether it came from a
        /// binding or from the manager.
        /// </summary>
        public Gesture ModelsKeyGesture
        {
            get => _modelsKeyGesture;
            set
            {
                if (!_hotkeysManager.ModelsGesture.Equals(value))
                {
                    _hotkeysManager.ModelsGesture = value;
                }

                _modelsKeyGesture = value;
                OnPropertyChanged();
            }
        }

        private Gesture _removeModelKeyGesture;
        /// <summary>
        /// Mirrors RemoveModelGesture; InitKeyGestures assigns it right after ExitKeyGesture.
        /// </summary>
        public Gesture RemoveModelKeyGesture
        {
            get => _removeModelKeyGesture;
            set
            {
                if (!_hotkeysManager.RemoveModelGesture.Equals(value))
                {
                    _hotkeysManager.RemoveModelGesture = value;
                }

                _removeModelKeyGesture = value;
                OnPropertyChanged();
            }
        }

        private Gesture _openGCodeKeyGesture;
        /// <summary>
        /// Mirrors OpenGCodeGesture; it is the last property InitKeyGestures assigns.
        /// </summary>
        public Gesture OpenGCodeKeyGesture
        {
            get => _openGCodeKeyGesture;
            set
            {
                if (!_hotkeysManager.OpenGCodeGesture.Equals(value))
                {
                    _hotkeysManager.OpenGCodeGesture = value;
                }

                _openGCodeKeyGesture = value;
                OnPropertyChanged();
            }
        }

        #endregion

        public HotkeysVM(IHotkeysManager hotkeysManager)
        {
            // _hotkeysManager must be set before InitKeyGestures, because every setter reads the
            // manager.
            _hotkeysManager = hotkeysManager;

            ResetToDefaultCommand = new DelegateCommand(ResetToDefaultExecute, () => true);

            InitKeyGestures();
        }

        /// <summary>
        /// Each assignment equals the manager's own value, so nothing is written back; only the
        /// fields fill and the notifications fire.
        /// </summary>
        private void InitKeyGestures()
        {
            CloneModelKeyGesture = _hotkeysManager.CloneModelGesture;
            ResizeModelKeyGesture = _hotkeysManager.ResizeModelGesture;
            RotateModelKeyGesture = _hotkeysManager.RotateModelGesture;
            ShiftModelKeyGesture = _hotkeysManager.ShiftModelGesture;
            SetLayersKeyGesture = _hotkeysManager.SetLayersGesture;
            GenerateKeyGesture = _hotkeysManager.GenerateGesture;
            SaveCodeToFileKeyGesture = _hotkeysManager.SaveCodeToFileGesture;
            SelectAllModelsKeyGesture = _hotkeysManager.SelectAllModelsGesture;
            OpenModelKeyGesture = _hotkeysManager.OpenModelGesture;
            NewProjectKeyGesture = _hotkeysManager.NewProjectGesture;
            SaveProjectKeyGesture = _hotkeysManager.SaveProjectGesture;
            OpenProjectKeyGesture = _hotkeysManager.OpenProjectGesture;
            PlasticsKeyGesture = _hotkeysManager.PlasticsGesture;
            FibersKeyGesture = _hotkeysManager.FibersGesture;
            PrintersKeyGesture = _hotkeysManager.PrintersGesture;
            ProfilesKeyGesture = _hotkeysManager.ProfilesGesture;
            SlicingKeyGesture = _hotkeysManager.SlicingGesture;
            SupportKeyGesture = _hotkeysManager.SupportGesture;
            ModelsKeyGesture = _hotkeysManager.ModelsGesture;
            ExitKeyGesture = _hotkeysManager.ExitGesture;
            RemoveModelKeyGesture = _hotkeysManager.RemoveModelGesture;
            OpenGCodeKeyGesture = _hotkeysManager.OpenGCodeGesture;
        }

        private void ResetToDefaultExecute()
        {
            // The manager reset must come first so that InitKeyGestures reads the defaults rather
            // than the old gestures.
            _hotkeysManager.ResetHotkeysToDefault();
            InitKeyGestures();
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string caller = null)
        {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(caller));
        }
    }
}

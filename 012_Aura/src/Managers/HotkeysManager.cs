/*
 * Holds one Gesture per application command and mirrors each one into the
 * Properties.Hotkeys.Default settings store. The constructor runs InitGestures, which copies every
 * stored value into the matching property. Each property setter updates its backing field, writes
 * the same value to the store and saves it at once. ResetHotkeysToDefault resets the store, saves
 * it and reruns InitGestures so the fields again match the store. Getters return only the fields,
 * so a change made directly on the store is not seen here until InitGestures runs again.
 */
using Aura.Properties;

namespace Aura.Managers
{
    /// <summary>
    /// Every gesture property follows the same pattern of field, store write and Save. Adding a
    /// command takes a field, a property, a matching member on Properties.Hotkeys.Default and a
    /// line in InitGestures, or the new property is never loaded.
    /// </summary>
    public class HotkeysManager : IHotkeysManager
    {
        /// <summary>
        /// Backing field for ResizeModelGesture; only its setter assigns it, so it holds the last
        /// value written to the store by this instance.
        /// </summary>
        private Gesture _resizeModelGesture;
        /// <summary>
        /// The getter never reads the store, so it returns whatever the last set or InitGestures
        /// left.
        /// </summary>
        public Gesture ResizeModelGesture
        {
            get => _resizeModelGesture;
            set
            {
                // The field is assigned before the store, so the getter already returns the new
                // gesture even if the store write or Save throws.
                _resizeModelGesture = value;
                // No null or duplicate check is made: a null value, or a gesture already bound to
                // another command, is stored and saved as given.
                Properties.Hotkeys.Default.ResizeModelGesture = value;
                // Saving inside the setter persists each change immediately, so callers need no
                // separate save step.
                Properties.Hotkeys.Default.Save();
            }
        }

        private Gesture _cloneModelGesture;
        public Gesture CloneModelGesture
        {
            get => _cloneModelGesture;
            set
            {
                _cloneModelGesture = value;
                Properties.Hotkeys.Default.CloneModelGesture = value;
                Properties.Hotkeys.Default.Save();
            }
        }

        private Gesture _shiftModelGesture;
        public Gesture ShiftModelGesture
        {
            get => _shiftModelGesture;
            set
            {
                _shiftModelGesture = value;
                Properties.Hotkeys.Default.ShiftModelGesture = value;
                Properties.Hotkeys.Default.Save();
            }
        }

        private Gesture _rotateModelGesture;
        public Gesture RotateModelGesture
        {
            get => _rotateModelGesture;
            set
            {
                _rotateModelGesture = value;
                Properties.Hotkeys.Default.RotateModelGesture = value;
                Properties.Hotkeys.Default.Save();
            }
        }

        private Gesture _setLayersGesture;
        public Gesture SetLayersGesture
        {
            get => _setLayersGesture;
            set
            {
                _setLayersGesture = value;
                Properties.Hotkeys.Default.SetLayersGesture = value;
                Properties.Hotkeys.Default.Save();
            }
        }

        private Gesture _generateGesture;
        public Gesture GenerateGesture
        {
            get => _generateGesture;
            set
            {
                _generateGesture = value;
                Properties.Hotkeys.Default.GenerateGesture = value;
                Properties.Hotkeys.Default.Save();
            }
        }

        private Gesture _saveCodeToFileGesture;
        public Gesture SaveCodeToFileGesture
        {
            get => _saveCodeToFileGesture;
            set
            {
                _saveCodeToFileGesture = value;
                Properties.Hotkeys.Default.SaveCodeToFileGesture = value;
                Properties.Hotkeys.Default.Save();
            }
        }

        private Gesture _exitGesture;
        public Gesture ExitGesture
        {
            get => _exitGesture;
            set
            {
                _exitGesture = value;
                Properties.Hotkeys.Default.ExitGesture = value;
                Properties.Hotkeys.Default.Save();
            }
        }

        private Gesture _selectAllModelsGesture;
        public Gesture SelectAllModelsGesture
        {
            get => _selectAllModelsGesture;
            set
            {
                _selectAllModelsGesture = value;
                Properties.Hotkeys.Default.SelectAllModelsGesture = value;
                Properties.Hotkeys.Default.Save();
            }
        }

        private Gesture _openModelGesture;
        public Gesture OpenModelGesture
        {
            get => _openModelGesture;
            set
            {
                _openModelGesture = value;
                Properties.Hotkeys.Default.OpenModelGesture = value;
                Properties.Hotkeys.Default.Save();
            }
        }
        
        /// <summary>
        /// Declared between OpenModelGesture and NewProjectGesture but loaded last in InitGestures.
        /// Each property writes only its own field and store entry, so that order does not change
        /// the result.
        /// </summary>
        private Gesture _openGCodeGesture;
        public Gesture OpenGCodeGesture
        {
            get => _openGCodeGesture;
            set
            {
                _openGCodeGesture = value;
                Properties.Hotkeys.Default.OpenGCodeGesture = value;
                Properties.Hotkeys.Default.Save();
            }
        }

        private Gesture _newProjectGesture;
        public Gesture NewProjectGesture
        {
            get => _newProjectGesture;
            set
            {
                _newProjectGesture = value;
                Properties.Hotkeys.Default.NewProjectGesture = value;
                Properties.Hotkeys.Default.Save();
            }
        }

        private Gesture _saveProjectGesture;
        public Gesture SaveProjectGesture
        {
            get => _saveProjectGesture;
            set
            {
                _saveProjectGesture = value;
                Properties.Hotkeys.Default.SaveProjectGesture = value;
                Properties.Hotkeys.Default.Save();
            }
        }

        private Gesture _openProjectGesture;
        public Gesture OpenProjectGesture
        {
            get => _openProjectGesture;
            set
            {
                _openProjectGesture = value;
                Properties.Hotkeys.Default.OpenProjectGesture = value;
                Properties.Hotkeys.Default.Save();
            }
        }

        private Gesture _plasticsGesture;
        public Gesture PlasticsGesture
        {
            get => _plasticsGesture;
            set
            {
                _plasticsGesture = value;
                Properties.Hotkeys.Default.PlasticsGesture = value;
                Properties.Hotkeys.Default.Save();
            }
        }

        private Gesture _fibersGesture;
        public Gesture FibersGesture
        {
            get => _fibersGesture;
            set
            {
                _fibersGesture = value;
                Properties.Hotkeys.Default.FibersGesture = value;
                Properties.Hotkeys.Default.Save();
            }
        }

        private Gesture _printersGesture;
        public Gesture PrintersGesture
        {
            get => _printersGesture;
            set
            {
                _printersGesture = value;
                Properties.Hotkeys.Default.PrintersGesture = value;
                Properties.Hotkeys.Default.Save();
            }
        }

        private Gesture _profilesGesture;
        public Gesture ProfilesGesture
        {
            get => _profilesGesture;
            set
            {
                _profilesGesture = value;
                Properties.Hotkeys.Default.ProfilesGesture = value;
                Properties.Hotkeys.Default.Save();
            }
        }

        private Gesture _slicingGesture;
        public Gesture SlicingGesture
        {
            get => _slicingGesture;
            set
            {
                _slicingGesture = value;
                Properties.Hotkeys.Default.SlicingGesture = value;
                Properties.Hotkeys.Default.Save();
            }
        }

        private Gesture _supportGesture;
        public Gesture SupportGesture
        {
            get => _supportGesture;
            set
            {
                _supportGesture = value;
                Properties.Hotkeys.Default.SupportGesture = value;
                Properties.Hotkeys.Default.Save();
            }
        }

        private Gesture _modelsGesture;
        public Gesture ModelsGesture
        {
            get => _modelsGesture;
            set
            {
                _modelsGesture = value;
                Properties.Hotkeys.Default.ModelsGesture = value;
                Properties.Hotkeys.Default.Save();
            }
        }

        /// <summary>
        /// Like every other property, its stored value is read back into the field only by
        /// InitGestures, at construction or after ResetHotkeysToDefault.
        /// </summary>
        private Gesture _removeModelGesture;
        public Gesture RemoveModelGesture
        {
            get => _removeModelGesture;
            set
            {
                _removeModelGesture = value;
                Properties.Hotkeys.Default.RemoveModelGesture = value;
                Properties.Hotkeys.Default.Save();
            }
        }

        /// <summary>
        /// Reset must come before InitGestures so the reads there see the reset values. Without the
        /// InitGestures call, the fields would keep the old gestures while the store held the reset
        /// ones.
        /// </summary>
        public void ResetHotkeysToDefault()
        {
            // Reset acts on the store only; the backing fields still hold the previous gestures at
            // this point.
            Properties.Hotkeys.Default.Reset();
            // Persists the reset values before the fields are refreshed.
            Properties.Hotkeys.Default.Save();
            // Reloads every property from the store so the getters return the reset gestures.
            InitGestures();
        }

        /// <summary>
        /// Copies all 22 stored gestures into the properties. It assigns through the public
        /// setters, so each line also writes the value back to the store and calls Save. One run
        /// therefore saves the store 22 times, each time with the value just read from it.
        /// </summary>
        private void InitGestures()
        {
            ResizeModelGesture = Properties.Hotkeys.Default.ResizeModelGesture;
            CloneModelGesture = Properties.Hotkeys.Default.CloneModelGesture;
            RotateModelGesture = Properties.Hotkeys.Default.RotateModelGesture;
            ShiftModelGesture = Properties.Hotkeys.Default.ShiftModelGesture;
            SetLayersGesture = Properties.Hotkeys.Default.SetLayersGesture;
            GenerateGesture = Properties.Hotkeys.Default.GenerateGesture;
            SaveCodeToFileGesture = Properties.Hotkeys.Default.SaveCodeToFileGesture;
            ExitGesture = Properties.Hotkeys.Default.ExitGesture;
            SelectAllModelsGesture = Properties.Hotkeys.Default.SelectAllModelsGesture;
            OpenModelGesture = Properties.Hotkeys.Default.OpenModelGesture;
            NewProjectGesture = Properties.Hotkeys.Default.NewProjectGesture;
            SaveProjectGesture = Properties.Hotkeys.Default.SaveProjectGesture;
            OpenProjectGesture = Properties.Hotkeys.Default.OpenProjectGesture;
            PlasticsGesture = Properties.Hotkeys.Default.PlasticsGesture;
            FibersGesture = Properties.Hotkeys.Default.FibersGesture;
            PrintersGesture = Properties.Hotkeys.Default.PrintersGesture;
            ProfilesGesture = Properties.Hotkeys.Default.ProfilesGesture;
            SlicingGesture = Properties.Hotkeys.Default.SlicingGesture;
            SupportGesture = Properties.Hotkeys.Default.SupportGesture;
            ModelsGesture = Properties.Hotkeys.Default.ModelsGesture;
            RemoveModelGesture = Properties.Hotkeys.Default.RemoveModelGesture;
            OpenGCodeGesture = Properties.Hotkeys.Default.OpenGCodeGesture;
        }

        /// <summary>
        /// Loading in the constructor means a new instance starts with the saved bindings rather
        /// than unset fields.
        /// </summary>
        public HotkeysManager()
        {
            // Nothing here catches errors, so an exception from reading, writing or saving the
            // store propagates out of the constructor.
            InitGestures();
        }
    }
}

/*
 * Holds the toolbar state for a 3D viewport and forwards it to the viewport and model managers
 * passed to the constructor. Six navigation and editing flags (magnifier, zoom window, zoom, pan,
 * rotate, drawing) form an exclusive group: setting any one first clears the others through their
 * own setters, then pushes the chosen mode to the viewport manager. Mask mode is sent to the model
 * manager. The layup flag flows the other way, copied from the model manager's change
 * notifications. Each command forwards straight to a viewport operation and can always execute.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Aura.Managers;
using Aura.Managers.Model;
using Unity;
using devDept.Eyeshot;
using Prism.Commands;

using Aura.CORE.Enums;

namespace Aura.ViewModels
{
    public class ToolBarVM : INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// The setters keep at most one of the six mode flags true, so assign through the
        /// properties. Writing a field directly skips both the exclusivity and the manager call.
        /// </summary>
        private bool _showLabels;
        private bool _showTriangles;
        private bool _isMagnifierMode;
        private bool _isZoomWindowMode;
        private bool _isZoomMode;
        private bool _isShiftMode;
        private bool _isRotateMode;
        private bool _isDrawningMode;
        private bool _isMaskModeEnabled;

        private bool _isLayupRuleMode;
        private bool _isCodeViewerMode;

        private readonly ModelManager _modelManager;
        private readonly AuraViewportManager _auraViewportManager;
        #endregion

        #region Properties
        public bool ShowLabels
        {
            get
            {
                return _showLabels;
            }
            // Only stores the value and notifies. The viewport sees it only when ShowLabelCommand
            // executes.
            set
            {
                _showLabels = value;
                OnPropertyChanged();
            }
        }

        public bool ShowTriangles
        {
            get
            {
                return _showTriangles;
            }
            set
            {
                _showTriangles = value;
                OnPropertyChanged();
            }
        }

        public bool IsMagnifierMode
        {
            get
            {
                return _isMagnifierMode;
            }
            set
            {
                // Assigning the current value returns early, so neither the manager nor any
                // listener hears of a no-op.
                if (value == _isMagnifierMode)
                    return;

                // Each cleared mode goes through its own setter, which calls SetActionMode(None),
                // or SetDrawningMode(false) for drawing, and notifies. This has to happen before
                // the call below, or a later None would overwrite the new mode.
                if (IsZoomWindowMode)
                    IsZoomWindowMode = false;
                if (IsZoomMode)
                    IsZoomMode = false;
                if (IsShiftMode)
                    IsShiftMode = false;
                if (IsRotateMode)
                    IsRotateMode = false;
                if (IsDrawningMode)
                    IsDrawningMode = false;

                // The field is assigned only after the others are cleared, so a cleared setter
                // that checks IsMagnifierMode still reads false and does not recurse back here.
                // Example: with zoom on and magnifier set to true, IsZoomMode=false calls
                // SetActionMode(None), and then SetActionMode(Magnifier) runs.
                _isMagnifierMode = value;
                // Setting false also ends in None, which leaves no action mode active.
                _auraViewportManager.SetActionMode(value ? actionType.Magnifier : actionType.None);
                OnPropertyChanged();
            }
        }

        public bool IsZoomWindowMode
        {
            get
            {
                return _isZoomWindowMode;
            }
            set
            {
                if (value == _isZoomWindowMode)
                    return;

                if (IsMagnifierMode)
                    IsMagnifierMode = false;
                if (IsZoomMode)
                    IsZoomMode = false;
                if (IsShiftMode)
                    IsShiftMode = false;
                if (IsRotateMode)
                    IsRotateMode = false;
                if (IsDrawningMode)
                    IsDrawningMode = false;

                _isZoomWindowMode = value;
                _auraViewportManager.SetActionMode(value ? actionType.ZoomWindow : actionType.None);
                OnPropertyChanged();
            }
        }

        public bool IsZoomMode
        {
            get
            {
                return _isZoomMode;
            }
            set
            {
                if (value == _isZoomMode)
                    return;

                if (IsMagnifierMode)
                    IsMagnifierMode = false;
                if (IsZoomWindowMode)
                    IsZoomWindowMode = false;
                if (IsShiftMode)
                    IsShiftMode = false;
                if (IsRotateMode)
                    IsRotateMode = false;
                if (IsDrawningMode)
                    IsDrawningMode = false;

                _isZoomMode = value;
                _auraViewportManager.SetActionMode(value ? actionType.Zoom : actionType.None);
                OnPropertyChanged();
            }
        }

        public bool IsShiftMode
        {
            get
            {
                return _isShiftMode;
            }
            set
            {
                if (value == _isShiftMode)
                    return;

                if (IsMagnifierMode)
                    IsMagnifierMode = false;
                if (IsZoomWindowMode)
                    IsZoomWindowMode = false;
                if (IsZoomMode)
                    IsZoomMode = false;
                if (IsRotateMode)
                    IsRotateMode = false;
                if (IsDrawningMode)
                    IsDrawningMode = false;

                _isShiftMode = value;
                // Shift mode maps to the viewport's Pan action.
                _auraViewportManager.SetActionMode(value ? actionType.Pan : actionType.None);
                OnPropertyChanged();
            }
        }

        public bool IsRotateMode
        {
            get
            {
                return _isRotateMode;
            }
            set
            {
                if (value == _isRotateMode)
                    return;

                if (IsMagnifierMode)
                    IsMagnifierMode = false;
                if (IsZoomWindowMode)
                    IsZoomWindowMode = false;
                if (IsZoomMode)
                    IsZoomMode = false;
                if (IsShiftMode)
                    IsShiftMode = false;
                if (IsDrawningMode)
                    IsDrawningMode = false;

                _isRotateMode = value;
                _auraViewportManager.SetActionMode(value ? actionType.Rotate : actionType.None);
                OnPropertyChanged();
            }
        }


        public bool IsDrawningMode
        {
            get
            {
                return _isDrawningMode;
            }
            set
            {
                if (value == _isDrawningMode)
                    return;

                if (IsMagnifierMode)
                    IsMagnifierMode = false;
                if (IsZoomWindowMode)
                    IsZoomWindowMode = false;
                if (IsZoomMode)
                    IsZoomMode = false;
                if (IsShiftMode)
                    IsShiftMode = false;
                if (IsRotateMode)
                    IsRotateMode = false;

                // Drawing uses its own manager switch instead of an action type. Leaving drawing
                // for another mode calls SetDrawningMode(false) before that mode's SetActionMode.
                _isDrawningMode = value;
                _auraViewportManager.SetDrawningMode(_isDrawningMode);
                OnPropertyChanged();
            }
        }

        public bool IsMaskModeEnabled
        {
            get
            {
                return _isMaskModeEnabled;
            }
            set
            {
                // There is no equality guard, so every assignment, even of the same value, calls
                // SetMode again. True selects Mask and false selects Full.
                _isMaskModeEnabled = value;
                _modelManager.SetMode(_isMaskModeEnabled ? MaskMode.Mask : MaskMode.Full);
                OnPropertyChanged();
            }
        }

        public DelegateCommand PrevViewCommand { get; }
        public DelegateCommand NextViewCommand { get; }
        public DelegateCommand ResetViewCommand { get; }
        public DelegateCommand ZoomFitCommand { get; }
        public DelegateCommand ShowLabelCommand { get; }
        public DelegateCommand ChangeDisplayModeCommand { get; }
        #endregion

        #region Constructor
        internal ToolBarVM(ModelManager modelManager, AuraViewportManager auraViewportManager)
        {
            _modelManager = modelManager;
            _auraViewportManager = auraViewportManager;
            // Copies the model manager's IsLayupMode into IsLayupRuleMode whenever that property
            // is reported changed. The handler matches by property name and ignores every other
            // notification.
            _modelManager.PropertyChanged += (_, args) =>
            {
                if (args.PropertyName == nameof(_modelManager.IsLayupMode))
                {
                    IsLayupRuleMode = _modelManager.IsLayupMode;
                }
            };

            // Each can-execute delegate returns true, so these commands are never disabled.
            PrevViewCommand = new DelegateCommand(_auraViewportManager.PrevView, () => { return true; });
            NextViewCommand = new DelegateCommand(_auraViewportManager.NextView, () => { return true; });
            ResetViewCommand = new DelegateCommand(() => { _auraViewportManager.CameraTo3D(null); }, () => { return true; });
            ZoomFitCommand = new DelegateCommand(_auraViewportManager.ZoomFit, () => { return true; });
            // Passes ShowLabels as it stands when the command runs, because the property setter
            // itself never touches the viewport.
            ShowLabelCommand = new DelegateCommand(() => { _auraViewportManager.SetVisibilityForLabels(ShowLabels); }, () => { return true; });
            ChangeDisplayModeCommand = new DelegateCommand(() => { _auraViewportManager.ChangeDisplayMode(); }, () => { return true; });
        }
        #endregion

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Set by the model manager subscription in the constructor. It notifies on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        public bool IsLayupRuleMode
        {
            get { return _isLayupRuleMode; }
            set
            {
               _isLayupRuleMode = value;
                OnPropertyChanged();
            }
        }

        public bool IsCodeViewerMode
        {
            get { return _isCodeViewerMode; }
            set
            {
                // Any assignment, true or false, first turns rotate mode off, which also resets
                // the viewport action mode to None. The other modes are left as they are.
                if (IsRotateMode) IsRotateMode = false;
                _isCodeViewerMode = value;
                OnPropertyChanged();
            }
        }
    }
}

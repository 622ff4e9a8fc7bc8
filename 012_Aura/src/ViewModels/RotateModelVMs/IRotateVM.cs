/*
 * Rotation cancel modes and a rotation view model contract with load and unload hooks, an apply
 * check and a reset query by entity count.
 */
using System.ComponentModel;

namespace Aura.ViewModels.RotateModelVMs
{
    public enum CancelRotationMode {  RESET, CANCEL }

    public interface IRotateVM: INotifyPropertyChanged
    {
        bool NeedToApplyOnUnload { get; }

        bool NeedToResetPosition(int countEntities);

        void OnLoad();

        void OnUnload();

        bool ApplyCanExecute();        
    }

}

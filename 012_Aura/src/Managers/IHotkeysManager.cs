/*
 * Declares what a hotkeys manager must supply: twenty-two read-write Gesture properties and one
 * reset method. The interface declares no change event, so a caller that assigns a gesture or
 * resets them must itself refresh anything bound to the old values.
 */
namespace Aura.Managers
{
    /// <summary>
    /// The user's hotkeys, one gesture per command, and their reset to the defaults.
    /// </summary>
    public interface IHotkeysManager
    {
        Gesture ResizeModelGesture { get; set; }
        Gesture CloneModelGesture { get; set; }
        Gesture ShiftModelGesture { get; set; }
        Gesture RotateModelGesture { get; set; }
        Gesture SetLayersGesture { get; set; }
        Gesture GenerateGesture { get; set; }
        Gesture SaveCodeToFileGesture { get; set; }
        Gesture ExitGesture { get; set; }
        Gesture SelectAllModelsGesture { get; set; }
        Gesture OpenModelGesture { get; set; }
        Gesture OpenGCodeGesture { get; set; }
        Gesture NewProjectGesture { get; set; }
        Gesture SaveProjectGesture { get; set; }
        Gesture OpenProjectGesture { get; set; }
        Gesture PlasticsGesture { get; set; }
        Gesture FibersGesture { get; set; }
        Gesture PrintersGesture { get; set; }
        Gesture ProfilesGesture { get; set; }
        Gesture SlicingGesture { get; set; }
        Gesture SupportGesture { get; set; }
        Gesture ModelsGesture { get; set; }
        Gesture RemoveModelGesture { get; set; }

        /// <summary>
        /// The default gestures come from the implementation, not from this contract. Callers
        /// holding earlier gesture values should read the properties again after calling this.
        /// </summary>
        void ResetHotkeysToDefault();
    }
}

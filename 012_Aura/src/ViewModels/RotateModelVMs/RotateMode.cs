/*
 * The three rotation modes: by angles, by face, or manual.
 */
namespace Aura.ViewModels.RotateModelVMs
{
    public enum RotateMode
    {
        ANGLES,
        BYFACE,
        MANUAL
    }    
}

/*
 * Coordinate modes, with Absolute as 0 and Relative as 1.
 */
namespace Aura.Models.Enums
{
    public enum CoordinateMode
    {
        Absolute,
        Relative,
    }
}

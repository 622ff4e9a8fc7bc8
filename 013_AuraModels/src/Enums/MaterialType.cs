/*
 * Material kinds, with PLASTIC as 0 and FIBER as 1.
 */
namespace Aura.Models.Enums
{
    public enum MaterialType
    {
        PLASTIC,
        FIBER,
    }
}

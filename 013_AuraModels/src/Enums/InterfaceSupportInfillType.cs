/*
 * Interface support infill patterns; ZIGZAG, at 0, is the only member.
 */
namespace Aura.Models.Enums
{
    public enum InterfaceSupportInfillType
    {
        ZIGZAG,
    }
}

/*
 * A single license category; the values are powers of two but the code assigns only one at a time.
 */
namespace LM.Enums
{
    public enum EditionFlag
    {
        NONE = 0,
        OPEN_FREE = 1,
        DEVELOPER = 2,
        DISTRIBUTOR = 4,
        LEGACY = 8,
        TRIAL = 16,
    }
}

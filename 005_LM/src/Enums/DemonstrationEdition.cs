/*
 * Levels that developer and distributor licenses can preview; each level includes the lower ones.
 */
namespace LM.Enums
{
    public enum DemonstrationEdition
    {
        NEAT = 0,
        EXT = 1,
        OPEN = 2
    }
}

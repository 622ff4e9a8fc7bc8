/*
 * Bit flags for unlocked editions; values combine, and NONE means none are granted.
 */
namespace LM.Enums
{
    using System;

    [Flags]
    public enum Edition
    {
        NONE = 0,
        NEAT = 1,
        EXT = 2,
        OPEN = 4,
    }
}

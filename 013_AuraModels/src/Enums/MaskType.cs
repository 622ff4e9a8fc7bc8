using System;

namespace Aura.Models.Enums
{
    /// <summary>
    /// Used as flags (settings name the mask types they apply to, e.g. INTERNAL_MASK | FULL_MASK),
    /// and stored as an integer whose default is 4, INTERNAL_MASK.
    /// </summary>
    [Flags]
    public enum MaskType
    {
        SUPPORT_BLOCKER = 1,
        SUPPORT_ENFORCER = 2,
        INTERNAL_MASK = 4,
        FULL_MASK = 8,
    }
}

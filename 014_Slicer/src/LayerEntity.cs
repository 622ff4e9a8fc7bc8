using System;

namespace Slicer
{
    /// <summary>
    /// What a layer of a model holds, as the layer data of SlicerHelper marks it.
    /// </summary>
    [Flags]
    public enum LayerEntity
    {
        NONE = 0,
        INSET0 = 1,
        INSET_XP = 2,
        INFILL_P = 4,
        SUPPORT_THICK = 8,
        FIBER = 16,
        MACRO = 32,
        /// <summary>
        /// The model outline of a support layer was changed (united with other outlines), so the
        /// support steps read its united model instead of the original one.
        /// </summary>
        MODEL_POLYS_CHANGED = 64
    }
}

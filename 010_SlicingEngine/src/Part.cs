/*
 * Describes a part to slice: its mesh, its layup rules and its mask meshes, with a flag for
 * enabling the layup data and another for the mask data.
 */
using System.Collections.Generic;
using SettingsDB.Enums;
using SettingsDB.Settings;
using Slicer;

namespace SlicingEngine
{
    public class Part
    {
        public Mesh Mesh { get; set; } = default!;
        public List<LayupRule> LayupRules { get; set; } = default!;
        public List<MaskPart> MaskData { get; set; } = default!;
        public bool EnableLayupData { get; set; }
        public bool EnableMaskData { get; set; }
    }

    /// <summary>
    /// Pairs a mask mesh with its rule and an integer priority.
    /// </summary>
    public class MaskPart
    {
        public Mesh Mesh { get; set; } = default!;
        public int Priority { get; set; }
        public MaskRule MaskRule { get; set; } = default!;
    }
}

/*
 * Bundles the print elements of one island of a layer, grouped by kind in settable lists, with the
 * outer contour and full-island geometry given to the constructor. The lists are not created here
 * and stay null until a caller assigns them. The query methods only read them.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Aura.Engine.Util;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using MSClipperLib;

namespace LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland
{
    [ExcludeFromCodeCoverage]
    public class PrintIsland : IPrintIsland
    {
        public List<IInset0Plastic> Insets0Plastic { get; set; }
        public List<IInsetXPlastic> InsetsXPlastic { get; set; }
        public List<IInsetXFiber> InsetsXFiber { get; set; }
        public List<ISolidInfill> SolidInfills { get; set; }
        public List<IFiberInfill> FiberInfill { get; set; }
        public List<IMicroInfill> MicroInfill { get; set; }
        public List<IOverhangMicroInfill> OverhangMicroInfill { get; set; }
        public List<IOverhangSolidInfill> OverhangSolidInfill { get; set; }
        public List<IMicroInfill> SolidMicroInfills { get; set; }
        public List<ICellularInfill> CellularInfills { get; set; }

        private readonly List<List<IntPoint>> Outer;
        private readonly List<List<IntPoint>> FullIsland;
        public PrintIsland(List<List<IntPoint>> outers, List<List<IntPoint>> fullIsland)
        {
            Outer = outers;
            FullIsland = fullIsland;
        }

        /// <summary>
        /// Returns the list passed to the constructor, not a copy, so changes made by a caller
        /// affect this island.
        /// </summary>
        public List<List<IntPoint>> GetOuter()
        {
            return Outer;
        }

        public List<List<IntPoint>> GetFullIsland()
        {
            return FullIsland;
        }

        /// <summary>
        /// Insets0Plastic counts only when it is null, not when it is empty. The two overhang lists
        /// are not checked.
        /// </summary>
        public bool IsEmpty()
        {
            return
                Insets0Plastic == null &&
                !InsetsXPlastic.TrueAny() &&
                !InsetsXFiber.TrueAny() &&
                !SolidInfills.TrueAny() &&
                !MicroInfill.TrueAny() &&
                !SolidMicroInfills.TrueAny() &&
                !CellularInfills.TrueAny() &&
                !FiberInfill.TrueAny();
        }

        /// <summary>
        /// Reinforced means fiber here: true when fiber insets are present, while
        /// HasReinforcedInfills checks the fiber infill list in the same way.
        /// </summary>
        public bool HasReinforcedInsets()
        {
            return InsetsXFiber.TrueAny();
        }

        public bool HasReinforcedInfills()
        {
            return FiberInfill.TrueAny();
        }
    }
}

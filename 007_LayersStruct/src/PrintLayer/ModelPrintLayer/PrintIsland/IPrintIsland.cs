/*
 * Describes one island of a model layer: its outer contour, its full contour independent of print
 * entities, and a settable list for each inset, infill and micro-infill kind. Emptiness and
 * reinforced checks are asked here for one island and on IModelPrintLayer for a whole layer.
 */
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using MSClipperLib;
using Aura.Engine.PostProcessor.Blocks;
using System.Collections.Generic;

namespace LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland
{
    public interface IPrintIsland
    {
        List<List<IntPoint>> GetOuter();

        List<List<IntPoint>> GetFullIsland(); // independent from printing entities

        // Insets
        List<IInset0Plastic> Insets0Plastic { get; set; }
        /// <summary>
        /// MicroInfill and SolidMicroInfills share the IMicroInfill type, so only the list a value
        /// sits in tells them apart.
        /// </summary>
        List<IMicroInfill> MicroInfill { get; set; }
        List<IOverhangMicroInfill> OverhangMicroInfill { get; set; }
        List<IOverhangSolidInfill> OverhangSolidInfill { get; set; }
        List<IInsetXPlastic> InsetsXPlastic { get; set; }

        // InsetsX.
        List<IInsetXFiber> InsetsXFiber { get; set; }

        // Infill.
        List<ISolidInfill> SolidInfills { get; set; }
        List<IMicroInfill> SolidMicroInfills { get; set; }
        List<ICellularInfill> CellularInfills { get; set; }
        List<IFiberInfill> FiberInfill { get; set; }

        bool IsEmpty();

        bool HasReinforcedInsets();
        bool HasReinforcedInfills();
    }
}

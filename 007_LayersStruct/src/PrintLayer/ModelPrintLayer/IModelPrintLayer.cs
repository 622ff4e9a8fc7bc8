/*
 * Holds a layer's print islands and its absolute Z, and answers whether the layer is empty or has
 * reinforced insets or infills.
 */
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using System.Collections.Generic;

namespace LayersStruct.PrintLayer.ModelPrintLayer
{
    public interface IModelPrintLayer
    {
        // Model entities.
        List<IPrintIsland> Islands { get; set; }

        // Общая инфомрация.
        int AbsoluteZUM { get; }

        bool IsEmpty();

        bool HasReinforcedInsets();
        bool HasReinforcedInfills();
    }
}

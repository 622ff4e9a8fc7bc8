/*
 * Reports whether any model in the layer has reinforced insets or infills, returning false when
 * TrueAny finds no models.
 */
using System.Linq;
using Aura.Engine.Util;
using LayersStruct.PrintLayer.ModelPrintLayer;

namespace LayersStruct.PrintLayer
{
    public partial class PrintLayer
    {
        public bool HasReinforcedInsets()
        {
            if (!Models.TrueAny())
                return false;

            return Models.Count(p => p.HasReinforcedInsets()) > 0;
        }

        public bool HasReinforcedInfills()
        {
            if (!Models.TrueAny())
                return false;

            return Models.Count(p => p.HasReinforcedInfills()) > 0;
        }
    }
}

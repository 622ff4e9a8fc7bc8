/*
 * Produces grid infill for an ICellularInfillProducer caller by forwarding each request straight
 * to the injected helper's grid routine, adding no logic of its own.
 */
using System.Collections.Generic;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.GeometryBasics.InfillHelper;
using MSClipperLib;
using System.Diagnostics.CodeAnalysis;

namespace EntityFiller {
    /// <summary>
    /// Code coverage tools leave this class out of their counts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class CellularInfillProducerGrid : ICellularInfillProducer {
        private readonly InfillHelperPlastic infillHelper;
        public CellularInfillProducerGrid(InfillHelperPlastic infillHelper) {
            this.infillHelper = infillHelper;
        }

        public List<List<Segment>> GetInfills(List<List<List<IntPoint>>> area, int ewUM, int infillPercent, double startingAngle, int extendIntoPerimeter) {
            // Arguments keep their order and values, and the helper's result is returned directly.
            return this.infillHelper.GetGridInfill(area, ewUM, infillPercent, startingAngle, extendIntoPerimeter);
        }
    }
}

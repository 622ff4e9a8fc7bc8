/*
 * Produces concentric infill for any ICellularInfillProducer caller by passing each request, with
 * all five arguments unchanged, to the stored helper's concentric routine.
 */
using System.Collections.Generic;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.GeometryBasics.InfillHelper;
using MSClipperLib;
using System.Diagnostics.CodeAnalysis;

namespace EntityFiller {
    [ExcludeFromCodeCoverage]
    public class CellularInfillProducerConcentric : ICellularInfillProducer {
        private readonly InfillHelperPlastic infillHelper;
        /// <summary>
        /// The helper is kept without a null check, so a null one only fails once GetInfills is
        /// called.
        /// </summary>
        public CellularInfillProducerConcentric(InfillHelperPlastic infillHelper) {
            this.infillHelper = infillHelper;
        }

        public List<List<Segment>> GetInfills(List<List<List<IntPoint>>> area, int ewUM, int infillPercent, double startingAngle, int extendIntoPerimeter) {
            // The helper's result is returned directly.
            return this.infillHelper.GetConcentricInfill(area, ewUM, infillPercent, startingAngle, extendIntoPerimeter);
        }
    }
}

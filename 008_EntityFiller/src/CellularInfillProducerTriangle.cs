/*
 * Produces triangle infill through ICellularInfillProducer by delegating each call, arguments
 * untouched, to the injected helper's triangle routine.
 */
using System.Collections.Generic;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.GeometryBasics.InfillHelper;
using MSClipperLib;
using System.Diagnostics.CodeAnalysis;

namespace EntityFiller {
    [ExcludeFromCodeCoverage]
    public class CellularInfillProducerTriangle : ICellularInfillProducer {
        /// <summary>
        /// Stays fixed after construction, so every call to GetInfills uses the same helper.
        /// </summary>
        private readonly InfillHelperPlastic infillHelper;
        public CellularInfillProducerTriangle(InfillHelperPlastic infillHelper) {
            this.infillHelper = infillHelper;
        }

        public List<List<Segment>> GetInfills(List<List<List<IntPoint>>> area, int ewUM, int infillPercent, double startingAngle, int extendIntoPerimeter) {
            // The helper's grouped segment lists go back to the caller directly.
            return this.infillHelper.GetTriangleInfill(area, ewUM, infillPercent, startingAngle, extendIntoPerimeter);
        }
    }
}

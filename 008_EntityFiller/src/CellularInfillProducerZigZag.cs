/*
 * Produces zigzag infill through ICellularInfillProducer by forwarding each request, with
 * unchanged arguments, to the injected helper's zigzag routine.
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
    public class CellularInfillProducerZigZag : ICellularInfillProducer {
        private readonly InfillHelperPlastic infillHelper;
        public CellularInfillProducerZigZag(InfillHelperPlastic infillHelper) {
            this.infillHelper = infillHelper;
        }

        public List<List<Segment>> GetInfills(List<List<List<IntPoint>>> area, int ewUM, int infillPercent, double startingAngle, int extendIntoPerimeter) {
            // The area, width, percentage, angle and perimeter extension go through as received,
            // and the helper's result is returned directly.
            return this.infillHelper.GetZigZagInfill(area, ewUM, infillPercent, startingAngle, extendIntoPerimeter);
        }
    }
}

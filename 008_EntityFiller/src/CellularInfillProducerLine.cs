/*
 * Produces line infill through ICellularInfillProducer by handing each request unchanged to the
 * injected helper's line routine and returning its segment lists.
 */
using System.Collections.Generic;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.GeometryBasics.InfillHelper;
using MSClipperLib;
using System.Diagnostics.CodeAnalysis;

namespace EntityFiller {
    [ExcludeFromCodeCoverage]
    public class CellularInfillProducerLine : ICellularInfillProducer {
        private readonly InfillHelperPlastic infillHelper;
        /// <summary>
        /// Nothing checks the helper here, so a null one only fails later, when GetInfills is
        /// called.
        /// </summary>
        public CellularInfillProducerLine(InfillHelperPlastic infillHelper) {
            this.infillHelper = infillHelper;
        }

        public List<List<Segment>> GetInfills(List<List<List<IntPoint>>> area, int ewUM, int infillPercent, double startingAngle, int extendIntoPerimeter) {
            // The same five arguments pass through in order.
            return this.infillHelper.GetLineInfill(area, ewUM, infillPercent, startingAngle, extendIntoPerimeter);
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using MSClipperLib;
using SettingsDB.Models;

namespace EntityFiller
{
    public static partial class SupportHelper
    {
        /// <summary>
        /// Builds the self-support and XY-distance offsets of every layer in parallel and returns
        /// them bottom to top, so each entry's neighbours are the layers below and above it.
        /// </summary>
        public static async Task<List<(SupportLayerData layer, SupportMicroLayerAreas areas)>> GenerateLayerOffsetsForSupportsAsync(List<SupportLayerData> supportLayers, SessionSet session, CancellationToken ct)
        {
            if (!supportLayers.TrueAny())
            {
                return new List<(SupportLayerData layer, SupportMicroLayerAreas areas)>();
            }

            int selfSupportDistance = session.Profile.SelfSupportDistanceUM;
            int xyDistance = session.Profile.SupportXYDistance.ToUM();

            var tasks = supportLayers
                .Select(layer => Task.Run(() => GenerateLayerOffsetsForSupports(layer, selfSupportDistance, xyDistance), ct))
                .ToList();

            var results = await Task.WhenAll(tasks);
            return results.OrderBy(r => r.layer.LayerIndex).ToList();
        }

        /// <summary>
        /// Top contacts are the overhangs: the model of the layer above that the layer below does
        /// not carry. Where a support enforcer lies, its area is taken as contact too, so support
        /// is built under it.
        /// </summary>
        public static async Task FillTopContactAreaAsync(List<(SupportLayerData Data, SupportMicroLayerAreas areas)> calculatedAreas, SessionSet session, CancellationToken ct)
        {
            await VerticalElectricUnifier(calculatedAreas, session, ct);

            foreach (var (data, areas) in calculatedAreas)
            {
                if (data.SupportEnforcer.TrueAny())
                {
                    areas.TopContactArea = PolygonHelper.UnionPoly(areas.TopContactArea, data.SupportEnforcer, true);
                }
            }
        }

        /// <summary>
        /// Carries every contact down to the bed (or to the model below) and then takes the
        /// support blockers out of each layer's support.
        /// </summary>
        public static async Task FillWholeSupportAreaAsync(List<(SupportLayerData Data, SupportMicroLayerAreas areas)> calculatedAreas, int selfSupportDistanceUM, CancellationToken ct)
        {
            await CalculateWholeLayerArea(calculatedAreas, selfSupportDistanceUM);
            ct.ThrowIfCancellationRequested();

            foreach (var (data, areas) in calculatedAreas)
            {
                if (data.SupportBlocker.TrueAny() && areas.WholeSupportArea.TrueAny())
                {
                    areas.WholeSupportArea = PolygonHelper.Difference(areas.WholeSupportArea, data.SupportBlocker, 10, true);
                }
            }
        }
    }
}

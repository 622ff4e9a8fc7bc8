/*
 * Support is built in two asynchronous stages, then turned into island content.
 * GenerateSupportAreasAsync returns, per support layer, a pair of areas with and without plastic.
 * ProcessMacrolayersSupportAreasAsync takes that dictionary with the same layer groups and returns
 * results keyed by group.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Aura.Models.Entities;
using MSClipperLib;
using SettingsDB.Models;

namespace EntityFiller
{
    /// <summary>
    /// The support steps that the sliced model collection and the support islands call, behind an
    /// interface so they can be substituted.
    /// </summary>
    public interface ISupportHelperWrapper
    {
        /// <summary>
        /// Works from the raw STL bytes and a centre point, along with the micro layers and their
        /// groups.
        /// </summary>
        Task<Dictionary<SupportLayerData, (List<List<List<IntPoint>>> SupportAreaWholeWithoutPlastic, List<List<List<IntPoint>>> SupportAreaWhole)>> GenerateSupportAreasAsync(List<SupportLayerData> microlayers,
            List<List<SupportLayerData>> microLayerGroups,
            byte[] stlBytes, Point3D centerPoint, SessionSet sessionSet, CancellationToken token);

        Task<Dictionary<List<SupportLayerData>, (List<List<List<IntPoint>>>, Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>)>> ProcessMacrolayersSupportAreasAsync(
            Dictionary<SupportLayerData, (List<List<List<IntPoint>>> SupportAreaWholeWithoutPlastic, List<List<List<IntPoint>>> SupportAreaWhole)> microlayersSupportArea,
            List<List<SupportLayerData>> microLayersGroup, CancellationToken token);

        /// <summary>
        /// isInterface chooses interface content; the first-layer variant below takes no such flag.
        /// </summary>
        SupportHelper.SupportIslandContent GenerateSupportIslandContent(SessionSet sessionSet, List<List<IntPoint>> supportIsland, bool isInterface);

        SupportHelper.SupportIslandContent GenerateFLSupportIslandContent(SessionSet sessionSet, List<List<IntPoint>> supportIsland);
    }
}

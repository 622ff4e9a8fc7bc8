/*
 * Computes support contact and whole-support polygons for each layer in a shared list by comparing
 * model outlines of adjacent list entries. The two unifier methods run one task per layer pair,
 * await them all, then write the results into each entry's SupportMicroLayerAreas on the awaiting
 * thread, so no task writes to the list. Bottom contact areas come from the horizontal unifier and
 * top contact areas from the vertical one. CalculateWholeLayerArea reads the TopContactArea values
 * and accumulates them from the last index down to index 0.
 */
namespace EntityFiller
{
  using System.Collections.Generic;
  using System.Linq;
  using Aura.Models;
  using MSClipperLib;
  using Aura.Engine.Util;
  using Slicer;
  using System.Threading;
  using SettingsDB.Models;
  using System.Threading.Tasks;
  using Aura.Engine.Util.GeometryBasics;
  using LayersStruct;

  public static partial class SupportHelper
  {
    #region Support layout

    private static async Task HorisontalElectricUnifier(List<(SupportLayerData Data, SupportMicroLayerAreas areas)> calculatedAreas,
      SessionSet session,
      CancellationToken ct)
    {
      if (calculatedAreas.TrueAny())
      {
        int selfSupportDistanceUM = session.Profile.SelfSupportDistanceUM;
        var bottomLocal = new List<Task<(int LayerIndex, List<List<List<IntPoint>>> LocalBottom)>>();
        var airGaps = session.Profile.SupportDoAirgaps ? session.Profile.SupportAirGapBottom : 0;

        // The loop stops short of the last airGaps entries. For example, with 5 entries and
        // airGaps 2, iLayer is 1 and 2, so only entries 0 and 1 receive a bottom contact area.
        for (int iLayer = 1; iLayer < calculatedAreas.Count - airGaps;iLayer++)
        {
          // The loop variable is copied so that each task captures its own index.
          int j = iLayer;

          (int LayerIndex, List<List<List<IntPoint>>> LocalBottom) CaclBottom()
          {
            // This takes entries j-1 and j and uses UnitedModel when MODEL_POLYS_CHANGED is set,
            // otherwise OriginalModel.
            var bottomLearAreas = calculatedAreas.Skip(j - 1).Take(2).Select(i => i.Data.LayerEntity.HasFlag(LayerEntity.MODEL_POLYS_CHANGED) ? i.Data.UnitedModel : i.Data.OriginalModel).ToList();

            // Entry j's BorderInset1 is clipped to entry j-1's model, and the overlap of the two
            // models, grown by selfSupportDistanceUM, is removed.
            var localBottom = PolygonHelper.Difference(
              PolygonHelper.Intersect(
              calculatedAreas[j].Data.BorderInset1,
              bottomLearAreas[0]),
              PolygonHelper.OffsetSquare(
              PolygonHelper.Intersect(
                bottomLearAreas[0],
                bottomLearAreas[1]), selfSupportDistanceUM, 10, false));

            // The result belongs to entry j-1, not to j.
            return (j - 1, localBottom);
          }

          // Cancelling ct only prevents tasks that have not started. A cancelled task makes
          // Task.WhenAll throw.
          bottomLocal.Add(Task.Run(CaclBottom, ct));
        }

        var bottomWholeLayerLocal = await Task.WhenAll(bottomLocal);

        foreach (var area in bottomWholeLayerLocal)
        {
          calculatedAreas[area.LayerIndex].areas.BottomContactArea = area.LocalBottom;
        }
      }
    }

    private static async Task VerticalElectricUnifier(List<(SupportLayerData Data, SupportMicroLayerAreas areas)> calculatedAreas,
      SessionSet session,
      CancellationToken ct)
    {
      if (calculatedAreas.TrueAny())
      {
        int selfSupportDistanceUM = session.Profile.SelfSupportDistanceUM;
        int expansion = session.Profile.SupportExpansion.ToUM();
        var topLocal = new List<Task<(int LayerIndex, List<List<List<IntPoint>>> LocalTop)>>();
        var topWholeLayerLocal = new List<Task<(int LayerIndex, List<List<List<IntPoint>>> LocalTop)>>();
        var airGaps = session.Profile.SupportDoAirgaps ? session.Profile.SupportAirGapTop : 0;

        // Each entry from 0 up to airGaps, stopping before the last entry, is compared with the
        // following entry. All of these results are later merged into entry 0.
        for (int iLayer = 0; iLayer <= airGaps && iLayer < calculatedAreas.Count - 1; iLayer++)
        {
          int j = iLayer;

          (int LayerIndex, List<List<List<IntPoint>>> LocalTop) CalcTop()
          {
            var topLearAreas = calculatedAreas.Skip(j).Take(2).Select(i => i.Data.LayerEntity.HasFlag(LayerEntity.MODEL_POLYS_CHANGED) ? i.Data.UnitedModel : i.Data.OriginalModel).ToList();

            var localTop = PolygonHelper.Difference(
              PolygonHelper.Intersect(
              calculatedAreas[j].Data.BorderInset1,
              topLearAreas[1]),
              PolygonHelper.OffsetSquare(
              PolygonHelper.Intersect(
              topLearAreas[0],
              topLearAreas[1]), selfSupportDistanceUM, 10, false));

            return (j, localTop);
          }

          topLocal.Add(Task.Run(CalcTop, ct));
        }

        // With airGaps 2 and 6 entries, nextIndex is 3 and 4, and the results go to j = 1 and 2.
        // Because j is always at least 1, entry 0 is never overwritten here.
        for (int nextIndex = airGaps + 1; nextIndex < calculatedAreas.Count - 1; nextIndex++)
        {
          int i1 = nextIndex;
          // The model pair is read at i1, but the inset and the stored result use i1 minus
          // airGaps, which shifts each result airGaps entries toward index 0.
          int j = i1 - airGaps;

          (int LayerIndex, List<List<List<IntPoint>>> LocalTop) CalcTop()
          {
            var areas = calculatedAreas.Skip(i1).Take(2).Select(i => i.Data.LayerEntity.HasFlag(LayerEntity.MODEL_POLYS_CHANGED) ? i.Data.UnitedModel : i.Data.OriginalModel).ToList();

            var part1 = PolygonHelper.Intersect(
              calculatedAreas[j].Data.BorderInset1,
              areas[1]);

            var part2 = PolygonHelper.OffsetSquare(
              PolygonHelper.Intersect(
              areas[0],
              areas[1]), selfSupportDistanceUM, 10, false);

            // The grown overlap is offset outward by expansion and then back by the same amount
            // before it is subtracted.
            var part3 = PolygonHelper.OffsetSquare(
              PolygonHelper.OffsetSquare(
              part2, expansion, 10), -expansion, 10);

            var localTop = PolygonHelper.Difference(part1, part3);

            return (j, localTop);
          }

          topWholeLayerLocal.Add(Task.Run(CalcTop, ct));
        }

        var topLocalBlyat = await Task.WhenAll(topLocal);

        foreach (var area in topLocalBlyat)
        {
          // Entry 0 unions every result from the first loop into its existing TopContactArea
          // instead of replacing it.
          calculatedAreas[0].areas.TopContactArea = PolygonHelper.UnionPoly(calculatedAreas[0].areas.TopContactArea, area.LocalTop, false);
        }

        var topWholeLayerLocalBlyat = await Task.WhenAll(topWholeLayerLocal);

        foreach (var area in topWholeLayerLocalBlyat)
        {
          int lrIndex = area.LayerIndex;
          // Each stored index is distinct, so each entry is assigned once.
          calculatedAreas[lrIndex].areas.TopContactArea = area.LocalTop;
        }
      }
    }

    private static async Task CalculateWholeLayerArea(
      List<(SupportLayerData Data, SupportMicroLayerAreas areas)> calculatedAreas,
      int selfSupportDistanceUM)
    {
      // The loop runs downward because entry i needs the WholeSupportArea of entry i+1 to be final
      // first. The last entry has no such neighbour and receives null.
      for (int i = calculatedAreas.Count - 1; i >= 0; i--)
      {
        var wsaBelow = i != calculatedAreas.Count - 1
          ? calculatedAreas[i + 1].areas.WholeSupportArea
          : null;

        calculatedAreas[i].areas.WholeSupportArea = PolygonHelper.UnionPoly(calculatedAreas[i].areas.TopContactArea, wsaBelow, true);

        // The model region in BorderInset0 is cut out of the accumulated support.
        calculatedAreas[i].areas.WholeSupportArea = PolygonHelper.Difference(
          calculatedAreas[i].areas.WholeSupportArea,
          PolygonHelper.Flatten(calculatedAreas[i].Data.BorderInset0), false);

        // If the difference is null, the area stays null. Otherwise it is offset out and back by
        // selfSupportDistanceUM.
        calculatedAreas[i].areas.WholeSupportArea = calculatedAreas[i].areas.WholeSupportArea == null
          ? null
          : PolygonHelper.OffsetSquare(
          PolygonHelper.OffsetSquare(
            calculatedAreas[i].areas.WholeSupportArea,
            selfSupportDistanceUM, 10, false), -selfSupportDistanceUM, 10, false);
      }
    }
    #endregion
  }
}

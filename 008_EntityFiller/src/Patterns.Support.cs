/*
 * Computes support polygons in two parallel passes over layer data. SupportLoneAndStackAreas hands
 * each qualifying layer, its micro-layer areas and its item's MV and CV sets to SplitSupportArea
 * on the thread pool, then gathers the resulting pair of polygon sets per layer.
 * SupportStackGroupAreas takes such per-layer pairs and runs GenerateThickSupportArea for each
 * stack group. It inserts the group results in order of each group's lowest layer index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura.Engine.Util;
using MSClipperLib;
using SettingsDB.Models;

namespace EntityFiller
{
	public static partial class SupportHelper
	{
		public static async Task<Dictionary<SupportLayerData, (List<List<List<IntPoint>>> mi, List<List<List<IntPoint>>> ma)>> SupportLoneAndStackAreas(Dictionary<SupportLayerData, SupportMicroLayerAreas> slsbmaa, List<(List<SupportLayerData> layers, List<List<List<IntPoint>>> MV, List<List<List<IntPoint>>> CV)> list, SessionSet sets, CancellationToken cTokenMain)
		{
			Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)> results = new();

			// When either input has nothing in it, an empty dictionary is returned and no tasks
			// start.
			if (!list.TrueAny() || !slsbmaa.TrueAny())
			{
				return results;
			}

			// This offset is the interface value plus the XY distance converted with ToUM. It is
			// truncated to int when passed on, so 150.7 becomes 150.
			float layerStart_Position = sets.Profile.SupportEWUMInterface + sets.Profile.SupportXYDistance.ToUM();
			List<Task<(SupportLayerData, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>> innerListTask = new();

			foreach (var item in list)
			{
				// Only layers with support areas and at least one model island whose contours total
				// more than two points are processed.
				foreach (SupportLayerData data in item.layers.Where(x => x.BorderInset0.TrueAny() && x.BorderInset0.Any(z => z.Sum(w => w.Count) > 2) && slsbmaa.ContainsKey(x)).ToList())
				{
					// The lookup into slsbmaa cannot miss, because the filter above already
					// required ContainsKey.
					innerListTask.Add(Task.Run(() => SplitSupportArea(data, slsbmaa[data], item.MV, item.CV, (int)layerStart_Position), cTokenMain));
				}
			}

			(SupportLayerData, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)[] areas = await Task.WhenAll(innerListTask);

			foreach ((SupportLayerData slData, List<List<List<IntPoint>>> mi, List<List<List<IntPoint>>> ma) in areas)
			{
				// Add throws if the same layer appears in more than one item of list, so each
				// layer must belong to only one item.
				results.Add(slData, (mi, ma));
			}

			return results;
		}

		public static async Task<Dictionary<List<SupportLayerData>, (List<List<List<IntPoint>>> MV, Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)> CV)>> SupportStackGroupAreas(Dictionary<SupportLayerData, (List<List<List<IntPoint>>> mi, List<List<List<IntPoint>>> ma)> areas, List<List<SupportLayerData>> groups, CancellationToken cTokenMain)
		{
			Dictionary<List<SupportLayerData>, (List<List<List<IntPoint>>>, Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>)> results = new();

			if (!areas.TrueAny() || !groups.TrueAny())
			{
				return results;
			}

			List<Task<(List<SupportLayerData>, List<List<List<IntPoint>>>, Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>)>> innerListTask = new();

			for (int i = 0; i < groups.Count - 1; i++)
			{
				// Copying the loop variable gives each lambda its own index. Otherwise the tasks
				// could read i after it has moved on.
				int index = i;
				innerListTask.Add(Task.Run(() => GenerateThickSupportArea(areas, groups[index]), cTokenMain));
			}

			(List<SupportLayerData>, List<List<List<IntPoint>>>, Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>)[] groupAreas = await Task.WhenAll(innerListTask);

			// Sorting here makes the dictionary fill bottom to top, whatever order the tasks
			// finished in.
			foreach ((List<SupportLayerData> layers, List<List<List<IntPoint>>> MV, Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)> CV) in groupAreas.OrderBy(x => StackGroupOrder(x)).ToList())
			{
				results.Add(layers, (MV, CV));
			}

			return results;
		}

		/// <summary>
		/// A stack group is ordered by the index of its lowest layer, so groups come bottom to top.
		/// </summary>
		private static int StackGroupOrder((List<SupportLayerData> layers, List<List<List<IntPoint>>> MV, Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)> CV) group)
		{
			// Min throws on an empty list, so every group passed in needs at least one layer.
			return group.layers.Min(x => x.LayerIndex);
		}
	}
}

/*
 * Splits the support region of each layer into interface and thick parts, working on microlayers
 * grouped into macrolayers. GenerateUnitedContactArea first merges each group's per-microlayer top
 * and bottom contact polygons into a SupportMacroLayerAreas. GenerateInterfaceAreaAsync then
 * builds each macrolayer's top and bottom interface regions by uniting contact areas from a
 * configured number of neighbouring macrolayers above and below. SplitSupportAreaAsync cuts every
 * microlayer's whole support area into the part inside those interfaces, which may be widened, and
 * the part outside. ProcessMacrolayersSupportAreasAsync intersects the outside parts across each
 * group to get the area every member shares. The async wrappers split their input into contiguous
 * index ranges run on about a third of the processor count, or use a plain loop on small machines,
 * and check the cancellation token after every item.
 */
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using MSClipperLib;
using SettingsDB.Models;
using SettingsDB.Settings;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EntityFiller
{
    public static partial class SupportHelper
    {

        /// <summary>
        /// Merges the contact polygons of one microlayer group into a macrolayer record. The
        /// highest microlayer's top contact is kept apart as MostTopContactArea and the lowest
        /// one's bottom contact as MostBottomContactArea. The tops of all other members are united
        /// into TopContactArea, and the bottoms of all other members into BottomContactArea.
        /// </summary>
        public static (List<SupportLayerData>, SupportMacroLayerAreas) GenerateUnitedContactArea(Dictionary<SupportLayerData, SupportMicroLayerAreas> microlayersData, List<SupportLayerData> microLayerGroup, List<List<SupportLayerData>> residualsToAdd, bool topInterfaceEnabled, bool bottomInterfaceEnabled)
        {
            SupportMacroLayerAreas macroSlice = new SupportMacroLayerAreas();
            // Microlayers without an entry in microlayersData are dropped, and the rest are sorted
            // by LayerIndex, so First and Last below are the lowest and highest layers.
            List<SupportLayerData> microLayerGroupOrdered = microLayerGroup.Where(x => microlayersData.ContainsKey(x)).OrderBy(z => z.LayerIndex).ToList();

            // No known microlayers: the macrolayer comes back with whatever areas a fresh
            // SupportMacroLayerAreas holds.
            if (!microLayerGroupOrdered.TrueAny())
            {
                return (microLayerGroup, macroSlice);
            }

            if (topInterfaceEnabled)
            {
                macroSlice.MostTopContactArea = microlayersData[microLayerGroupOrdered.Last()].TopContactArea;

                // Stops before the last element because the highest member's top contact is
                // already held in MostTopContactArea.
                for (int i = 0; i < microLayerGroupOrdered.Count - 1; i++)
                {
                    macroSlice.TopContactArea = macroSlice.TopContactArea.UnionPoly(microlayersData[microLayerGroupOrdered[i]].TopContactArea);
                }

                if (residualsToAdd.TrueAny())
                {
                    // Residual microlayers add their top contacts to MostTopContactArea, not to
                    // TopContactArea. Each one is looked up directly, so each must have an entry
                    // in microlayersData.
                    foreach (var residualLayer in residualsToAdd)
                    {
                        foreach (var microlayer in residualLayer)
                        {
                            macroSlice.MostTopContactArea = macroSlice.MostTopContactArea.UnionPoly(microlayersData[microlayer].TopContactArea);
                        }
                    }
                }
            }

            if (bottomInterfaceEnabled)
            {
                macroSlice.MostBottomContactArea = microlayersData[microLayerGroupOrdered.First()].BottomContactArea;

                // Starts at 1 because element 0, the lowest member, already supplied
                // MostBottomContactArea.
                for (int i = 1; i < microLayerGroupOrdered.Count; i++)
                {
                    macroSlice.BottomContactArea = macroSlice.BottomContactArea.UnionPoly(microlayersData[microLayerGroupOrdered[i]].BottomContactArea);
                }
            }


            // The original, unfiltered group is returned so callers can pair the result with the
            // same list instance they passed in.
            return (microLayerGroup, macroSlice);

        }


        /// <summary>
        /// Computes top and bottom interface regions for every macrolayer and returns them in input
        /// order, each paired with its microlayer list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public async static Task<List<(List<SupportLayerData>, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>> GenerateInterfaceAreaAsync(List<(List<SupportLayerData>, SupportMacroLayerAreas)> macrolayersData, SessionSet sessionSet, CancellationToken token)
        {
            // For example, 8 processors give 8 / 3 + 1 = 3 tasks, while 1 or 2 processors give 1
            // and take the sequential path.
            int threadsCount = Environment.ProcessorCount / 3 + 1;
            if (threadsCount == 1)
            {
                List<(List<SupportLayerData>, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)> result = new List<(List<SupportLayerData>, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>();
                int interfaceTop = sessionSet.Profile.SupportTopInterfaceLayerCount;
                int interfaceBottom = sessionSet.Profile.SupportBottomInterfaceLayerCount;

                for (int i = 0; i < macrolayersData.Count; i++)
                {
                    (int, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>) res = GenerateInterfaceArea(i, macrolayersData, interfaceTop, interfaceBottom);
                    result.Add((macrolayersData[i].Item1, res.Item2, res.Item3));
                    token.ThrowIfCancellationRequested();

                }
                return result;
            }
            else
            {
                List<Task<List<(int, (List<SupportLayerData>, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>))>>> tasks = new List<Task<List<(int, (List<SupportLayerData>, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>))>>>();
                // Each task gets a contiguous range of step items and the last task also takes the
                // remainder. For example, 10 macrolayers on 3 tasks gives step 3 and ranges [0,3),
                // [3,6) and [6,10). With fewer items than tasks, step is 0 and the last task does
                // everything.
                int step = macrolayersData.Count / threadsCount;

                int interfaceTop = sessionSet.Profile.SupportTopInterfaceLayerCount;
                int interfaceBottom = sessionSet.Profile.SupportBottomInterfaceLayerCount;

                for (int thr = 0; thr < threadsCount; thr++)
                {
                    // A per-iteration copy of thr, so each lambda sees its own task number after
                    // the loop moves on.
                    int threadIndex = thr;
                    Task<List<(int, (List<SupportLayerData>, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>))>> task = Task.Run(async () =>
                    {
                        List<(int, (List<SupportLayerData>, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>))> threadResults = new List<(int, (List<SupportLayerData>, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>))>();
                        for (int i = threadIndex * step; i < (threadIndex == threadsCount - 1 ? macrolayersData.Count : threadIndex * step + step); i++)
                        {
                            (int, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>) res = GenerateInterfaceArea(i, macrolayersData, interfaceTop, interfaceBottom);
                            threadResults.Add((res.Item1, (macrolayersData[i].Item1, res.Item2, res.Item3)));

                            // Cancellation surfaces as an exception in the task, which
                            // Task.WhenAll rethrows to the caller.
                            token.ThrowIfCancellationRequested();
                        }
                        return threadResults;
                    });

                    tasks.Add(task);
                }
                Task<List<(int, (List<SupportLayerData>, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>))>>[] taskArr = tasks.ToArray();

                await Task.WhenAll(taskArr);

                List<(int, (List<SupportLayerData>, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>))> resAndIndex = taskArr.Where(x => x.Result != null).SelectMany(x => x.Result).ToList();
                // Tasks finish in any order, so results are sorted by the macrolayer index carried
                // in Item1 to restore input order.
                return resAndIndex.OrderBy(y => y.Item1).Select(z => z.Item2).ToList();
            }
        }

        /// <summary>
        /// Builds one macrolayer's interfaces from a window of neighbours, and returns index so
        /// parallel callers can reorder. Top covers index through index + interfaceTop, and bottom
        /// covers index down to index - interfaceBottom, each clipped to the list bounds. For
        /// example, with index 5 and interfaceTop 2, the top unites TopContactArea of 5, 6 and 7
        /// plus MostTopContactArea of 5 and 6. With interfaceTop 0, only macrolayer 5's
        /// TopContactArea is used.
        /// </summary>
        public static (int, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>) GenerateInterfaceArea(int index, List<(List<SupportLayerData>, SupportMacroLayerAreas)> macrolayersData, int interfaceTop, int interfaceBottom)
        {
            List<List<List<IntPoint>>> topInterface = new List<List<List<IntPoint>>>();
            for (int i = index; i <= index + interfaceTop; i++)
            {
                if (i >= macrolayersData.Count) break;
                topInterface = topInterface.UnionPoly(macrolayersData[i].Item2.TopContactArea);
                // The farthest macrolayer in the window contributes only its TopContactArea, not
                // its MostTopContactArea.
                if (i < index + interfaceTop)
                {
                    topInterface = topInterface.UnionPoly(macrolayersData[i].Item2.MostTopContactArea);
                }
            }
            List<List<List<IntPoint>>> bottomInterface = new List<List<List<IntPoint>>>();
            for (int i = index; i >= index - interfaceBottom; i--)
            {
                if (i < 0) break;
                bottomInterface = bottomInterface.UnionPoly(macrolayersData[i].Item2.BottomContactArea);
                // Mirrors the top rule: the lowest macrolayer in the window contributes only its
                // BottomContactArea.
                if (i > index - interfaceBottom)
                {
                    bottomInterface = bottomInterface.UnionPoly(macrolayersData[i].Item2.MostBottomContactArea);
                }
            }

            return (index, topInterface, bottomInterface);
        }

        /// <summary>
        /// Remove interfaces from contact support area
        /// </summary>
        [ExcludeFromCodeCoverage]
        public async static Task<Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>> SplitSupportAreaAsync(List<(List<SupportLayerData>, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)> macrolayersData, Dictionary<SupportLayerData, SupportMicroLayerAreas> microlayersData, SessionSet sessionSet, CancellationToken token)
        {
            // Unlike the other wrappers this has no + 1, so 0 to 2 processors give 0 tasks and the
            // sequential path.
            int threadsCount = Environment.ProcessorCount / 3;
            // Integer distance for widening interfaces: SupportEWUMInterface divided by
            // SupportInterfaceFillDensity. A density above 100 divides by 1 instead, and a density
            // of 0 disables widening. For example, 400 with density 20 gives 20, and 400 with
            // density 150 gives 400.
            int interfaceExtensionDistance = sessionSet.Profile.SupportInterfaceFillDensity == 0 ? 0 : sessionSet.Profile.SupportEWUMInterface / (sessionSet.Profile.SupportInterfaceFillDensity > 100 ? 1 : sessionSet.Profile.SupportInterfaceFillDensity);
            if (threadsCount == 0)
            {
                Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)> result = new Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>();

                foreach (var microlayerGroup in macrolayersData)
                {
                    foreach (var microlayer in microlayerGroup.Item1.Where(x => microlayersData.ContainsKey(x)))
                    {
                        var res = SplitSupportArea(microlayer, microlayersData[microlayer], microlayerGroup.Item2, microlayerGroup.Item3, interfaceExtensionDistance);
                        // Dictionary.Add throws on a repeated key, so a microlayer must appear in
                        // only one macrolayer group.
                        result.Add(res.Item1, (res.Item2, res.Item3));

                        token.ThrowIfCancellationRequested();
                    }
                }
                return result;
            }
            else
            {
                List<Task<List<(SupportLayerData, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>>> tasks = new List<Task<List<(SupportLayerData, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>>>();
                // Same range split as in GenerateInterfaceAreaAsync: step items per task, with the
                // remainder going to the last task.
                int step = macrolayersData.Count / threadsCount;

                Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)> result = new Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>();
                for (int thr = 0; thr < threadsCount; thr++)
                {
                    Task<List<(SupportLayerData, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>> task = Task.Run(async () =>
                    {
                        List<(SupportLayerData, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)> threadResults = new List<(SupportLayerData, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>();
                        // The lambda reads the loop variable thr directly. This gives the right
                        // range only because each task is awaited below before thr advances.
                        for (int i = thr * step; i < (thr == threadsCount - 1 ? macrolayersData.Count : thr * step + step); i++)
                        {
                            var microlayerGroup = macrolayersData[i];
                            foreach (var microlayer in microlayerGroup.Item1.Where(x => microlayersData.ContainsKey(x)))
                            {
                                var res = SplitSupportArea(microlayer, microlayersData[microlayer], microlayerGroup.Item2, microlayerGroup.Item3, interfaceExtensionDistance);
                                threadResults.Add((res.Item1, res.Item2, res.Item3));

                                token.ThrowIfCancellationRequested();
                            }
                        }
                        return threadResults;
                    });

                    tasks.Add(task);
                    // Awaiting inside the loop runs the chunks one after another and fills result
                    // in macrolayer order. The closure over thr depends on this await staying
                    // here.
                    List<(SupportLayerData, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)> results = await task;
                    results.ForEach(x => {
                        result.Add(x.Item1, (x.Item2, x.Item3));
                    });
                }

                return result;
                
            }
        }

        /// <summary>
        /// Divides one microlayer's whole support area by its macrolayer's interface region. It
        /// returns the part outside the interfaces first and the part inside second, which
        /// SplitSupportAreaAsync stores in that order as (outside, inside).
        /// </summary>
        public static (SupportLayerData, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>) SplitSupportArea(SupportLayerData microlayer, SupportMicroLayerAreas microLayerAreas, List<List<List<IntPoint>>> topInterfaces, List<List<List<IntPoint>>> bottomInterfaces, int interfaceExtensionDistance)
        {
            List<List<List<IntPoint>>> support = microLayerAreas.WholeSupportArea;

            List<List<List<IntPoint>>> topBottomInterfaceArea = topInterfaces.UnionPoly(bottomInterfaces, true);
            if (interfaceExtensionDistance != 0)
            {
                // Grows the combined interface outline by the computed distance before clipping,
                // so the interface part extends that far into the surrounding support.
                topBottomInterfaceArea = topBottomInterfaceArea.OffsetSquare(interfaceExtensionDistance);
            }

            // The intersection and difference split the support into two parts that together cover
            // it, using the same interface outline.
            List<List<List<IntPoint>>> topBottomInterfaceContact = support.Intersect(topBottomInterfaceArea);
            List<List<List<IntPoint>>> thickIntrerface = support.Difference(topBottomInterfaceArea);

            topBottomInterfaceContact = topBottomInterfaceContact.CleanPolygons();
            thickIntrerface = thickIntrerface.CleanPolygons();

            return (microlayer, thickIntrerface, topBottomInterfaceContact);

        }


        /// <summary>
        /// Runs GenerateThickSupportArea for every microlayer group. It returns, keyed by each
        /// group's list, the area shared by the whole group and every member's (outside, inside)
        /// pair.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public async static Task<Dictionary<List<SupportLayerData>, (List<List<List<IntPoint>>>, Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>)>> ProcessMacrolayersSupportAreasAsync(Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)> microlayersSupportArea, List<List<SupportLayerData>> microLayerGroups, CancellationToken token)
        {
            int threadsCount = Environment.ProcessorCount / 3 + 1;
            if (threadsCount == 1)
            {
                Dictionary<List<SupportLayerData>, (List<List<List<IntPoint>>>, Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>)> singleThreadResult = new Dictionary<List<SupportLayerData>, (List<List<List<IntPoint>>>, Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>)>();
                for (int i = 0; i < microLayerGroups.Count; i++)
                {

                    (List<SupportLayerData>, List<List<List<IntPoint>>>, Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>) res = GenerateThickSupportArea(microlayersSupportArea, microLayerGroups[i]);
                    singleThreadResult.Add(res.Item1, (res.Item2, res.Item3));
                    token.ThrowIfCancellationRequested();

                }
                return singleThreadResult;
            }
            List<Task<List<(int, List<SupportLayerData>, List<List<List<IntPoint>>>, Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>)>>> tasks = new List<Task<List<(int, List<SupportLayerData>, List<List<List<IntPoint>>>, Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>)>>>();
            // Same split as the other wrappers: contiguous ranges of step groups, with the
            // remainder going to the last task.
            int step = microLayerGroups.Count / threadsCount;

            for (int thr = 0; thr < threadsCount; thr++)
            {
                int threadIndex = thr;
                Task<List<(int, List<SupportLayerData>, List<List<List<IntPoint>>>, Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>)>> task = Task.Run(async () =>
                {
                    List<(int, List<SupportLayerData>, List<List<List<IntPoint>>>, Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>)> threadResults = new List<(int, List<SupportLayerData>, List<List<List<IntPoint>>>, Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>)>();
                    for (int i = threadIndex * step; i < (threadIndex == threadsCount - 1 ? microLayerGroups.Count : threadIndex * step + step); i++)
                    {
                        (List<SupportLayerData>, List<List<List<IntPoint>>>, Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>) res = GenerateThickSupportArea(microlayersSupportArea, microLayerGroups[i]);
                        threadResults.Add((i, res.Item1, res.Item2, res.Item3));

                        token.ThrowIfCancellationRequested();
                    }
                    return threadResults;
                });

                tasks.Add(task);
            }

            Dictionary<List<SupportLayerData>, (List<List<List<IntPoint>>>, Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>)> result = new Dictionary<List<SupportLayerData>, (List<List<List<IntPoint>>>, Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>)>();
            
            // All tasks are already running, and awaiting them in creation order adds groups to
            // result in their original order.
            foreach (var task in tasks)
            {
                List<(int, List<SupportLayerData>, List<List<List<IntPoint>>>, Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>)> results = await task;
                results.ForEach(x => {
                    // The key is the List instance itself, which uses reference equality, so
                    // lookups need the same list object that came in through microLayerGroups.
                    result.Add(x.Item2, (x.Item3, x.Item4));
                });
            }

            return result;
        }

        /// <summary>
        /// Intersects the outside-the-interface areas (Item1) of every known member, giving the
        /// area that lies outside the interfaces on all microlayers of the group. It also collects
        /// each member's (outside, inside) pair.
        /// </summary>
        public static (List<SupportLayerData>, List<List<List<IntPoint>>>, Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>) GenerateThickSupportArea(Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)> microlayersSupportArea, List<SupportLayerData> microLayerGroup)
        {
            List<List<List<IntPoint>>> result = new List<List<List<IntPoint>>>();
            Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)> removedInterfaceAreas = new Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>();

            // Only drops unknown microlayers; unlike GenerateUnitedContactArea it does not sort,
            // which intersection does not need.
            List<SupportLayerData> microLayerGroupOrdered = microLayerGroup.Where(x => microlayersSupportArea.ContainsKey(x)).ToList();

            if (!microLayerGroupOrdered.TrueAny())
            {
                return (microLayerGroup, result, removedInterfaceAreas);
            }

            // A group with a single known member returns that member's own area object unchanged.
            // For members with areas A, B and C the result is A ∩ B ∩ C.
            result = microlayersSupportArea[microLayerGroupOrdered[0]].Item1;
            removedInterfaceAreas.Add(microLayerGroupOrdered[0], microlayersSupportArea[microLayerGroupOrdered[0]]);

            for (int i = 1; i < microLayerGroupOrdered.Count; i++)
            {
                removedInterfaceAreas.Add(microLayerGroupOrdered[i], microlayersSupportArea[microLayerGroupOrdered[i]]);
                result = result.Intersect(microlayersSupportArea[microLayerGroupOrdered[i]].Item1);
            }

            return (microLayerGroup, result, removedInterfaceAreas);
        }

        /// <summary>
        /// Builds a lookup from (microlayer, areas) pairs; Dictionary.Add throws if the same
        /// microlayer appears twice.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static Dictionary<SupportLayerData, SupportMicroLayerAreas> ToDictionary(List<(SupportLayerData, SupportMicroLayerAreas)> l)
        {
            Dictionary<SupportLayerData, SupportMicroLayerAreas> result = new Dictionary<SupportLayerData, SupportMicroLayerAreas>();
            foreach (var item in l)
            {
                var (s, p) = item;
                result.Add(s, p);
            }
            return result;
        }
    }
}

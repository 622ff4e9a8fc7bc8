/*
 * Computes support areas for sliced layers in parallel and holds the per-layer data they are built
 * from. GenerateWholeSupportAreasAsync trims each microlayer's support in its own task and then
 * writes each result back onto that microlayer's areas. ProcessMacrolayersSupportAreasAsync builds
 * one united contact area per group of microlayers and returns the groups sorted by layer.
 * SupportHelperWrapper exposes the static SupportHelper routines through an instance, handing its
 * inset and infill helpers to the island content builders. SupportLayerData carries one layer's
 * index, AbsoluteZUM, model borders, blockers, enforcers and support islands, and unites the model
 * borders only when they are first asked for.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using InfillHelper = Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura.Models.Entities;
using LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
using MSClipperLib;
using SettingsDB.Models;
using Slicer;

namespace EntityFiller
{
    public static partial class SupportHelper
    {
        /// <summary>
        /// Fills WholeSupportArea on every entry of microLayerAreas in place and returns nothing;
        /// callers read the results from the same list once the task completes.
        /// </summary>
        public static async Task GenerateWholeSupportAreasAsync(List<(SupportLayerData microLayer, SupportMicroLayerAreas supportLayerAreas)> microLayerAreas, SessionSet sessionSet, CancellationToken token)
        {
            // When TrueAny finds no entries, no task is scheduled and every WholeSupportArea keeps
            // its previous value.
            if (microLayerAreas.TrueAny())
            {
                // Both gaps fall to zero when SupportDoAirgaps is off, so a profile with
                // SupportAirGapTop set but air gaps disabled trims with no gap at all.
                int airGapTop = sessionSet.Profile.SupportDoAirgaps ? sessionSet.Profile.SupportAirGapTop : 0;
                int airGapBot = sessionSet.Profile.SupportDoAirgaps ? sessionSet.Profile.SupportAirGapBottom : 0;

                var tasks = new List<Task<(int, List<List<List<IntPoint>>>)>>();

                for (int i = 0; i < microLayerAreas.Count; i++)
                {
                    // The loop variable i is one variable shared by all lambdas; copying it gives
                    // each task its own index instead of whatever i holds when the task runs.
                    int index = i;
                    var task = Task.Run(() =>
                    {
                        // TrimSupports gets the whole list plus the index rather than a single
                        // entry, and only resultMicrolayer is kept from what it returns.
                        var supportAreaWhole = TrimSupports(index, microLayerAreas, airGapTop, airGapBot).resultMicrolayer;
                        return (index, supportAreaWhole);
                    }, token);
                    tasks.Add(task);
                }

                (int, List<List<List<IntPoint>>>)[] results = await Task.WhenAll(tasks);
                // Results are written only after every task has finished, so no task runs while
                // another's WholeSupportArea is being replaced. If the token cancels a task before
                // it starts, WhenAll throws and none of the results are written.
                foreach ((int index, var area) in results)
                {
                    // The list entry is a tuple copy, but the assignment compiles only because
                    // supportLayerAreas is a reference, so the change lands on the shared areas
                    // object.
                    microLayerAreas[index].supportLayerAreas.WholeSupportArea = area;
                }
            }
        }

        /// <summary>
        /// Builds one SupportMacroLayerAreas per group from the microlayer areas already in the
        /// dictionary. An empty dictionary or empty group list returns a new empty list instead of
        /// scheduling any work.
        /// </summary>
        public static async Task<List<(List<SupportLayerData> microLayerGroup, SupportMacroLayerAreas supportLayerAreas)>> ProcessMacrolayersSupportAreasAsync(Dictionary<SupportLayerData, SupportMicroLayerAreas> microlayersSupportArea,
            List<List<SupportLayerData>> microLayersGroup, SessionSet sessionSet, CancellationToken token)
        {
            if (!microlayersSupportArea.TrueAny() || !microLayersGroup.TrueAny())
            {
                return new List<(List<SupportLayerData> microLayerGroup, SupportMacroLayerAreas supportLayerAreas)>();
            }

            // The interface flags are read once here so every task uses the same profile values.
            bool generateTopInterface = sessionSet.Profile.GenerateSupportTopInterface;
            bool generateBottomInterface = sessionSet.Profile.GenerateSupportBottomInterface;

            var tasks = new List<Task<(List<SupportLayerData>, SupportMacroLayerAreas)>>();

            for (int i = 0; i < microLayersGroup.Count; i++)
            {
                int index = i;
                var task = Task.Run(() =>
                {
                    // GenerateUnitedContactArea is called with null for its third argument, and
                    // only Item2 of its result is kept.
                    var macroLayerAreas = GenerateUnitedContactArea(microlayersSupportArea, microLayersGroup[index], null, generateTopInterface, generateBottomInterface).Item2;
                    return (microLayersGroup[index], macroLayerAreas);
                }, token);
                tasks.Add(task);
            }

            (List<SupportLayerData>, SupportMacroLayerAreas)[] results = await Task.WhenAll(tasks);
            // Each group needs at least one microlayer, because First is taken for sorting. Groups
            // are ordered by their first layer's index, so groups starting at 12, 3 and 7 come
            // back as 3, 7 and 12, whatever order they were listed in.
            return results.OrderBy(a => a.Item1.First().LayerIndex).ToList();
        }
    }

    [ExcludeFromCodeCoverage]
    public class SupportHelperWrapper : ISupportHelperWrapper
    {
        /// <summary>
        /// Held so the static island content builders receive these injected helper instances
        /// instead of creating their own.
        /// </summary>
        public readonly InsetPlasticHelper _InsetPlasticHelper;
        public readonly InfillHelper.InfillHelperPlastic _InfillHelperWrapper;

        public SupportHelperWrapper(InsetPlasticHelper insetPlasticHelper, InfillHelper.InfillHelperPlastic infillHelperWrapper)
        {
            _InsetPlasticHelper = insetPlasticHelper;
            this._InfillHelperWrapper = infillHelperWrapper;
        }

        /// <summary>
        /// Forwards to GenerateSupportAsync, passing sessionSet and centerPoint ahead of stlBytes,
        /// the reverse of this method's parameter order.
        /// </summary>
        public Task<Dictionary<SupportLayerData, (List<List<List<IntPoint>>> SupportAreaWholeWithoutPlastic, List<List<List<IntPoint>>> SupportAreaWhole)>> GenerateSupportAreasAsync(List<SupportLayerData> microlayers,
            List<List<SupportLayerData>> microLayerGroups,
            byte[] stlBytes, Point3D centerPoint, SessionSet sessionSet, CancellationToken token)
        {
            return SupportHelper.GenerateSupportAsync(microlayers, microLayerGroups, sessionSet, centerPoint, stlBytes, token);
        }

        /// <summary>
        /// Forwards to the three-argument ProcessMacrolayersSupportAreasAsync, which takes no
        /// session settings.
        /// </summary>
        public Task<Dictionary<List<SupportLayerData>, (List<List<List<IntPoint>>>, Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>)>> ProcessMacrolayersSupportAreasAsync(
            Dictionary<SupportLayerData, (List<List<List<IntPoint>>> SupportAreaWholeWithoutPlastic, List<List<List<IntPoint>>> SupportAreaWhole)> microlayersSupportArea,
            List<List<SupportLayerData>> microLayersGroup, CancellationToken token)
        {
            return SupportHelper.ProcessMacrolayersSupportAreasAsync(microlayersSupportArea, microLayersGroup, token);
        }

        /// <summary>
        /// Supplies both stored helpers so callers need only the session, the island and the
        /// interface flag.
        /// </summary>
        public SupportHelper.SupportIslandContent GenerateSupportIslandContent(SessionSet sessionSet, List<List<IntPoint>> supportIsland, bool isInterface)
        {
            return SupportHelper.GenerateSupportIslandContent(sessionSet, supportIsland, isInterface, this._InsetPlasticHelper, this._InfillHelperWrapper);
        }

        public SupportHelper.SupportIslandContent GenerateFLSupportIslandContent(SessionSet sessionSet, List<List<IntPoint>> supportIsland)
        {
            return SupportHelper.GenerateFLSupportIslandContent(sessionSet, supportIsland, this._InsetPlasticHelper, this._InfillHelperWrapper);
        }
    }

    /// <summary>
    /// Most fields are set once through private setters in the constructor. Only the three island
    /// lists can be replaced from outside after construction.
    /// </summary>
    public class SupportLayerData : ILayerEntity
    {
        #region data

        private int _layerIndex;
        private int _absoluteZUM;
        private LayerEntity _layerEntity;

        private List<List<List<IntPoint>>> _borderInset0;
        private List<List<List<IntPoint>>> _supportBlocker;
        private List<List<List<IntPoint>>> _supportEnforcer;

        /// <summary>
        /// Islands are kept in three separate lists by kind (thick, thin and interface), and the
        /// properties below expose each list without copying it.
        /// </summary>
        private List<ISupportIsland> _supportIslandThick;
        private List<ISupportIsland> _supportIslandThin;
        private List<ISupportIsland> _supportIslandInterface;

        public int LayerIndex
        {
            get
            {
                return _layerIndex;
            }
            private set
            {
                _layerIndex = value;
            }
        }

        public int AbsoluteZUM
        {
            get
            {
                return _absoluteZUM;
            }
            private set
            {
                _absoluteZUM = value;
            }
        }

        public LayerEntity LayerEntity
        {
            get
            {
                return _layerEntity;
            }
            private set
            {
                _layerEntity = value;
            }
        }

        public List<List<List<IntPoint>>> BorderInset0
        {
            get
            {
                return _borderInset0;
            }
            private set
            {
                _borderInset0 = value;
            }
        }

        public List<List<List<IntPoint>>> SupportBlocker
        {
            get
            {
                return _supportBlocker;
            }
            private set
            {
                _supportBlocker = value;
            }
        }

        public List<List<List<IntPoint>>> SupportEnforcer
        {
            get
            {
                return _supportEnforcer;
            }
            private set
            {
                _supportEnforcer = value;
            }
        }

        public List<ISupportIsland> SupportIslandThick
        {
            get
            {
                return _supportIslandThick;
            }
            set
            {
                _supportIslandThick = value;
            }
        }

        public List<ISupportIsland> SupportIslandThin
        {
            get
            {
                return _supportIslandThin;
            }
            set
            {
                _supportIslandThin = value;
            }
        }

        public List<ISupportIsland> SupportIslandInterface
        {
            get
            {
                return _supportIslandInterface;
            }
            set
            {
                _supportIslandInterface = value;
            }
        }

        /// <summary>
        /// The area of this layer where support may meet the model: everything but the support
        /// blockers.
        /// </summary>
        public List<List<List<IntPoint>>> BorderInset1 { get; set; }

        /// <summary>
        /// The layer's model borders as they were sliced, one entry per island.
        /// </summary>
        public List<List<List<IntPoint>>> OriginalModel => BorderInset0;

        /// <summary>
        /// Cache for UnitedModel. It stays null until the first read, and later changes to the
        /// BorderInset0 list contents are not reflected once it is filled.
        /// </summary>
        private List<List<List<IntPoint>>> _unitedModel;

        /// <summary>
        /// The layer's model borders united into non-overlapping islands.
        /// </summary>
        public List<List<List<IntPoint>>> UnitedModel => _unitedModel ??= PolygonHelper.UnionPoly(BorderInset0, BorderInset0, true);

        /// <summary>
        /// The layer's model borders as one list of polygons, outers and holes together.
        /// </summary>
        public List<List<IntPoint>> Outline => BorderInset0.TrueAny() ? BorderInset0.Flatten() : new List<List<IntPoint>>();

        #endregion

        /// <summary>
        /// The polygon lists are stored as given, not copied, so later changes to them by the
        /// caller show through BorderInset0, Outline and a not-yet-filled UnitedModel.
        /// </summary>
        public SupportLayerData(int layerIndex, int absoluteZUM, LayerEntity layerEntity,
            List<List<List<IntPoint>>> borderInset0, List<List<List<IntPoint>>> supportBlocker, List<List<List<IntPoint>>> supportEnforcer)
        {
            this.LayerIndex = layerIndex;
            this.AbsoluteZUM = absoluteZUM;
            this.LayerEntity = layerEntity;
            this.BorderInset0 = borderInset0;
            this.SupportBlocker = supportBlocker;
            this.SupportEnforcer = supportEnforcer;
        }
    }
}

/*
 * Turns a triangle mesh into outlines at given heights and plans the heights at which each kind of
 * layer content is made. SliceModel creates one layer per requested height and cuts every face
 * against each layer in parallel through SliceModelLayer, GetPerimeterSegment and
 * GetIntersectionSegment. It then closes the segments into polygons, sets their Z to 0 and drops
 * empty ones. The GetLayerDataFor methods build a LayerData list: a first layer at the FLThickness
 * height, then the sub-layers of each macro layer, each tagged with LayerEntity flags and with the
 * SessionSet that applies at that height. ProcessIslandExpansion grows or shrinks island outlines
 * and holes, and two small classes hold indexed faces and points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Aura.Engine.Util.Services;
using Aura.Engine.Util.GeometryBasics;
using SettingsDB.Settings;
using SettingsDB.Models;
using Aura.Engine.Util;
using MSClipperLib;

namespace Slicer {
    public static partial class SlicerHelper {
        /// <summary>
        /// Layers come back in the order of zUMs, and the tick on generationData is advanced only
        /// after every layer has been sliced and cleaned.
        /// </summary>
        public static List<MeshProcessingLayer> SliceModel(ITriangleEntity trianglesModel, List<int> zUMs, GenerationService generationData) {
            var output = new List<MeshProcessingLayer>();

            foreach (var i in zUMs) output.Add(new MeshProcessingLayer(i));

            // Each worker writes only to its own layer and only reads the model, so the layers can
            // be sliced in parallel; MakePolygons runs only after all of them finish.
            Parallel.ForEach(output, layerIndex => SliceModelLayer(trianglesModel, layerIndex));

            foreach (var i in output) i.MakePolygons();

            //Adjust Z to 0
            foreach (var layerIndex in output) for (var i1 = 0; i1 < layerIndex.PolygonList.Count; i1++) for (var index = 0; index < layerIndex.PolygonList[i1].Count; index++) layerIndex.PolygonList[i1][index] = new IntPoint(layerIndex.PolygonList[i1][index].X, layerIndex.PolygonList[i1][index].Y, 0);

            //Trim empty polygons
            foreach (var meshProcessingLayer in output) {
                var newPoly = new List<List<IntPoint>>();
                // Null polygons and polygons with no points are dropped, so every polygon that
                // remains has at least one point.
                foreach (var poly in meshProcessingLayer.PolygonList) if (poly != null && poly.Count > 0) newPoly.Add(poly);
                meshProcessingLayer.PolygonList = newPoly;
            }

            generationData.IncrementTick();
            return output;
        }

        /// <summary>
        /// Cuts every face of the model that crosses the layer's plane into one segment of the
        /// layer's outline.
        /// </summary>
        public static void SliceModelLayer(ITriangleEntity trianglesModel, MeshProcessingLayer layer) {
            // Each face is tested on its own; a face that does not cross this layer's Z adds
            // nothing, so a layer outside the mesh's height gets no segments.
            foreach (var face in trianglesModel.Faces) {
                var p1 = trianglesModel.Vertices[face.vertexIndex[0]].position;
                var p2 = trianglesModel.Vertices[face.vertexIndex[1]].position;
                var p3 = trianglesModel.Vertices[face.vertexIndex[2]].position;
                // start and end give the face's Z range, which lets GetPerimeterSegment reject
                // faces that the plane misses before it compares single vertices.
                var start = Math.Min(p1.Z, Math.Min(p2.Z, p3.Z));
                var end = Math.Max(p1.Z, Math.Max(p2.Z, p3.Z));
                var segment = GetPerimeterSegment(layer.Z, p1, p2, p3, start, end);
                if (segment != null) layer.AddSegment(segment);
            }
        }

        public static List<LayerData> GetLayerDataForModel(ITriangleModel triangleModel, SessionSet sessionSet, int modelMax) {
            Dictionary<LayupRule, SessionSet> layupList = null;
            // Each layup rule gets its own SessionSet, derived from sessionSet and built once
            // here; CurrentSet then looks it up by rule. Without rules every height uses
            // sessionSet.
            if (triangleModel.LayupRules != null) layupList = triangleModel.LayupRules.ToDictionary(x => x, y => new SessionSet(sessionSet, y));
            SessionSet CurrentSet(double at) {
                // The rule whose height range holds `at` (micrometres) applies; where several do,
                // the one with the smallest Priority.
                var layupSmallToBig = layupList == null ? null : triangleModel.LayupRules.Where(x => x.StartHeightUM <= at && at <= x.EndHeightUM).OrderBy(x => x.Priority).GetEnumerator();
                // layupList is null exactly when LayupRules is null, so this check covers both; a
                // height that no rule covers gets the base set.
                if (layupList != null && layupSmallToBig.MoveNext()) return layupList[layupSmallToBig.Current];

                return sessionSet;
            }

            return GetLayerDataForModel(CurrentSet, sessionSet, modelMax);
        }
        public static (List<LayerData> layerData, SessionSet sessionSetForClipperTools) GetLayerDataForMask(ITriangleMask triangleMask, SessionSet sessionSet, int modelMax) {
            // A mask uses one set at every height, derived from its rule when it has one; the same
            // set is also returned to the caller.
            var sessionSetMask = triangleMask.MaskRule == null ? sessionSet : new SessionSet(sessionSet, triangleMask.MaskRule);
            return (GetLayerDataForModel(x => sessionSetMask, sessionSet, modelMax), sessionSetMask);
        }
        static List<LayerData> GetLayerDataForModel(Func<double, SessionSet> GetSetFor, SessionSet sessionSet, int modelMax) {
            var macroLayerValue = sessionSet.Profile.MacroLayerHeight;
            var offsetFromZero = sessionSet.Profile.FLThickness;
            double stepEvery = 0;
            int i;

            var step = (int)(sessionSet.Profile.MacroLayerHeight * 1000);
            var offset = (int)(sessionSet.Profile.FLThickness * 1000);
            // Profile heights are multiplied by 1000 and truncated to micrometres for the rule
            // lookups. Example: MacroLayerHeight 0.2 and FLThickness 0.3 give step 200 and offset
            // 300; with modelMax 1000, loop = ceil(700 / 200) = 4 macro layers above the first
            // layer.
            var loop = (int)Math.Ceiling((double)(modelMax - offset) / step);

            //Add FL macro layers
            var set = GetSetFor(offset);
            var macro = new LayerData {
                SessionSet = set,
                AbsoluteZMM = set.Profile.FLThickness
            };
            // The ratios for inset0, insetXP, infill and support come only from the set at the
            // first-layer height and are reused for every macro layer above it, whatever set
            // applies there; a disabled entity has ratio 0 and adds no sub-layers.
            var inset0 = set.Profile.Inset0Generate ? new KeyValuePair<bool, int>(true, set.Profile.Inset0RatioToMacro) : new KeyValuePair<bool, int>(false, 0);
            var insetXP = set.Profile.InsetXPGenerate ? new KeyValuePair<bool, int>(true, set.Profile.InsetXPRatioToMacro) : new KeyValuePair<bool, int>(false, 0);
            var infill = set.Profile.InfillGenerate ? new KeyValuePair<bool, int>(true, set.Profile.InfillRatioToMacro) : new KeyValuePair<bool, int>(false, 0);
            var support = set.Profile.GenerateSupport ? new KeyValuePair<bool, int>(true, set.Profile.SupportThickRatioToMacro) : new KeyValuePair<bool, int>(false, 0);
            //add interior layer ID flags
            if (set.Profile.Inset0Generate) macro.LayerEntity |= LayerEntity.INSET0;
            if (set.Profile.InsetXPGenerate) macro.LayerEntity |= LayerEntity.INSET_XP;
            if (set.Profile.InfillGenerate) macro.LayerEntity |= LayerEntity.INFILL_P;
            if (set.Profile.GenerateSupport) macro.LayerEntity |= LayerEntity.SUPPORT_THICK;
            if (set.Profile.AllowGenerateFiber) macro.LayerEntity |= LayerEntity.FIBER;

            // The first layer carries its set's entity flags but not MACRO.
            var data = new List<LayerData> { macro };

            //Add regular model macro layers
            for (i = 0; i < loop; i++) {
                //generate macro
                var currentMacroStep = offset + (i + 1) * step;
                // stepEvery is the bottom of macro layer i in millimetres, and currentMacroStep is
                // its top in micrometres, used to pick the set; with the numbers above, i = 0
                // spans 0.3 to 0.5 mm and uses the set at 500.
                stepEvery = macroLayerValue * i + offsetFromZero;
                set = GetSetFor(currentMacroStep);

                // Fiber is read from each macro layer's own set; fl and per both put FIBER at the
                // top of the macro layer with ratio 1.
                var fl = set.Profile.AllowGenerateFiber ? new KeyValuePair<bool, int>(true, 1) : new KeyValuePair<bool, int>(false, 0); 

                var per = set.Profile.AllowGenerateFiber ? new KeyValuePair<bool, int>(true, 1) : new KeyValuePair<bool, int>(false, 0);
                var e = CreateDictionaryOfLayersWithin(macroLayerValue, inset0, insetXP, fl, infill, per, support);

                // Within each macro layer the sub-layers are added from the bottom up.
                foreach (var fp in e.OrderBy(x => x.Key)) {
                    // The sum is in millimetres: the macro layer's base plus the sub-layer's
                    // height within it.
                    var zUM = stepEvery + fp.Key;
                    var dat = new LayerData {
                        AbsoluteZMM = zUM,
                        LayerEntity = fp.Value,
                        SessionSet = set
                    };
                    data.Add(dat);
                }
            }

            return data;
        }

        /// <summary>
        /// Maps each sub-layer height within one macro layer, measured from its bottom, to the
        /// entities made there; an entity with ratio n gets n evenly spaced heights up to stepSize.
        /// Example: stepSize 0.2, INSET0 ratio 2 and INFILL_P ratio 4 give 0.05 INFILL_P, 0.1
        /// INSET0|INFILL_P, 0.15 INFILL_P and 0.2 INSET0|INFILL_P|MACRO.
        /// </summary>
        static Dictionary<double, LayerEntity> CreateDictionaryOfLayersWithin(double stepSize, KeyValuePair<bool, int> inset0Gen, KeyValuePair<bool, int> insetXP, KeyValuePair<bool, int> fiber, KeyValuePair<bool, int> infill, KeyValuePair<bool, int> per, KeyValuePair<bool, int> support) {
            var useDictionary = new Dictionary<double, LayerEntity>();

            void Add(double add, LayerEntity e) {
                // When several entities share a height, their flags are combined in one entry
                // rather than making separate layers.
                if (!useDictionary.ContainsKey(add)) { useDictionary.Add(add, e); } else useDictionary[add] |= e;
            }

            //interiors
            if (inset0Gen.Key) { var diff = stepSize / inset0Gen.Value; for (var i = 1; i <= inset0Gen.Value; i++) { var en = Math.Round(diff * i, 4); Add(en, LayerEntity.INSET0); } }
            // Heights are rounded to 4 decimals so that one height reached through different
            // ratios, such as 0.2/2*1 and 0.2/4*2, becomes one key.
            if (insetXP.Key) { var diff = stepSize / insetXP.Value; for (var i = 1; i <= insetXP.Value; i++) { var en = Math.Round(diff * i, 4); Add(en, LayerEntity.INSET_XP); } }
            if (fiber.Key) {
                var diff = stepSize / fiber.Value;
                for (var i = 1; i <= fiber.Value; i++) {
                    var en = Math.Round(diff * i, 4);
                    Add(en, LayerEntity.FIBER);
                }
            }
            if (per.Key) { var diff = stepSize / per.Value; for (var i = 1; i <= per.Value; i++) { var en = Math.Round(diff * i, 4); Add(en, LayerEntity.FIBER); } }
            if (infill.Key) { var diff = stepSize / infill.Value; for (var i = 1; i <= infill.Value; i++) { var en = Math.Round(diff * i, 4); Add(en, LayerEntity.INFILL_P); } }
            if (support.Key) { var diff = stepSize / support.Value; for (var i = 1; i <= support.Value; i++) { var en = Math.Round(diff * i, 4); Add(en, LayerEntity.SUPPORT_THICK); } }

            // This indexer needs a key equal to stepSize, which is the rounded last step of an
            // enabled entity; if no entity is enabled it throws KeyNotFoundException.
            useDictionary[stepSize] = useDictionary[stepSize] | LayerEntity.MACRO;

            return useDictionary;
        }

        /// <summary>
        /// Expands the outer perimeter and the holes of a list of islands of material
        /// </summary>
        public static List<List<List<IntPoint>>> ProcessIslandExpansion(List<List<List<IntPoint>>> islands, int outerExpansion = 0, int holesExpansion = 0) {
            // When both amounts are zero the input list itself is returned, not a copy.
            if (outerExpansion == 0 && holesExpansion == 0) return islands;
            var newIsles = new List<List<IntPoint>>();
            // Each island holds its outline at index 0, followed by its holes.
            foreach (var isle in islands) {
                var holder = new List<List<IntPoint>>();
                if (outerExpansion != 0) {
                    var outerTemp = PolygonHelper.Offset(isle[0], outerExpansion); //Whenever     expanding outer      perimeter
                    // An island whose offset outline fails TrueAny is dropped together with its
                    // holes.
                    if (!outerTemp.TrueAny()) continue;
                    holder.AddRange(outerTemp);
                } else holder.Add(isle[0]);
                if (holesExpansion != 0) {
                    // The holes are offset by holesExpansion and subtracted from the outline, and
                    // the result is flattened back into plain polygons.
                    holder = PolygonHelper.Flatten(PolygonHelper.Difference(holder, PolygonHelper.Offset(isle.Skip(1).ToList(), holesExpansion))); //Whenever expanding holes perimeters
                } else holder.AddRange(isle.Skip(1));
                newIsles.AddRange(holder);
            }
            // Outlines and holes from all islands are gathered in one list, which
            // ProcessIntoSeparateIsland groups into islands again.
            return PolygonHelper.ProcessIntoSeparateIsland(newIsles);
        }

        /// <summary>
        /// A face gives a segment only when one vertex sits alone on one side of the plane:
        /// strictly below it with the other two at or above, or at or above it with the other two
        /// below. A face with all three vertices at or above offset, such as a flat face lying in
        /// the plane, gives null.
        /// </summary>
        private static SlicePerimeterSegment GetPerimeterSegment(int offset, IntPoint p1, IntPoint p2, IntPoint p3, long start, long end) {
            SlicePerimeterSegment ppl;
            if (offset < start || offset > end) { return null; }
            // The lone vertex is passed first. The other two swap places between the below and the
            // above cases, so the segment's direction follows the face's vertex order the same way
            // in both.
            if (p1.Z < offset && p2.Z >= offset && p3.Z >= offset)
                ppl = GetIntersectionSegment(p1, p3, p2, offset);
            else if (p1.Z >= offset && p2.Z < offset && p3.Z < offset)
                ppl = GetIntersectionSegment(p1, p2, p3, offset);
            else if (p2.Z < offset && p1.Z >= offset && p3.Z >= offset)
                ppl = GetIntersectionSegment(p2, p1, p3, offset);
            else if (p2.Z >= offset && p1.Z < offset && p3.Z < offset)
                ppl = GetIntersectionSegment(p2, p3, p1, offset);
            else if (p3.Z < offset && p2.Z >= offset && p1.Z >= offset)
                ppl = GetIntersectionSegment(p3, p2, p1, offset);
            else if (p3.Z >= offset && p2.Z < offset && p1.Z < offset)
                ppl = GetIntersectionSegment(p3, p1, p2, offset);
            else return null;
            return ppl;
        }

        private static SlicePerimeterSegment GetIntersectionSegment(IntPoint lone, IntPoint first, IntPoint second, long z) {
            var segment = new SlicePerimeterSegment();
            // Each end point is interpolated along an edge from lone with t = (z - lone.Z) /
            // (partner.Z - lone.Z). The divisor is never zero, because lone lies on the other side
            // of z from both partners. Adding 0.5 before the cast rounds non-negative values to
            // the nearest integer. Example: lone (0,0,0), first (100,0,200) and z 50 give t 0.25
            // and X 25.
            segment.Start.X = (long)(lone.X + (double)(first.X - lone.X) * (double)(z - lone.Z) / (first.Z - lone.Z) + 0.5);
            segment.Start.Y = (long)(lone.Y + (double)(first.Y - lone.Y) * (double)(z - lone.Z) / (first.Z - lone.Z) + 0.5);
            segment.Start.Z = z;
            segment.End.X = (long)(lone.X + (double)(second.X - lone.X) * (double)(z - lone.Z) / (second.Z - lone.Z) + 0.5);
            segment.End.Y = (long)(lone.Y + (double)(second.Y - lone.Y) * (double)(z - lone.Z) / (second.Z - lone.Z) + 0.5);
            segment.End.Z = z;
            return segment;
        }
    }

    /// <summary>
    /// Holds one triangle as three indices into the model's vertex list.
    /// </summary>
    public class OptimizedFace {
        public int[] vertexIndex = new int[3];
    }

    /// <summary>
    /// A mesh point paired with a list of face indices that use it; the list starts empty.
    /// </summary>
    public class OptimizedPoint3 {
        public IntPoint position;
        public List<int> usedByFacesList = new List<int>();

        public OptimizedPoint3(IntPoint position) {
            this.position = position;
        }

    }
}

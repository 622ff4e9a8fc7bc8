/*
 * Drives the slicing engine's filler code on simple rectangles given in micrometres and checks
 * where insets, infill, thin lines, support, brim and skirt end up. Session builds a
 * default-settings session, and a callback may adjust the profile before use. Engine wires the
 * helper objects together, and its Layer method creates a first, macro or regular micro layer and
 * fills in its areas. Full runs must call GenerateInset0Async first and pass that result on to
 * print-layer generation or support generation, blocking on .Result or .Wait. Smaller tests call
 * single producers or static helpers directly, and one of them uses a spy subclass to capture an
 * argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura.Engine.Util.PolygonOptimizer;
using Aura.Engine.Util.Services;
using Aura.Models.Entities;
using Aura.Models.Enums;
using EntityFiller;
using EntityFiller.MicroLayer;
using LayersStruct;
using LayersStruct.PrintLayer.ModelPrintLayer;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using LM.Enums;
using MSClipperLib;
using SettingsDB.Models;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using Slicer;
using Xunit;

namespace Aura.Tests
{
    public class EntityFillerTests
    {
        /// <summary>
        /// These flags mark a layer that carries inset 0, plastic insets, plastic infill and thick
        /// support. Macro layers add LayerEntity.MACRO on top of this value.
        /// </summary>
        private const LayerEntity AllEntities = LayerEntity.INSET0 | LayerEntity.INSET_XP | LayerEntity.INFILL_P | LayerEntity.SUPPORT_THICK;

        /// <summary>
        /// With x0 &lt; x1 and y0 &lt; y1 the corners run counter-clockwise, starting from the
        /// lower left corner.
        /// </summary>
        private static List<IntPoint> Rect(long x0, long y0, long x1, long y1)
        {
            return new List<IntPoint> { new IntPoint(x0, y0), new IntPoint(x1, y0), new IntPoint(x1, y1), new IntPoint(x0, y1) };
        }

        /// <summary>
        /// Each outline becomes an island of its own: a list of rings holding only that outline,
        /// with no holes.
        /// </summary>
        private static List<List<List<IntPoint>>> Islands(params List<IntPoint>[] outers)
        {
            return outers.Select(o => new List<List<IntPoint>> { o }).ToList();
        }

        /// <summary>
        /// A session of default settings: one plastic slot for every plastic role and one composite
        /// slot for the fiber roles.
        /// </summary>
        private static SessionSet Session(Action<ProfileSettings> setup = null)
        {
            var printer = new PrinterSettings(true);
            var profile = new ProfileSettings(true);
            setup?.Invoke(profile);
            var slot = new SlotSettings(printer.GUID, true);
            var plastic = new SEMModel(new SlotExtruderMaterialSetting(slot.GUID, true), slot, new ExtruderPSettings(printer.GUID, true), new PlasticSettings(true));
            var fiberSlot = new SlotSettings(printer.GUID, true);
            // The fiber slot gets index 1, so the plastic and fiber slots never share a slot
            // index.
            fiberSlot.SlotIndex.Total = 1;
            var fiber = new SEMModel(new SlotExtruderMaterialSetting(fiberSlot.GUID, true), fiberSlot, new ExtruderCSettings(printer.GUID, true), new CompositeSettings(true));
            // The eight plastic role positions all take the same plastic entry, and the two final
            // positions take the fiber entry.
            var session = new SessionModel(printer, profile, plastic, plastic, plastic, plastic, plastic, plastic, plastic, plastic, fiber, fiber);
            return new SessionSet(session, Edition.OPEN);
        }

        /// <summary>
        /// The engine's helpers, wired as the slicing engine wires them.
        /// </summary>
        private sealed class Engine
        {
            public readonly UtilHelpers Helpers;
            public readonly ILayerStructFactory LayerStructFactory = new LayerStructFactory();
            public readonly EntityFillerFactory Factory = new EntityFillerFactory();
            public readonly ISupportHelperWrapper SupportHelper;
            public readonly IEntityFillerHelperWrapper FillerHelper;

            public Engine()
            {
                var optimizer = new PolygonOptimizer();
                var util = new InfillHelperUtil();
                var plastic = new InfillHelperPlastic(util);
                var insetPlastic = new InsetPlasticHelper();
                // The plastic and fiber infill helpers share one InfillHelperUtil instance, and
                // the fiber inset helper shares the optimizer passed to UtilHelpers.
                Helpers = new UtilHelpers(insetPlastic, util, plastic, new InsetFiberHelper(optimizer), new InfillHelperFiber(util), optimizer);
                // Support generation reuses the same inset and plastic infill helpers as the
                // layers themselves.
                SupportHelper = new SupportHelperWrapper(insetPlastic, plastic);
                FillerHelper = new EntityFillerHelperWrapper(Helpers, SupportHelper, LayerStructFactory);
            }

            public MicroLayerBase Layer(SessionSet set, int index, int macroIndex, int z, LayerEntity entity, List<List<List<IntPoint>>> area)
            {
                // Index 0 always produces a first layer, even when MACRO is set. For any other
                // index, the MACRO flag decides between a macro layer and a regular one.
                MicroLayerBase layer = index == 0
                    ? Factory.CreateMicroLayerFirst(z, index, macroIndex, entity, LayerStructFactory, set, Helpers, FillerHelper, Factory)
                    : entity.HasFlag(LayerEntity.MACRO)
                        ? Factory.CreateMicroLayerMacro(z, index, macroIndex, entity, LayerStructFactory, set, Helpers, FillerHelper, Factory)
                        : Factory.CreateMicroLayerRegular(z, index, macroIndex, entity, LayerStructFactory, set, Helpers, FillerHelper, Factory);
                // The areas are created from the island outlines before the layer is returned. All
                // three infill angles are set to 45 for every layer.
                layer.CreateAllAreas(area);
                layer.SetInfillAngles(45, 45, 45);
                return layer;
            }
        }

        private static bool Inside(IntPoint p, long x0, long y0, long x1, long y1)
        {
            // A micrometre of rounding is allowed on the border.
            return p.X >= x0 - 1 && p.X <= x1 + 1 && p.Y >= y0 - 1 && p.Y <= y1 + 1;
        }

        private static IEnumerable<IntPoint> Points(IEnumerable<Segment> segments)
        {
            // Both end points of each segment are emitted, so a point shared by consecutive
            // segments appears twice; the checks that use this only test containment.
            return segments.SelectMany(s => new[] { s.StartPoint, s.EndPoint });
        }

        [Fact]
        public void FirstMacroAndRegularMicroLayersOfASquareGetTheirInsetsAndInfill()
        {
            var engine = new Engine();
            var set = Session(p =>
            {
                // One top and one bottom solid layer: the lowest and highest macro layers turn
                // solid, and the ones in the middle do not.
                p.InfillSTopLayerCount.Total = 1;
                p.InfillSBottomLayerCount.Total = 1;
            });
            var square = Islands(Rect(0, 0, 20000, 20000));

            // A first layer, then five macro layers with one regular (inset 0 only) layer below each.
            var layers = new List<MicroLayerBase> { engine.Layer(set, 0, 0, 200, AllEntities, square) };
            // For k = 1 the regular layer is index 1 at z 350 and the macro layer is index 2 at z
            // 500. Both share macro index k, so k = 5 ends at index 10, z 1700, giving 11 layers
            // in all.
            for (var k = 1; k <= 5; k++)
            {
                layers.Add(engine.Layer(set, 2 * k - 1, k, 200 + 300 * k - 150, LayerEntity.INSET0, square));
                layers.Add(engine.Layer(set, 2 * k, k, 200 + 300 * k, AllEntities | LayerEntity.MACRO, square));
            }

            var model = new SlicedModel(layers, set, engine.FillerHelper);
            var generation = new GenerationService();
            // Inset 0 is generated first, and its result is fed into print-layer generation;
            // .Result blocks until each step finishes.
            var inset0 = model.GenerateInset0Async(generation, CancellationToken.None).Result;
            var printLayers = model.GeneratePrintLayersAsync(inset0, generation, CancellationToken.None).Result;

            Assert.Equal(layers.Count, printLayers.Count);
            IPrintIsland Island(int i) => Assert.Single(printLayers[i].Islands);

            // The first layer is a bottom: inset 0 and solid infill.
            Assert.NotEmpty(Island(0).Insets0Plastic);
            Assert.NotEmpty(Island(0).SolidInfills);

            // A regular layer between macro layers prints only its own inset 0.
            var regular = Island(5);
            Assert.NotEmpty(regular.Insets0Plastic);
            // A regular layer may have a null or an empty cellular infill list; both count as
            // having no infill.
            Assert.True(regular.CellularInfills == null || regular.CellularInfills.Count == 0);

            // A macro layer in the middle: inset 0, the plastic insets and cellular infill inside them.
            var macro = Island(6);
            Assert.NotEmpty(macro.Insets0Plastic);
            Assert.NotEmpty(macro.InsetsXPlastic);
            // All segments of all cellular polygons are flattened, so the check covers every
            // infill line.
            var infill = macro.CellularInfills.SelectMany(c => c.SegmentPolygons).SelectMany(s => s).ToList();
            Assert.NotEmpty(infill);
            Assert.All(Points(infill), p => Assert.True(Inside(p, 0, 0, 20000, 20000)));

            // The top macro layer is solid.
            Assert.NotEmpty(Island(layers.Count - 1).SolidInfills);
        }

        /// <summary>
        /// The middle macro layer's island of a 20 mm wall of the given thickness, sliced as a
        /// first layer and five macro layers with one regular layer below each.
        /// </summary>
        private static (SessionSet set, IPrintIsland island) MiddleOfAWall(long width)
        {
            var engine = new Engine();
            var set = Session(p =>
            {
                p.InfillSTopLayerCount.Total = 1;
                p.InfillSBottomLayerCount.Total = 1;
            });
            // The wall is 20 mm long along x, and its thickness runs along y.
            var part = Islands(Rect(0, 0, 20000, width));
            var layers = new List<MicroLayerBase> { engine.Layer(set, 0, 0, 200, AllEntities, part) };
            for (var k = 1; k <= 5; k++)
            {
                layers.Add(engine.Layer(set, 2 * k - 1, k, 200 + 300 * k - 150, LayerEntity.INSET0, part));
                layers.Add(engine.Layer(set, 2 * k, k, 200 + 300 * k, AllEntities | LayerEntity.MACRO, part));
            }

            var model = new SlicedModel(layers, set, engine.FillerHelper);
            var generation = new GenerationService();
            var inset0 = model.GenerateInset0Async(generation, CancellationToken.None).Result;
            var printLayers = model.GeneratePrintLayersAsync(inset0, generation, CancellationToken.None).Result;
            // Print layer 6 is the macro layer for k = 3 at z 1100, two macro layers away from
            // both the bottom and the top, so neither solid rule reaches it.
            return (set, Assert.Single(printLayers[6].Islands));
        }

        [Theory]
        [InlineData(1200, true)]
        [InlineData(20000, false)]
        public void AWallThinnerThanTwoInsetWidthsGetsAThinLineAlongItsMiddleAndAWideSquareNone(long width, bool thin)
        {
            var (set, island) = MiddleOfAWall(width);
            // A null SolidInfills list is treated the same as an empty one.
            var middle = island.SolidInfills?.SelectMany(i => i.SegmentPolygons).ToList() ?? new List<List<Segment>>();

            if (!thin)
            {
                // Inside the inset loops of a wide square the middle layer has sparse infill only.
                Assert.Empty(middle);
                return;
            }

            // Inset 0 leaves a strip narrower than one plastic inset: a single line along the
            // wall's middle fills it, extruded at the strip's own width.
            var line = Assert.Single(middle);
            // For width 1200, every point of the line must lie at y 599 to 601, the wall's centre
            // line.
            Assert.All(Points(line), p => Assert.InRange(p.Y, width / 2 - 1, width / 2 + 1));
            Assert.True(line.Sum(s => s.LengthUM) > 15000);
            // The strip is the wall thickness minus two inset-0 widths. The line's actual width is
            // its correction factor times the solid infill width for layer 6, and it must match
            // the strip to within 20 µm.
            var strip = width - 2 * set.Profile.Inset0EWUM;
            Assert.All(line, s => Assert.InRange(s.ExtrusionWidthCorrection * set.Profile.GetInfillPSolidEWUM(6), strip - 20, strip + 20));
        }

        [Fact]
        public void AnInnerInsetLoopThatNearlyClosesBecomesOneLineAtItsOwnWidth()
        {
            // Inset 0 leaves 660 µm: the 480 µm inner inset's loop would run twice along a
            // 180 µm strip, so it is merged into one line along the wall's middle.
            var (_, island) = MiddleOfAWall(1500);
            var paths = island.InsetsXPlastic.SelectMany(i => i.Outers).SelectMany(o => o).ToList();
            // This asserts that exactly one path is longer than 15 mm; shorter inset paths may
            // exist beside it.
            var line = Assert.Single(paths, p => p.Sum(s => s.LengthUM) > 15000);
            // Half of the 1500 µm wall is 750, so the merged line runs along y 749 to 751.
            Assert.All(Points(line), p => Assert.InRange(p.Y, 749, 751));
            // A correction of 1.0 means the merged inset keeps its own extrusion width, unlike the
            // thin infill line, which is rescaled.
            Assert.All(line, s => Assert.Equal(1.0, s.ExtrusionWidthCorrection));
        }

        [Theory]
        [InlineData(InfillType.LINE)]
        [InlineData(InfillType.GRID)]
        [InlineData(InfillType.TRIANGLES)]
        [InlineData(InfillType.ZIGZAG)]
        [InlineData(InfillType.Concentric)]
        public void EachCellularPatternFillsASquareWithLinesInsideIt(InfillType type)
        {
            // The factory picks the producer class from the pattern type, so each case of the
            // theory runs a different producer.
            var producer = new EntityFillerFactory().CreateCellularInfillProducer(new InfillHelperPlastic(new InfillHelperUtil()), type);

            var lines = producer.GetInfills(Islands(Rect(0, 0, 20000, 20000)), 400, 20, 45, 0);

            Assert.NotEmpty(lines);
            Assert.All(Points(lines.SelectMany(l => l)), p => Assert.True(Inside(p, 0, 0, 20000, 20000)));
        }

        [Theory]
        [InlineData(FiberInfillType.SOLID)]
        [InlineData(FiberInfillType.CELLULAR_RHOMBIC)]
        [InlineData(FiberInfillType.CELLULAR_ISOGRID)]
        [InlineData(FiberInfillType.CELLULAR_ANISOGRID)]
        [InlineData(FiberInfillType.CELLULAR_TETRAGRID)]
        public void EachFiberPatternFillsASquareWithPathsInsideIt(FiberInfillType type)
        {
            var engine = new Engine();
            var set = Session(p =>
            {
                p.AllowGenerateFiber.Total = true;
                p.GenerateFiberInfill.Total = true;
                // Both fiber switches are turned on, and InfillFType selects the pattern under
                // test.
                p.InfillFType.Total = type;
            });
            var producer = engine.Factory.CreateFiberInfillProducer(set, engine.Factory, engine.LayerStructFactory, engine.Helpers, 1000, 3);

            // The outline is a single 60 mm square, and every point of every returned polygon must
            // stay inside it.
            var (polygons, _) = producer.GetInfills(Islands(Rect(0, 0, 60000, 60000)), set, 3);

            Assert.NotEmpty(polygons);
            Assert.All(Points(polygons.SelectMany(p => p.Polygon)), p => Assert.True(Inside(p, 0, 0, 60000, 60000)));
        }

        /// <summary>
        /// A T: a 10 mm stem for the first ten layers, then a bar that reaches 10 mm past the stem
        /// on both sides. Every layer is a macro layer of its own.
        /// </summary>
        private static (List<MicroLayerBase> layers, List<ISlicedModel> models) SliceT(Engine engine, SessionSet set)
        {
            var layers = new List<MicroLayerBase>();
            for (var i = 0; i < 20; i++)
            {
                // Layers 0 to 9 are the 10 mm stem. Layers 10 to 19 are the bar from x -10000 to
                // 20000, which overhangs by 10 mm on each side. Each layer is a macro layer with
                // its own macro index, at z from 200 to 4000.
                var area = i < 10 ? Islands(Rect(0, 0, 10000, 10000)) : Islands(Rect(-10000, 0, 20000, 10000));
                layers.Add(engine.Layer(set, i, i, 200 * (i + 1), AllEntities | LayerEntity.MACRO, area));
            }

            var model = new SlicedModel(layers, set, engine.FillerHelper);
            return (layers, new List<ISlicedModel> { model });
        }

        private static Dictionary<int, (List<List<List<IntPoint>>> support, List<List<List<IntPoint>>> interfaces)> Supports(Engine engine, SessionSet set, List<ISlicedModel> models)
        {
            foreach (var model in models)
            {
                // Inset 0 must exist on every model before the macro groups and support areas are
                // computed.
                model.GenerateInset0Async(new GenerationService(), CancellationToken.None).Wait();
            }

            // These are the distinct Z heights across all models, in ascending order, used to
            // group the layers into macro groups.
            var zs = models.SelectMany(m => m.MicroLayers).Select(l => l.AbsoluteZUM).Distinct().OrderBy(z => z).ToList();
            var groups = engine.FillerHelper.GetMacroGroupsForModels(models, zs);
            // Only layers flagged SUPPORT_THICK are handed to support generation.
            var layers = groups.SelectMany(g => g).Where(l => l.LayerEntity.HasFlag(LayerEntity.SUPPORT_THICK)).ToList();
            var result = engine.SupportHelper.GenerateSupportAreasAsync(layers, groups, Array.Empty<byte>(), new Point3D(0, 0, 0), set, CancellationToken.None).Result;
            // The results are keyed by layer index. The first item holds
            // SupportAreaWholeWithoutPlastic, and the second holds SupportAreaWhole.
            return result.ToDictionary(r => r.Key.LayerIndex, r => (r.Value.SupportAreaWholeWithoutPlastic, r.Value.SupportAreaWhole));
        }

        private static IEnumerable<IntPoint> Points(List<List<List<IntPoint>>> islands)
        {
            // A null island list yields no points instead of throwing.
            return islands == null ? Enumerable.Empty<IntPoint>() : islands.SelectMany(i => i).SelectMany(r => r);
        }

        [Theory]
        [InlineData(SupportInfillType.LINEAR)]
        [InlineData(SupportInfillType.GRID)]
        public void AnOverhangGetsSupportBelowItsArmsWithInterfaceLayersAtTheTop(SupportInfillType type)
        {
            var engine = new Engine();
            var set = Session(p =>
            {
                p.GenerateSupport.Total = true;
                p.SupportFillType.Total = type;
                p.GenerateSupportTopInterface.Total = true;
                p.SupportTopInterfaceLayerCount.Total = 2;
            });

            // The T again, now with a regular (inset 0) layer inside every macro layer, as the
            // slicer makes them, and through the whole model collection.
            var layers = new List<MicroLayerBase>();
            for (var i = 0; i < 25; i++)
            {
                // z = 150 (i + 1) runs from 150 to 3750. The stem covers i 0 to 12, up to z 1950,
                // and the bar starts at i 13, z 2100.
                var z = 150 * (i + 1);
                var area = z < 2000 ? Islands(Rect(0, 0, 10000, 10000)) : Islands(Rect(-10000, 0, 20000, 10000));
                var entity = i % 2 == 0 ? AllEntities | LayerEntity.MACRO : LayerEntity.INSET0;
                // (i + 1) / 2 gives macro index 0 for i 0, 1 for i 1 and 2, and 2 for i 3 and 4,
                // so each odd regular layer shares its macro index with the macro layer above it.
                layers.Add(engine.Layer(set, i, (i + 1) / 2, z, entity, area));
            }

            var collection = new SlicedModelsCollection(set, engine.LayerStructFactory, new LayersStruct.PPBlocksCollection.PPBlocksBuilderHelperWrapper(), engine.FillerHelper, engine.SupportHelper)
            {
                Models = new List<ISlicedModel> { new SlicedModel(layers, set, engine.FillerHelper) }
            };
            // The print layers of all macro blocks are flattened into one list in their original
            // order.
            var printLayers = collection.GeneratePrintLayersAsync(Array.Empty<byte>(), new Point3D(0, 0, 0), new GenerationService(), CancellationToken.None).Result
                .PrintLayersMacros.SelectMany(m => m.PrintLayers).ToList();

            // Support stands under both arms, kept the XY distance away from the stem, and nothing
            // stands under the stem or at the height of the arms.
            var xy = (int)(set.Profile.SupportXYDistance * 1000);
            // Print layer 2 is the macro layer at z 450, well below the arms.
            var thick = Points(printLayers[2].SupportThick.Select(s => s.Contour).ToList()).ToList();
            Assert.Contains(thick, p => p.X < 0);
            Assert.Contains(thick, p => p.X > 10000);
            // Each support point must be at least the XY distance from the stem, with 50 µm of
            // slack.
            Assert.All(thick, p => Assert.True(p.X <= -xy + 50 || p.X >= 10000 + xy - 50));
            Assert.All(printLayers.Where(l => l.AbsoluteZUM >= 2000), l => Assert.Empty(l.SupportThick.Concat(l.SupportThin).Concat(l.SupportInterface)));

            // The highest support layers below the arms are interface, the lower ones are not.
            var withInterface = printLayers.Where(l => l.SupportInterface.Count > 0).Select(l => l.AbsoluteZUM).ToList();
            var withThick = printLayers.Where(l => l.SupportThick.Count > 0).Select(l => l.AbsoluteZUM).ToList();
            Assert.NotEmpty(withInterface);
            // Every interface layer lies above every layer that has thick support.
            Assert.True(withInterface.Min() > withThick.Max());

            // The first layer gets a brim around the model and the support.
            Assert.NotNull(printLayers[0].ModelBrim);
        }

        [Fact]
        public void ABlockMaskRemovesSupportWhereItLiesAndAnEnforceMaskAddsIt()
        {
            var engine = new Engine();
            var set = Session(p =>
            {
                p.GenerateSupport.Total = true;
                p.SupportFillType.Total = SupportInfillType.LINEAR;
            });
            var (layers, models) = SliceT(engine, set);
            // Only the ten stem layers get masks; the last argument to AddMask is 1 for both.
            foreach (var layer in layers.Take(10))
            {
                // A blocker under the left arm; an enforcer beside the stem where nothing overhangs.
                layer.AddMask(MaskType.SUPPORT_BLOCKER, Islands(Rect(-12000, -1000, -5000, 11000)), set, AllEntities, 1);
                layer.AddMask(MaskType.SUPPORT_ENFORCER, Islands(Rect(0, -8000, 10000, -3000)), set, AllEntities, 1);
            }

            var supports = Supports(engine, set, models);

            // Layer 3 sits at z 800, under the arms. The blocker clears everything left of x
            // -5000, the part of the left arm between -5000 and 0 keeps support, the enforcer adds
            // support below y -2000, and the right arm is untouched.
            var points = Points(supports[3].support).ToList();
            Assert.DoesNotContain(points, p => p.X < -5000);
            Assert.Contains(points, p => p.X < 0);
            Assert.Contains(points, p => p.Y < -2000);
            Assert.Contains(points, p => p.X > 10000);
        }
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AChunksTopInterfaceTakesTheChunksAboveOnlyWhileTheTopInterfaceIsOn(bool topInterface)
        {
            var set = Session(p =>
            {
                p.GenerateSupportTopInterface.Total = topInterface;
                p.SupportTopInterfaceLayerCount.Total = 1;
            });
            // Two chunks, each with an empty layer list: the lower one has its contact at x 0 to
            // 1000, and the upper one at x 5000 to 6000.
            var chunks = new List<(List<SupportLayerData>, SupportHelper.SupportMacroLayerAreas)>
            {
                (new List<SupportLayerData>(), new SupportHelper.SupportMacroLayerAreas { TopContactArea = Islands(Rect(0, 0, 1000, 1000)) }),
                (new List<SupportLayerData>(), new SupportHelper.SupportMacroLayerAreas { TopContactArea = Islands(Rect(5000, 0, 6000, 1000)) }),
            };

            var optimized = SupportHelper.OptimizeByChunks(chunks, set, CancellationToken.None).Result;

            // The lower chunk always keeps its own contact; the contact of the chunk above joins
            // it only as an interface layer, and a disabled interface counts as zero layers.
            var lower = Points(optimized[0].LayersAreas).ToList();
            Assert.Contains(lower, p => p.X <= 1000);
            // Points from x 5000 can only come from the upper chunk's contact, so they must appear
            // exactly when the top interface is enabled.
            Assert.Equal(topInterface, lower.Any(p => p.X >= 5000));
        }

        [Fact]
        public void BrimAndSkirtSurroundASquareAtTheirDistances()
        {
            var set = Session(p =>
            {
                p.GenerateBrim.Total = true;
                p.BrimLoops.Total = 2;
                // The expected positions below read these settings as millimetres: 1 becomes 1000
                // µm and, for the skirt, 5 becomes 5000 µm.
                p.BrimDistanceToPart.Total = 1;
                p.GenerateSkirt.Total = true;
                p.SkirtLoops.Total = 1;
                p.SkirtDistance.Total = 5;
            });
            var square = Islands(Rect(0, 0, 20000, 20000));

            // The brim and skirt objects are created through the factory lambdas, and both
            // surround the same 20 mm square.
            var brim = EntityFillerHelper.GenerateBrim(set, () => new LayersStruct.PrintLayerFirst.ModelBrim(set, 0), square);
            var skirt = EntityFillerHelper.GenerateSkirt(set, () => new LayersStruct.PrintLayerFirst.ModelSkirt(set, 0), square);

            // The first brim loop's centre line lies the brim distance plus half a width from the
            // square; the skirt lies past the whole brim by its own distance plus half its width.
            var brimWidth = set.Profile.BrimEWUM;
            // This takes each loop's leftmost start x and sorts descending, so the loop nearest
            // the square comes first.
            var brimLeft = brim.BrimLoops.SelectMany(l => l).Select(loop => loop.Min(s => s.StartPoint.X)).OrderByDescending(x => x).ToList();
            Assert.Equal(2, brimLeft.Count);
            Assert.InRange(brimLeft[0], -1000 - brimWidth / 2 - 10, -1000 - brimWidth / 2 + 10);
            // The second loop lies one full brim width further out than the first: -1000 - 3w/2
            // instead of -1000 - w/2, each within 10 µm.
            Assert.InRange(brimLeft[1], -1000 - brimWidth * 3 / 2 - 10, -1000 - brimWidth * 3 / 2 + 10);
            var skirtLeft = skirt.SkirtLoops.SelectMany(l => l).Single().Min(s => s.StartPoint.X);
            // The outer edge of the two brim loops is at -(1000 + 2w). The skirt adds its 5000 µm
            // distance and half its own width beyond that edge.
            var expected = -(brimWidth * 2 + 1000 + 5000 + set.Profile.SkirtEWUM / 2);
            Assert.InRange(skirtLeft, expected - 10, expected + 10);
        }

        [Fact]
        public void NoBottomLayersLeaveTheFirstMacroLayerItsArea()
        {
            var engine = new Engine();
            var set = Session();
            var square = Islands(Rect(0, 0, 20000, 20000));
            var macro = (MicroLayerMacro)engine.Layer(set, 2, 1, 500, AllEntities | LayerEntity.MACRO, square);
            // The area result is set before CreateSIA runs, and the test checks that this area is
            // not emptied.
            macro.ChangeAreaRes(square);

            EntityFillerHelper.CreateSIA(0, new List<MicroLayerMacro> { macro }, 1, 0);

            Assert.NotEmpty(macro.AreaRes);
        }

        /// <summary>
        /// The spy records the minimum segment length it is given and returns nulls instead of
        /// building any infill.
        /// </summary>
        private sealed class IsogridSpy : InfillHelperFiber
        {
            public int MinSegmentLengthUM;

            public IsogridSpy() : base(new InfillHelperUtil()) { }

            public override (List<PolygonFiber> polygonFibers, List<Segment> segmentFibers) GetIsogridInfill(
                List<List<List<IntPoint>>> islands, in IsogridFiberInfillData data)
            {
                MinSegmentLengthUM = data.FiberInfillData.MinSegmentLengthUM;
                return (null, null);
            }
        }

        [Fact]
        public void IsogridFiberInfillTakesTheCellularMinimumSegmentLength()
        {
            var set = Session(p => p.InfillFCellularMinSegmentLength.Total = 7);
            var spy = new IsogridSpy();
            // Only the fiber infill helper is supplied, and all the others are null, so the
            // producer must reach the spy without needing them.
            var helpers = new UtilHelpers(null, null, null, null, spy, null);

            new FiberInfillProducerCellularIsogrid(set, new LayerStructFactory(), helpers, 200, 0, FiberInfillType.CELLULAR_ISOGRID)
                .GetInfills(Islands(Rect(0, 0, 20000, 20000)), set, 0);

            // The profile value of 7 must reach the fiber data scaled by 1000, as 7000.
            Assert.Equal(7000, spy.MinSegmentLengthUM);
        }

        [Fact]
        public void OverhangMarkingPassesOverAPerimeterThatIsOnlyOnePoint()
        {
            // The start and end points are the same, so this perimeter has zero length.
            var point = new Segment(new IntPoint(100, 100), new IntPoint(100, 100));
            var perimeters = new List<List<List<Segment>>> { new List<List<Segment>> { new List<Segment> { point } } };

            EntityFillerHelper.MarkSegmentsAsOverhang(perimeters, new List<List<List<IntPoint>>>(), 20, 1.0);

            // The run is skipped, and the zero-length segment is then cleared with the other small ones.
            Assert.Empty(perimeters.SelectMany(inset => inset).SelectMany(polygon => polygon));
        }
    }
}

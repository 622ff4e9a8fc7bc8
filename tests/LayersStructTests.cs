/*
 * Exercises the layer and block-building pipeline through xUnit facts. Helpers build slot models,
 * a session, a builder seeded with one island's contours, and print layers. Each test then feeds
 * geometry or layer objects into the builder and inspects only the PPBlocks appended after a
 * recorded start count. That keeps the setup blocks from AddStartPreparation and the earlier calls
 * out of every check. Assertions look at the order and coordinates of entity markers, travels,
 * moves, retracts, heat-ups and tool changes rather than at whole block lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura.Engine.PostProcessor.Blocks;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.PolygonOptimizer;
using Aura.Models.Enums;
using LayersStruct;
using LayersStruct.BlockFactory;
using LayersStruct.PPBlocksCollection;
using LayersStruct.PrintLayer;
using LayersStruct.PrintLayer.ModelPrintLayer;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using LM.Enums;
using MSClipperLib;
using SettingsDB.Models;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using Xunit;

namespace Aura.Tests
{
    public class LayersStructTests
    {
        /// <summary>
        /// Builds a slot model whose only change from the constructor defaults is the slot index;
        /// the first SEMModel argument is left null.
        /// </summary>
        private static SEMModel PlasticSlot(int slotIndex)
        {
            var slot = new SlotSettings(Guid.NewGuid(), true);
            slot.SlotIndex.Total = slotIndex;
            return new SEMModel(null, slot, new ExtruderPSettings(Guid.NewGuid(), true), new PlasticSettings(true));
        }

        /// <summary>
        /// Same as PlasticSlot but marks the slot as Composite with composite extruder settings;
        /// the caller keeps the CompositeSettings so it can set preheat and read the preheat
        /// temperature back later.
        /// </summary>
        private static SEMModel CompositeSlot(int slotIndex, CompositeSettings composite)
        {
            var slot = new SlotSettings(Guid.NewGuid(), true);
            slot.SlotIndex.Total = slotIndex;
            slot.SlotType.Total = SlotType.Composite;
            return new SEMModel(null, slot, new ExtruderCSettings(Guid.NewGuid(), true), composite);
        }

        // One plastic slot plays every plastic role; a second slot, when given, prints the inset 0.
        private static SessionSet Session(ProfileSettings profile, SEMModel inset0 = null, SEMModel fiber = null)
        {
            var p = PlasticSlot(0);
            // Only the first slot argument takes inset0, and the last two take fiber, which stays
            // null unless a composite slot is passed.
            var model = new SessionModel(new PrinterSettings(true), profile, inset0 ?? p, p, p, p, p, p, p, p, fiber, fiber);
            return new SessionSet(model, Edition.NEAT);
        }

        /// <summary>
        /// Corners run counterclockwise with Y up; Square(10000, 10000, 20000) spans 10000 to 30000
        /// on both axes.
        /// </summary>
        private static List<IntPoint> Square(long x0, long y0, long size) => new List<IntPoint>
        {
            new IntPoint(x0, y0), new IntPoint(x0 + size, y0), new IntPoint(x0 + size, y0 + size), new IntPoint(x0, y0 + size)
        };

        private static PPBlocksCollectionBuilder Builder(SessionSet set, List<IntPoint> part, bool reinforced = false)
        {
            // The nesting is islands, then one island, then its polygons. The same list fills the
            // plain, expanded and shrunk contours, so all three equal the part, and two identical
            // contour entries are handed to the builder.
            var islands = new List<List<List<IntPoint>>> { new List<List<IntPoint>> { part } };
            var contours = new MicroLayerContours { Islands = islands, IslandsExpanded = islands, IslandsShrinked = islands };
            return new PPBlocksCollectionBuilder(new BlockFactory(), new PPBlocksBuilderHelperWrapper(), set,
                new List<MicroLayerContours> { contours, contours }, reinforced, false);
        }

        /// <summary>
        /// The index is passed for both index arguments, and the tower defaults to null.
        /// </summary>
        private static PrintLayer Layer(SessionSet set, long z, int index, IWipeTower tower = null) =>
            new PrintLayer(z, index, index, false, set, new PPBlocksBuilderHelperWrapper(), new LayerStructFactory(), tower);

        /// <summary>
        /// Drives each layer through Prepare and then GenerateBlocksToCollection, passing one
        /// lastPoint by ref through every layer's Prepare. It returns only the blocks added after
        /// the count taken on entry.
        /// </summary>
        private static List<PPBlock> Generate(IPPBlocksCollectionBuilder builder, params PrintLayer[] layers)
        {
            var start = builder.GetBlocks().Count;
            var lastPoint = builder.LastPoint;
            foreach (var layer in layers)
            {
                layer.Prepare(builder, ref lastPoint);
                layer.GenerateBlocksToCollection(ref builder);
            }

            return builder.GetBlocks().Skip(start).ToList();
        }

        [Fact]
        public void LayerWithOneSquareIslandPrintsInsetThenInfillWithTravelsBetween()
        {
            // With a default profile and no second slot, every plastic role uses slot 0.
            var set = Session(new ProfileSettings(true));
            var part = Square(10000, 10000, 20000);
            IPPBlocksCollectionBuilder builder = Builder(set, part);
            builder.AddStartPreparation();

            var optimizer = new PolygonOptimizer();
            var inset0 = new Inset0Plastic(set, optimizer, 200, 0);
            // The inset's single outer loop is the closed square, so it should yield four moves,
            // one per side.
            inset0.Outers.Add(new List<List<Segment>> { part.PointsToSegments(true) });
            var infill = new SolidInfill(set, optimizer, 200, 0);
            // Y takes the values 12000, 16000, 20000, 24000 and 28000, which gives the five infill
            // lines counted below.
            for (long y = 12000; y <= 28000; y += 4000)
                infill.SegmentPolygons.Add(new List<Segment> { new Segment(new IntPoint(12000, y), new IntPoint(28000, y)) });
            var island = new PrintIsland(new List<List<IntPoint>> { part }, new List<List<IntPoint>> { part })
            {
                Insets0Plastic = new List<IInset0Plastic> { inset0 },
                SolidInfills = new List<ISolidInfill> { infill }
            };
            var layer = Layer(set, 200, 0);
            // The model layer is created at the same Z, 200, as the print layer, which the Z check
            // below relies on.
            layer.Models.Add(new ModelPrintLayer(200) { Islands = new List<IPrintIsland> { island } });

            var blocks = Generate(builder, layer);

            // Requires exactly these two entity markers in this order, with no other entity types
            // between or around them.
            var types = blocks.OfType<CurrentEntityType>().Select(b => b.EntityType).ToList();
            Assert.Equal(new[] { EntityType.INSET0, EntityType.INFILL_SOLID_P }, types);
            var insetAt = blocks.FindIndex(b => b is CurrentEntityType c && c.EntityType == EntityType.INSET0);
            var infillAt = blocks.FindIndex(b => b is CurrentEntityType c && c.EntityType == EntityType.INFILL_SOLID_P);
            // Moves between the two markers belong to the inset, and every move after the infill
            // marker belongs to the infill.
            var insetMoves = blocks.Skip(insetAt).Take(infillAt - insetAt).OfType<Move>().ToList();
            var infillMoves = blocks.Skip(infillAt).OfType<Move>().ToList();
            Assert.Equal(4, insetMoves.Count);
            Assert.Equal(5, infillMoves.Count);
            // Every printed move must end at the layer height of 200.
            Assert.All(insetMoves.Concat(infillMoves), m => Assert.Equal(200, m.Segment.EndPoint.Z));
            // The nozzle travels to the loop, then from the loop's end to the first infill line.
            Assert.Contains(blocks.Skip(insetAt).Take(blocks.IndexOf(insetMoves[0]) - insetAt), b => b is Travel);
            Assert.Contains(blocks.Skip(infillAt).Take(blocks.IndexOf(infillMoves[0]) - infillAt), b => b is Travel);
        }

        [Fact]
        public void ToolChangeFromPlasticToCompositeRetractsChangesAndPreheats()
        {
            var composite = new CompositeSettings(true);
            composite.EnablePreheat.Total = true;
            var profile = new ProfileSettings(true);
            profile.AllowGenerateFiber.Total = true;
            var set = Session(profile, fiber: CompositeSlot(1, composite));
            var part = Square(10000, 10000, 20000);
            // The builder is made with the reinforced flag so that fiber generation is in play
            // alongside AllowGenerateFiber.
            var builder = Builder(set, part, reinforced: true);
            builder.AddStartPreparation();
            // Switching to the plastic slot and printing a loop first makes the later change start
            // from a slot that has been used.
            builder.AddChangeExtruder(set.Inset0Slot);
            builder.AddMovePolygon(set.Inset0Slot, part.PointsToSegments(true), 0.05, 40);
            // Only blocks from the plastic-to-composite change are inspected.
            var start = builder.GetBlocks().Count;

            builder.AddChangeExtruder(set.InsetFiberSlot);

            var blocks = builder.GetBlocks().Skip(start).ToList();
            var change = Assert.Single(blocks.OfType<ChangeExtruder>());
            Assert.Equal(set.Inset0Slot.SlotIndex, change.OldSlotIndex);
            Assert.Equal(set.InsetFiberSlot.SlotIndex, change.NewSlotIndex);
            // The retract must come from the old plastic slot, and the fast heat-up must target
            // the new slot at the composite preheat temperature.
            var retract = blocks.FindIndex(b => b is Retract r && r.SlotIndex == set.Inset0Slot.SlotIndex);
            var preheat = blocks.FindIndex(b => b is ExtruderHeatupFast h && h.SlotIndex == set.InsetFiberSlot.SlotIndex
                                                && h.Temperature == composite.TemperaturePreheat.Total);
            // A lower bound of 0 also fails when FindIndex returns -1, so both blocks must exist
            // and come before the ChangeExtruder block.
            Assert.InRange(retract, 0, blocks.IndexOf(change));
            Assert.InRange(preheat, 0, blocks.IndexOf(change));
        }

        [Fact]
        public void TravelHopsOnlyWhenTheProfileAsksForIt()
        {
            // The same scenario runs with hopping off and then on, and the expected hop presence
            // follows the flag.
            foreach (var zHop in new[] { false, true })
            {
                var profile = new ProfileSettings(true);
                profile.DoZHop.Total = zHop;
                var set = Session(profile);
                var part = Square(10000, 10000, 20000);
                var builder = Builder(set, part);
                builder.AddStartPreparation();
                builder.AddMovePolygon(set.Inset0Slot, part.PointsToSegments(true), 0.05, 40);
                // The second loop spans X 60000 to 65000, well clear of the first loop, so a
                // travel between them is needed.
                var far = Square(60000, 10000, 5000).PointsToSegments(true);
                // SetZFastWay is called with the Z of the builder's last point, so the far loop is
                // at the height the nozzle already has.
                far.ForEach(s => s.SetZFastWay(builder.LastPoint.Z));
                var start = builder.GetBlocks().Count;

                builder.AddMovePolygon(set.Inset0Slot, far, 0.05, 40);

                // Travels are the blocks before the first Move of the new loop.
                var travels = builder.GetBlocks().Skip(start).TakeWhile(b => !(b is Move)).OfType<Travel>().ToList();
                var hop = set.Inset0Slot.Plastic.ZHopPUM;
                // A hop shows as a travel ending ZHopPUM above the loop's start Z; with zHop
                // false, no travel may end there.
                Assert.Equal(zHop, travels.Any(t => t.Segment.EndPoint.Z == far[0].StartPoint.Z + hop));
                // Whatever path is taken, the last travel lands exactly on the first point of the
                // new loop.
                Assert.Equal(far[0].StartPoint, travels.Last().Segment.EndPoint);
            }
        }

        [Fact]
        public void TravelAcrossAnIslandGoesAroundItWhenAvoidingCrossings()
        {
            var profile = new ProfileSettings(true);
            profile.DoAvoidCrossingPerimeters.Total = true;
            var set = Session(profile);
            var part = Square(10000, 10000, 20000);
            var builder = Builder(set, part);
            builder.AddStartPreparation();
            // The left square spans X 0 to 4000 and the right one spans X 36000 to 40000, both at
            // Y 18000 to 22000, on either side of the island at 10000 to 30000.
            var left = Square(0, 18000, 4000).PointsToSegments(true);
            var right = Square(36000, 18000, 4000).PointsToSegments(true);
            left.ForEach(s => s.SetZFastWay(200));
            right.ForEach(s => s.SetZFastWay(200));
            builder.AddMovePolygon(set.Inset0Slot, left, 0.05, 40);
            var start = builder.GetBlocks().Count;

            builder.AddMovePolygon(set.Inset0Slot, right, 0.05, 40);

            // The straight way from (0, 18000) to (36000, 18000) crosses the island inside its left
            // and right edges; the travel follows its outline instead.
            var travels = builder.GetBlocks().Skip(start).TakeWhile(b => !(b is Move)).OfType<Travel>().ToList();
            // At least one travel point must lie on the island's bottom or top edge line.
            Assert.Contains(travels, t => t.Segment.EndPoint.Y == 10000 || t.Segment.EndPoint.Y == 30000);
            // No travel may end strictly inside the island.
            Assert.All(travels, t => Assert.False(t.Segment.EndPoint.X > 10000 && t.Segment.EndPoint.X < 30000
                                                  && t.Segment.EndPoint.Y > 10000 && t.Segment.EndPoint.Y < 30000));
            // Only X and Y of the final travel are compared with the loop start.
            Assert.Equal(right[0].StartPoint.X, travels.Last().Segment.EndPoint.X);
            Assert.Equal(right[0].StartPoint.Y, travels.Last().Segment.EndPoint.Y);
        }

        [Fact]
        public void EveryLayerPrintsItsWipeTowerAtItsOwnHeight()
        {
            var profile = new ProfileSettings(true);
            // The inset 0 role uses slot 1 while every other role uses slot 0, so the session has
            // two plastic slots.
            var set = Session(profile, inset0: PlasticSlot(1));
            var tower = new WipeTower(set);
            // The part at 60000 to 80000 only seeds the builder's contours; the layers get no
            // models.
            var part = Square(60000, 60000, 20000);
            IPPBlocksCollectionBuilder builder = Builder(set, part);
            builder.AddStartPreparation();
            // Both layers share one tower instance.
            var layers = new[] { Layer(set, 200, 0, tower), Layer(set, 400, 1, tower) };

            foreach (var layer in layers)
            {
                // Because no models are added, every Move in a layer's blocks is counted as tower
                // printing.
                var blocks = Generate(builder, layer);
                var towerMoves = blocks.OfType<Move>().ToList();
                Assert.NotEmpty(layer.WTPrintPolygons.SelectMany(p => p));
                // Each point of the tower and brim polygons is expected to produce exactly one
                // move.
                Assert.Equal(layer.WTPrintPolygons.Sum(p => p.Count) + layer.WTPrintPolygonsBrim.Sum(p => p.Count), towerMoves.Count);
                Assert.All(towerMoves, m => Assert.Equal(layer.AbsoluteZUM, m.Segment.EndPoint.Z));
            }
            // The second layer has no brim polygons.
            Assert.Empty(layers[1].WTPrintPolygonsBrim);
        }

        [Fact]
        public void OverhangTemperatureChangeFeedsTheRetractBackOnlyAfterHeating()
        {
            var profile = new ProfileSettings(true);
            // A shift of 10 is set so that the overhang infill prints at a different temperature.
            profile.OverhangInfillTemperatureShift.Total = 10;
            var set = Session(profile);
            IPPBlocksCollectionBuilder builder = Builder(set, Square(10000, 10000, 20000));
            builder.AddStartPreparation();
            var infill = new OverhangMicroInfill(set, new PolygonOptimizer(), 200, 0);
            infill.SegmentPolygons.Add(new List<Segment> { new Segment(new IntPoint(12000, 12000), new IntPoint(28000, 12000)) });
            var lastPoint = builder.LastPoint;
            // Prepare runs before the start count is taken, so only blocks from generation are
            // inspected.
            infill.Prepare(builder, ref lastPoint);
            var start = builder.GetBlocks().Count;

            infill.GenerateBlocksToCollection(ref builder);

            var blocks = builder.GetBlocks().Skip(start).ToList();
            // Compares the first indices: the first extrusion must follow the first slow heat-up.
            Assert.True(blocks.FindIndex(b => b is Extrude) > blocks.FindIndex(b => b is ExtruderHeatupSlow));
        }
    }
}

/*
 * Renders block lists into G-code with each post-processor class and checks the returned text,
 * either line by line or at chosen indexes. Most tests share one two-layer block list and a
 * two-slot printer state, rendered in both relative and absolute extruder mode, so the same moves
 * show how each dialect writes E values, speeds, tools and entity types. For layer times,
 * TimePlanner.Calculate must run on the list before GetCode, which prints the times that Calculate
 * leaves in the CurrentLayer blocks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Aura.Engine.PostProcessor;
using Aura.Engine.PostProcessor.Blocks;
using Aura.Engine.PostProcessor.PostProcessors;
using Aura.Engine.PostProcessor.Time;
using Aura.Models.Entities.PrintData;
using Aura.Models.Enums;
using MSClipperLib;
using Xunit;

namespace Aura.Tests
{
    public class PostProcessorTests
    {
        // Slot 0 holds plastic only, slot 1 plastic and fiber; no extruder offsets.
        private static PrinterState State() => new PrinterState(
            new List<SlotData>
            {
                new SlotData(0, SlotSlicingType.PLASTIC, 0, 0, 0),
                new SlotData(1, SlotSlicingType.COMPOSITE, 0, 0, 0)
            },
            new List<FanData>());

        // Two layers: travel, two extruding moves and a retract on slot 0, then an extruder change
        // to slot 1 and a move laying plastic and fiber. Coordinates are micrometres.
        private static List<PPBlock> Blocks(CoordinateMode mode) => new List<PPBlock>
        {
            new SetExtruderMode(mode),
            new LayersCount(2),
            new CurrentLayer(1),
            new ChangeExtruder(0, FeederType.PLASTIC, 0),
            new CurrentEntityType(EntityType.INSET0),
            new Travel(new IntPoint(0, 0, 0), new IntPoint(10000, 5000, 200), 100),
            new Move(new IntPoint(10000, 5000, 200), new IntPoint(20000, 5000, 200), 50, 0.5, 0),
            new Move(new IntPoint(20000, 5000, 200), new IntPoint(20000, 15000, 200), 50, 1, 0),
            new Retract(0, 1, 30),
            new CurrentLayer(2),
            new ChangeExtruder(1, FeederType.FIBER, 0),
            new CurrentEntityType(EntityType.INFILL_FIBER),
            new Travel(new IntPoint(20000, 15000, 200), new IntPoint(20000, 15000, 400), 100),
            new Move(new IntPoint(20000, 15000, 400), new IntPoint(30000, 15000, 400), 50, 0.2, 0.4)
        };

        /// <summary>
        /// A total time of 0 leaves the time-left value empty. Trimming '\r' lets expectations hold
        /// for CRLF or LF endings, and the last element is empty because the text ends in a
        /// newline.
        /// </summary>
        private static string[] Lines(PostProcessor pp, CoordinateMode mode) =>
            pp.GetCode(Blocks(mode), State(), 0).Item1
                .Split('\n').Select(l => l.TrimEnd('\r')).ToArray();

        [Fact]
        public void MarlinWritesMovesAndRelativeAndAbsoluteE()
        {
            // Speeds appear per minute (50 → F3000.00, travel 100 → F6000.00, retract 30 →
            // F1800.00) and micrometres as millimetres (10000 → X10.00). An unchanged axis is left
            // out. A whole E amount gets two decimals and a fractional one gets five. INSET0 and
            // INFILL_FIBER are named WALL-OUTER and REINFORCE_FILL.
            Assert.Equal(new[]
            {
                "M83",
                "M153 L2 D2",
                "M117 Layer: :1 ;(layers left:current layer) ",
                "M73 L1",
                "T0  UPLASTIC",
                ";TYPE:WALL-OUTER",
                "G1 X10.00  Y5.00  F2500 Z0.200 F6000.00 ; TRAVEL",
                "G1 X20.00  E0.50000 F3000.00",
                "G1 Y15.00  E1.00 F3000.00",
                "G1 F1800.00 E-1.00 ; speed = ",
                "M117 Layer: :2 ;(layers left:current layer) ",
                "M73 L2",
                "T1  UFIBER",
                ";TYPE:REINFORCE_FILL",
                "G1 F2500 Z0.400 F6000.00 ; TRAVEL",
                "G1 X30.00  E0.20000  F0.40000 F3000.00",
                ""
            }, Lines(new PostProcessorMarlin(), CoordinateMode.Relative));

            // In absolute mode E accumulates: 0.5, then 0.5 + 1 = 1.5. The retract of 1 then
            // leaves 0.5, where relative mode writes -1.00.
            var absolute = Lines(new PostProcessorMarlin(), CoordinateMode.Absolute);
            Assert.Equal("M82", absolute[0]);
            Assert.Equal("G1 X20.00  E0.50000 F3000.00", absolute[7]);
            Assert.Equal("G1 Y15.00  E1.50000 F3000.00", absolute[8]);
            Assert.Equal("G1 F1800.00 E0.50000 ; speed = ", absolute[9]);
        }

        [Fact]
        public void MarlinHomesAllAxes()
        {
            var blocks = new List<PPBlock> { new Home(new IntPoint(50000, 50000, 5000), 0, 0, 0) };

            var code = new PostProcessorMarlin().GetCode(blocks, State(), 0).Item1;

            // The tracked position becomes the home point on every axis, so every axis is homed.
            Assert.Equal("G28", code.TrimEnd());
        }

        /// <summary>
        /// Sk3 adds a ";LAYER_COUNT" line and three header lines per layer, so each move sits one
        /// index later than in PostProcessorMarlin's output. With no total time, the time left is
        /// an empty quoted string.
        /// </summary>
        [Fact]
        public void Sk3WritesDeltasInRelativeAndTotalsInAbsoluteMode()
        {
            var relative = Lines(new PostProcessorSk3(), CoordinateMode.Relative);
            Assert.Equal(";LAYER_COUNT:2", relative[1]);
            Assert.Equal(new[] { ";LAYER:1", ";TIME_LEFT:\"\"", ";END_LAYER_CHANGE:1" }, relative.Skip(2).Take(3));
            Assert.Equal("G1 X20.00  E0.50000 F3000.00", relative[8]);
            Assert.Equal("G1 Y15.00  E1.00 F3000.00", relative[9]);
            Assert.Equal("G1 F1800.00 E-1.00 ; speed = ", relative[10]);
            // The expected E_Ratio 0.5 equals the move's 0.2 over its 0.4.
            Assert.Equal("G1 X30.00  E0.20000  F0.40000 ;E_Ratio:0.5 F3000.00", relative[17]);

            var absolute = Lines(new PostProcessorSk3(), CoordinateMode.Absolute);
            Assert.Equal("G1 X20.00  E0.50000 F3000.00", absolute[8]);
            Assert.Equal("G1 Y15.00  E1.50000 F3000.00", absolute[9]);
            Assert.Equal("G1 F1800.00 E0.50000 ; speed = ", absolute[10]);
        }

        /// <summary>
        /// PostProcessorProm comments out the mode command, numbers tools from 1, writes travels as
        /// G0 and names INFILL_FIBER plain FILL.
        /// </summary>
        [Fact]
        public void PromWritesMovesAndRetractsBackwardsInRelativeMode()
        {
            Assert.Equal(new[]
            {
                ";M83",
                ";AURA_LAYERS_COUNT:2",
                ";AURA_LAYER_CHANGE(1)",
                ";LAYER:1",
                "T1:PLASTIC",
                ";TYPE:WALL-OUTER",
                "G0 X10.00 Y5.00 Z0.200 F6000.00",
                "G1 X20.00 E0.50000 F3000.00",
                "G1 Y15.00 E1.00 F3000.00",
                "G1 F1800.00 E-1.00",
                ";AURA_LAYER_CHANGE(2)",
                ";LAYER:2",
                "T2:FIBER",
                ";TYPE:FILL",
                "G0 Z0.400 F6000.00",
                "G1 X30.00 E0.20000 F0.40000 F3000.00",
                ""
            }, Lines(new PostProcessorProm(), CoordinateMode.Relative));

            // Absolute Prom output keeps the same indexes and accumulates E the same way.
            var absolute = Lines(new PostProcessorProm(), CoordinateMode.Absolute);
            Assert.Equal("G1 Y15.00 E1.50000 F3000.00", absolute[8]);
            Assert.Equal("G1 F1800.00 E0.50000", absolute[9]);
        }

        [Fact]
        public void PromWritesAnExtrudeAsOneMoveLine()
        {
            var blocks = new List<PPBlock> { new SetExtruderMode(CoordinateMode.Relative), new Extrude(0, 25, 0.5, 0) };

            var code = new PostProcessorProm().GetCode(blocks, State(), 0).Item1;

            // The leading newline and trailing CRLF make the match cover the whole line; speed 25
            // gives F1500.
            Assert.Contains("\nG1 F1500 E0.50000\r\n", code);
        }

        [Fact]
        public void PromWritesAFractionalDelayWithADecimalPointInAnyCulture()
        {
            // If the delay were formatted with the current culture, the comma decimal separator of
            // de-DE would show in the output. The finally block keeps the culture switch from
            // reaching other tests.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var code = new PostProcessorProm().GetCode(new List<PPBlock> { new Delay(0.5) }, State(), 0).Item1;
                Assert.Equal("D:0.5\r\n", code);
            }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        [Fact]
        public void NovaTakesPlasticAndCompositeSlotsAndRefusesAFifthSlot()
        {
            // Nova's axis letters are hidden strings, so only the move itself is checked.
            Assert.StartsWith("G1 X30.00 ", Lines(new PostProcessorNova(), CoordinateMode.Relative)[15]);

            // Slot index 4 is the fifth slot counting from 0. The state does list it, yet GetCode
            // must refuse it.
            var fifthSlot = new PrinterState(
                new List<SlotData> { new SlotData(4, SlotSlicingType.PLASTIC, 0, 0, 0) }, new List<FanData>());
            var blocks = new List<PPBlock>
            {
                new ChangeExtruder(4, FeederType.PLASTIC, 0),
                new Move(new IntPoint(0, 0, 0), new IntPoint(1000, 0, 0), 50, 0.5, 0)
            };
            // Assert.Throws matches the exact type, so a subclass of Exception would fail the
            // test.
            Assert.Throws<Exception>(() => new PostProcessorNova().GetCode(blocks, fifthSlot, 0));
        }

        [Fact]
        public void MarlinPrintsTheTimeLeftThatThePlannerLeavesForEachLayer()
        {
            var blocks = Blocks(CoordinateMode.Relative);
            var planner = new TimePlanner(1000, KinematicsType.Cartesian,
                new double[] { 1000, 1000, 100, 1000, 1000 }, new double[] { 10, 10, 1, 5, 5 }, 16);
            // Calculate stores each layer's start time in its CurrentLayer block, and the same
            // list is then handed to GetCode.
            var total = planner.Calculate(blocks).TotalAmountTime;

            var code = new PostProcessorMarlin().GetCode(blocks, State(), total).Item1;

            var layer2 = (CurrentLayer)blocks[9];
            Assert.True(layer2.AccumulatedTimeBeforeLayerStart > 0);
            // Layer 1 shows the whole total rounded to three places; layer 2 shows the total minus
            // the time before it starts.
            Assert.Contains("M117 Layer: " + Math.Round(total, 3) + ":1 ", code);
            Assert.Contains("M117 Layer: " + Math.Round(total - layer2.AccumulatedTimeBeforeLayerStart, 3) + ":2 ", code);
        }

        [Fact]
        public void PlannerGivesALongerPathALongerTime()
        {
            // A fresh planner per call keeps the two timings from sharing planner state.
            double TimeOf(long lengthUm)
            {
                var planner = new TimePlanner(1000, KinematicsType.Cartesian,
                    new double[] { 1000, 1000, 100, 1000, 1000 }, new double[] { 10, 10, 1, 5, 5 }, 16);
                return planner.Calculate(new List<PPBlock>
                {
                    new Travel(new IntPoint(0, 0, 0), new IntPoint(lengthUm, 0, 0), 100),
                    new Move(new IntPoint(lengthUm, 0, 0), new IntPoint(lengthUm, lengthUm, 0), 50, 1, 0)
                }).TotalAmountTime;
            }

            Assert.True(TimeOf(20000) > TimeOf(10000));
        }

        [Fact]
        public void PreheatStartsInTheBlockWhereTheHeatingTimeIsReached()
        {
            var planner = new TimePlanner(1000, KinematicsType.Cartesian,
                new double[] { 1000, 1000, 100, 1000, 1000 }, new double[] { 10, 10, 1, 5, 5 }, 16);
            // A travel still in the planner's buffer, a move too short to plan, then a 10 s pause.
            var blocks = new List<PPBlock>
            {
                new Travel(new IntPoint(0, 0, 0), new IntPoint(10000, 0, 0), 100),
                new Travel(new IntPoint(10000, 0, 0), new IntPoint(10010, 0, 0), 100),
                new Delay(10)
            };

            // Index 2 is the pause, and the ratio 0.5 puts the 5 s heating point halfway through
            // its 10 s.
            var (index, ratio) = planner.GetPreheatIndexAndSplitRatio(blocks, 5);

            Assert.Equal(2, index);
            Assert.Equal(0.5, ratio, 3);
        }

        [Fact]
        public void MarlinRoundsANegativeValueJustAboveAWholeNumber()
        {
            var blocks = new List<PPBlock> { new SetExtruderMode(CoordinateMode.Relative), new Retract(0, 0.9999999, 30) };

            var code = new PostProcessorMarlin().GetCode(blocks, State(), 0).Item1;

            // 0.9999999 rounds to 1, so the retract takes the whole-number form with its sign,
            // E-1.00.
            Assert.Contains("G1 F1800.00 E-1.00 ;", code);
        }
    }
}

/*
 * Turns post-processor blocks into per-layer render data, and reads coordinates and feed values
 * out of G-code text. SetCodeBlocks is called once per block in file order. The caller keeps its
 * ref arguments between calls, so the current macro layer, micro layer, slot type, last position
 * and the two motion counters carry from one block to the next. Layer and extruder blocks only
 * switch that state. Motion and marker blocks are appended to the current micro layer, with
 * GetPoint3D scaling their integer points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Aura.Engine.PostProcessor.Blocks;
using Aura.Engine.Util;
using Aura.GuiModels.CodeViewer;
using Aura.Models.Enums;
using devDept.Eyeshot.Entities;
using static devDept.Eyeshot.Entities.Toolpath;
using devDept.Geometry;
using MSClipperLib;

namespace Aura.Util
{
    public static class GCodeUtil
    {
        /// <summary>
        /// Divides each integer coordinate by 1000 and rounds to three decimals, so X = 12345
        /// becomes 12.345; Z is converted the same way.
        /// </summary>
        public static Point3D GetPoint3D(IntPoint point)
        {
            return new Point3D(
                Math.Round(point.X / 1000.0, 3),
                Math.Round(point.Y / 1000.0, 3),
                Math.Round(point.Z / 1000.0, 3));
        }

        /// <summary>
        /// Concatenates every digit character in the string, ignoring everything else, and parses
        /// the result. "L-12a3" gives 123, and a string with no digits gives 0. More digits than an
        /// int can hold make int.Parse throw an OverflowException.
        /// </summary>
        public static int GetIntFromString(string srcString)
        {
            var numstr = "";
            foreach (var s in srcString)
            {
                if (Char.IsDigit(s))
                {
                    numstr = numstr + s.ToString();
                }
            }
            if (numstr.Length > 0)
            {
                return int.Parse(numstr);
            }
            return 0;
        }

        /// <summary>
        /// Reads X and Y from a G0/G1 line and falls back to the previous point's coordinate for
        /// each axis that is absent; the returned point always has Z 0.
        /// </summary>
        public static IntPoint GetPointFromCommandString(string command, IntPoint previousPoint)
        {
            // Group 1 is X and group 2 is Y, each with an optional "=" and sign. X is found only
            // when it directly follows the "G0 "/"G1 " prefix, and Y only after X (or the prefix)
            // and optional whitespace. So "G1 Y5 X2" keeps the previous X, "G1 F900 X2" keeps both
            // coordinates, and with no match at all both groups are empty.
            Match match = Regex.Match(command, @"(?:G[01] )(?:X=?(-?\d+\.?\d*))?[\s]*(?:Y=?(-?\d+\.?\d*))?");
            int newX = previousPoint.xMM.ToUM(),
                newY = previousPoint.yMM.ToUM();
            if (match.Groups[1].Value.Count() != 0)
            {
                newX = double.Parse(match.Groups[1].Value).ToUM();
            }

            if (match.Groups[2].Value.Count() != 0)
            {
                newY = double.Parse(match.Groups[2].Value).ToUM();
            }

            return new IntPoint(newX, newY, 0);
        }

        /// <summary>
        /// Returns the digits after the first F (or F=), so "G1 X1 F1200.5" gives 1200; a line with
        /// no F leaves the group empty and int.Parse throws a FormatException.
        /// </summary>
        public static int GetIntFromCommandString(string command)
        {
            Match f = Regex.Match(command, @"F=?(\d+)");
            return int.Parse(f.Groups[1].Value);
        }

        /// <summary>
        /// Advances the caller's rendering state by one block. cnt counts Travel and Move blocks
        /// across all layers, and start holds the count just after the latest Travel, so a run of
        /// Moves shares one interval start. Example: a Travel takes cnt 0 and sets start to 1, then
        /// two Moves get intervals (1,1) and (1,2), leaving cnt at 3.
        /// </summary>
        public static void SetCodeBlocks(PPBlock block,
            List<MacroLayerVisualData> visualMacroLayers,
            ref MacroLayerVisualData currentMacroLayer,
            ref MicroLayerVisualData currentMicroLayer,
            ref SlotType slotType,
            ref int start,
            ref IntPoint lastPoint,
            ref int cnt)
        {

            // A customized block holding the macro-layer marker is parsed from the text between
            // its first and second colon; a non-integer there makes int.Parse throw. Macro layers
            // are looked up by index, so a repeated index reuses the existing entry instead of
            // adding a second one.
            if (block is CustomizedCodeBlock cb && Regex.IsMatch(cb.CustomizedCode, "; MACROLAYER:"))
            {
                int currentMacroLayerIndex = int.Parse(cb.CustomizedCode.Split(':')[1].Trim());
                currentMacroLayer =
                    visualMacroLayers.FirstOrDefault(macLayer => macLayer.MacroLayerIndex == currentMacroLayerIndex);
                if (currentMacroLayer is null)
                {
                    currentMacroLayer = new MacroLayerVisualData(currentMacroLayerIndex, block.CodeLineStartIndex);
                    visualMacroLayers.Add(currentMacroLayer);
                }
            }
            else if (block is CurrentMacroLayer cml)
            {
                int currentMacroLayerIndex = cml.MacroLayerNumber;
                currentMacroLayer =
                    visualMacroLayers.FirstOrDefault(macLayer => macLayer.MacroLayerIndex == currentMacroLayerIndex);
                if (currentMacroLayer is null)
                {
                    currentMacroLayer = new MacroLayerVisualData(currentMacroLayerIndex, block.CodeLineStartIndex);
                    visualMacroLayers.Add(currentMacroLayer);
                }
            }
            else if (block is CurrentLayer cl)
            {
                int currentMicroLayerIndex = cl.LayerNumber;
                // The micro layer is searched only inside the current macro layer. With no current
                // macro layer, a new micro layer is still created and made current, but it is
                // added to no list.
                currentMicroLayer =
                    currentMacroLayer?.MicroLayers.FirstOrDefault(layer => layer.MicroLayerIndex == currentMicroLayerIndex);
                if (currentMicroLayer is null)
                {
                    currentMicroLayer = new MicroLayerVisualData(currentMicroLayerIndex, 0);
                    currentMacroLayer?.MicroLayers.Add(currentMicroLayer);
                }
            }
            else if (block is ChangeExtruder cex)
            {
                // Only PLASTIC maps to Plastic; every other feeder type selects Composite.
                slotType = cex.CurrentFeederType == FeederType.PLASTIC ? SlotType.Plastic : SlotType.Composite;
            }
            else
            {
                // Motion and marker blocks that arrive before any layer block are dropped.
                if (currentMicroLayer is null)
                {
                    return;
                }
                // Markers are placed at lastPoint, the end of the latest Travel or Move, not at a
                // position carried by the block itself.
                if (block is Retract)
                {
                    AddRetractBlock(lastPoint, block.CodeLineStartIndex, currentMicroLayer, ref cnt);
                }
                else if (block is Cut)
                {
                    AddCutBlock(lastPoint, block.CodeLineStartIndex, currentMicroLayer, ref cnt);
                }
                else if (block is Extrude)
                {
                    // While slotType is still None, because no extruder change has been seen, an
                    // Extrude block adds nothing.
                    if (slotType == SlotType.Plastic)
                    {
                        AddExtrudePBlock(lastPoint, block.CodeLineStartIndex, currentMicroLayer, ref cnt);

                    }
                    else if (slotType == SlotType.Composite)
                    {
                        AddExtrudePFBlock(lastPoint, block.CodeLineStartIndex, currentMicroLayer, ref cnt);
                    }
                }
                else if (block is Travel travel)
                {
                    Point3D start2 = GetPoint3D(travel.Segment.StartPoint), end2 = GetPoint3D(travel.Segment.EndPoint);
                    double speed2 = travel.GetSpeed();
                    // PrintLayer is the micro-layer index minus one, so layer 1 is stored as 0.
                    int layerIndex = currentMicroLayer.MicroLayerIndex - 1;
                    lastPoint = travel.Segment.EndPoint;
                    currentMicroLayer.Motions.Add(new LinearMotion(start2, end2, motionType.Rapid, 0, speed2,
                        block.CodeLineStartIndex.ToString()) { PrintLayer = layerIndex });
                    // The travel takes cnt as its interval index, then start moves past it so the
                    // following Moves begin a new interval.
                    currentMicroLayer.CreateTravelIntervalStyle(cnt++, BlockType.Travel.ToString());
                    start = cnt;
                }
                else if (block is Move moving)
                {
                    Point3D start2 = GetPoint3D(moving.Segment.StartPoint), end2 = GetPoint3D(moving.Segment.EndPoint);
                    double speed2 = moving.GetSpeed();
                    int lIndex = currentMicroLayer.MicroLayerIndex - 1;
                    // The style name follows the slot type at this point; None falls into MoveF,
                    // the same as Composite.
                    BlockType movingType = slotType == SlotType.Plastic ? BlockType.MoveP : BlockType.MoveF;
                    lastPoint = moving.Segment.EndPoint;
                    currentMicroLayer.Motions.Add(new LinearMotion(start2, end2, motionType.Linear, 0, speed2,
                        block.CodeLineStartIndex.ToString()) { PrintLayer = lIndex, PrintExtrusionRadiusX = 0.4f, PrintExtrusionRadiusY = 0.1f });
                    currentMicroLayer.AddMoveIntervalStyle(start, cnt++, movingType.ToString());
                }
            }
        }

        /// <summary>
        /// Each marker helper places a non-selectable block reference named after its kind at the
        /// given point. The reference sits on a layer of the same name, takes its colour from that
        /// layer, and is added to the micro layer's non-motion list.
        /// </summary>
        private static void AddExtrudePBlock(IntPoint extrudePLayer, int textCodeLineNumber, MicroLayerVisualData curLayer, ref int cnt)
        {
            var ep = new BlockReference(GetPoint3D(extrudePLayer), "ExtrudeP", 0)
            {
                LayerName = BlockType.ExtrudeP.ToString(),
                ColorMethod = colorMethodType.byLayer,
                Selectable = false,
            };
            curLayer.CodeBlockNonMotionList.BlockReferenceList.Add(ep);
        }

        private static void AddExtrudePFBlock(IntPoint extrudePFLayer, int textCodeLineNumber, MicroLayerVisualData curLayer, ref int cnt)
        {
            var epf = new BlockReference(GetPoint3D(extrudePFLayer), "ExtrudePF", 0)
            {
                LayerName = BlockType.ExtrudePF.ToString(),
                ColorMethod = colorMethodType.byLayer,
                Selectable = false,
            };
            curLayer.CodeBlockNonMotionList.BlockReferenceList.Add(epf);
        }

        private static void AddRetractBlock(IntPoint retractLayer, int textCodeLineNumber, MicroLayerVisualData curLayer, ref int cnt)
        {
            var retract = new BlockReference(GetPoint3D(retractLayer), "Retract", 0)
            {
                LayerName = BlockType.Retract.ToString(),
                ColorMethod = colorMethodType.byLayer,
                Selectable = false,
            };
            curLayer.CodeBlockNonMotionList.BlockReferenceList.Add(retract);
        }

        private static void AddCutBlock(IntPoint cutLayer, int textCodeLineNumber, MicroLayerVisualData curLayer, ref int cnt)
        {
            var cut = new BlockReference(GetPoint3D(cutLayer), "Cut", 0)
            {
                LayerName = BlockType.Cut.ToString(),
                ColorMethod = colorMethodType.byLayer,
                Selectable = false,
            };
            curLayer.CodeBlockNonMotionList.BlockReferenceList.Add(cut);
        }
    }
}

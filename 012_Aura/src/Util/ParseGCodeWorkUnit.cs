/*
 * Reads a G-code file line by line into both its full text and a list of post-processor blocks,
 * which are later grouped into layers. The constructor reads the whole file once to count lines
 * for progress, and DoWork reads it again. Comment markers become macro-layer, layer and
 * extruder-change blocks. G0/G1 lines become Travel or Move blocks chained through a running last
 * position, so each block starts where the previous motion ended.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Aura.Engine.PostProcessor.Blocks;
using Aura.Models.Enums;
using devDept;
using MSClipperLib;
using Point = System.Windows.Point;

namespace Aura.Util
{
    class ParseGCodeWorkUnit : WorkUnit
    {
        private readonly string _filePath;
        private readonly int _totalLines;

        public List<PPBlock> CodeBlocks;
        public string GCodeString;

        public ParseGCodeWorkUnit(string filePath)
        {
            _filePath = filePath;
            _totalLines = File.ReadLines(_filePath).Count();
            CodeBlocks = new List<PPBlock>();
        }

        public override void DoWork(BackgroundWorker worker, DoWorkEventArgs doWorkEventArgs)
        {
            var sb = new StringBuilder();
            // lineIndex is bumped before each read, so the stored code-line indexes are 1-based
            // line numbers.
            int lineIndex = 0;
            var lastPosition = new IntPoint(0, 0);
            // Motion, retract and cut lines are ignored until the first macro-layer marker clears
            // this flag, while layer and extruder markers are recorded throughout.
            bool isSession = true;
            using (var reader = new StreamReader(_filePath))
            {
                while (true)
                {
                    if (!UpdateProgressAndCheckCancelled(lineIndex++, _totalLines, "Loading G-Code File", worker, doWorkEventArgs)) return;

                    var line = reader.ReadLine();
                    // The line is appended before the stop check, so the stopping marker line is
                    // kept in GCodeString; at end of file AppendLine(null) adds only a line break.
                    sb.AppendLine(line);

                    // Reading stops at the end of the file or at the first line containing
                    // ";SESSION" or ";PRINTINFO" anywhere, so nothing after that line is parsed or
                    // kept.
                    if (line is null || Regex.IsMatch(line, ";SESSION") || Regex.IsMatch(line, ";PRINTINFO")) break;

                    if (Regex.IsMatch(line, "; MACROLAYER:"))
                    {
                        // The index is the trimmed text between the first and second colon; a
                        // non-integer there throws.
                        int currentMacroLayerIndex = int.Parse(line.Split(':')[1].Trim());
                        var block = new CurrentMacroLayer(currentMacroLayerIndex);
                        block.SetCodeLinesIndexes(lineIndex, lineIndex);
                        CodeBlocks.Add(block);
                        isSession = false;
                    }
                    else if (Regex.IsMatch(line, "; LAYER:"))
                    {
                        int currentMicroLayerIndex = int.Parse(line.Split(':')[1].Trim());
                        var block = new CurrentLayer(currentMicroLayerIndex);
                        block.SetCodeLinesIndexes(lineIndex, lineIndex);
                        CodeBlocks.Add(block);
                    }
                    else if (Regex.IsMatch(line, "; switch extruder type to:"))
                    {
                        // Only the exact text PLASTIC gives a plastic extruder change; any other
                        // value, including an empty one, is treated as FIBER.
                        string feederType = line.Split(':')[1].Trim();
                        switch (feederType)
                        {
                            case null:
                                throw new System.Exception($"Invalid value in line: {line}");
                            case { } _ when feederType == FeederType.PLASTIC.ToString():
                                var block = new ChangeExtruder(0, FeederType.PLASTIC, 1, false);
                                block.SetCodeLinesIndexes(lineIndex, lineIndex);
                                CodeBlocks.Add(block);
                                break;
                            default:
                                var blockFilament = new ChangeExtruder(0, FeederType.FIBER, 1, false);
                                blockFilament.SetCodeLinesIndexes(lineIndex, lineIndex);
                                CodeBlocks.Add(blockFilament);
                                break;
                        }
                    }
                    else if (!isSession)
                    {
                        if (Regex.IsMatch(line, "; Retract"))
                        {
                            var block = new Retract(0, 0.0d, 0);
                            CodeBlocks.Add(block);
                        }
                        else if (Regex.IsMatch(line, "; Start to cut"))
                        {
                            var block = new Cut(line);
                            block.SetCodeLinesIndexes(lineIndex, lineIndex);
                            CodeBlocks.Add(block);
                        }
                        else if (Regex.IsMatch(line, "^(G[01])(?!.*(?:E|V|U|EA|EB|EC|ED|EE|EF))"))
                        {
                            // A line reaches here if it starts with G0 or G1 and has no E, V or U
                            // anywhere after that, comments included, and it becomes a Travel. G1
                            // lines that do contain one of those letters become Moves below, while
                            // such G0 lines produce no block.
                            var endPosition = GCodeUtil.GetPointFromCommandString(line, lastPosition);
                            // A G0/G1 line without an F value makes this throw, and the exception
                            // ends DoWork.
                            int speed = GCodeUtil.GetIntFromCommandString(line);
                            var block = new Travel(lastPosition, endPosition, speed);
                            block.SetCodeLinesIndexes(lineIndex, lineIndex);
                            CodeBlocks.Add(block);
                            // The end point becomes the next motion's start; the first motion
                            // starts from (0, 0).
                            lastPosition = endPosition;
                        }
                        else if (Regex.IsMatch(line, "^G1"))
                        {
                            var endPosition = GCodeUtil.GetPointFromCommandString(line, lastPosition);
                            int speed = GCodeUtil.GetIntFromCommandString(line);
                            var block = new Move(lastPosition, endPosition, speed, 0, 0);
                            block.SetCodeLinesIndexes(lineIndex, lineIndex);
                            CodeBlocks.Add(block);
                            lastPosition = endPosition;
                        }
                    }
                }

                // On cancellation DoWork has already returned, leaving GCodeString unset and
                // CodeBlocks partial.
                GCodeString = sb.ToString();
                UpdateProgress(_totalLines, _totalLines, "Loading G-Code File", worker);
            }
        }

        /// <summary>
        /// Closes the macro layer numbered one less so that it ends on the line before
        /// currentLineNum. It then appends a new macro-layer block that starts at currentLineNum
        /// and keeps the end index it was created with, and extends the last layer block to end on
        /// currentLineNum. If several blocks share the previous number, only the first is closed.
        /// </summary>
        private void UpdateMacroLayerInfo(int currentLineNum, int macroLayerNum)
        {
            var last = CodeBlocks.OfType<CurrentMacroLayer>().FirstOrDefault(block => block.MacroLayerNumber == macroLayerNum - 1);
            last?.SetCodeLinesIndexes(last.CodeLineStartIndex, currentLineNum - 1);

            var cur = new CurrentMacroLayer(macroLayerNum);
            cur.SetCodeLinesIndexes(currentLineNum, cur.CodeLineEndIndex);
            CodeBlocks.Add(cur);

            var lastLayer = CodeBlocks.OfType<CurrentLayer>().LastOrDefault();
            lastLayer?.SetCodeLinesIndexes(lastLayer.CodeLineStartIndex, currentLineNum);
        }

        /// <summary>
        /// Closes the previous layer on the line before currentLineNum only when its end index is
        /// still -1, so a range already set is left alone, then appends a new layer block starting
        /// at currentLineNum.
        /// </summary>
        private void UpdateMicroLayerInfo(int currentLineNum, int microLayerNum)
        {
            var last = CodeBlocks.OfType<CurrentLayer>().FirstOrDefault(block => block.LayerNumber == microLayerNum - 1);
            if (last?.CodeLineEndIndex == -1)
            {
                last.SetCodeLinesIndexes(last.CodeLineStartIndex, currentLineNum - 1);
            }

            var cur = new CurrentLayer(microLayerNum);
            cur.SetCodeLinesIndexes(currentLineNum, cur.CodeLineEndIndex);
            CodeBlocks.Add(cur);
        }
    }
}

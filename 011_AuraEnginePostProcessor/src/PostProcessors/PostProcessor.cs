/*
 * Turns an ordered list of print blocks into one machine-code text, together with a per-line block
 * list for a code preview and the slot data of the printer state. The constructor builds a map
 * from each block type to a handler that calls the matching virtual GetBlockCode overload. Every
 * base overload returns an empty string, so a derived class defines the output by overriding them.
 * GetCode stores the printer state and walks the blocks in order. A block with one line of output
 * is recorded at its line index; a block with several lines becomes one preview entry per line,
 * with special handling for layer and cut blocks. After the walk it calls
 * ResetAmountConsumptionAndAddToTotal on the printer state and returns the state's slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Aura.Engine.PostProcessor.Blocks;
using Aura.Models.Entities.PrintData;
using Aura.Models.Enums;

namespace Aura.Engine.PostProcessor.PostProcessors
{
    /// <summary>
    /// Base for a code dialect: subclasses override the GetBlockCode overloads they support and
    /// ExtruderCoordinate where feeder coordinates are needed, while GetCode keeps the line-index
    /// bookkeeping shared.
    /// </summary>
    public abstract class PostProcessor
    {
        /// <summary>
        /// Each property returns, as a string, the exact name of a non-public member of
        /// PostProcessor, so renaming one of those members without changing the matching string
        /// makes them disagree.
        /// </summary>
        public static class PrivateNames
        {
            public static string _blockTypeDictionary
            {
                get
                {
                    return "_blockTypeDictionary";
                }
            }

            public static string _printerState
            {
                get
                {
                    return "_printerState";
                }
            }

            public static string SetStartEndIndex
            {
                get
                {
                    return "SetStartEndIndex";
                }
            }
        }

        /// <summary>
        /// Keyed by exact runtime type; GetCode looks up block.GetType(), so a block whose type is
        /// not listed, including a subtype of a listed one, makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<Type, Func<PPBlock, string>> blockTypeDictionary;

        protected virtual Dictionary<Type, Func<PPBlock, string>> _blockTypeDictionary
        {
            get
            {
                return blockTypeDictionary;
            }
        }

        private PrinterState currentPrinterState;

        /// <summary>
        /// Holds the state passed to GetCode for the length of one call, so GetBlockCode overrides
        /// can read it while blocks are processed.
        /// </summary>
        protected virtual PrinterState _printerState
        {
            get
            {
                return currentPrinterState;
            }
            set
            {
                currentPrinterState = value;
            }
        }

        /// <summary>
        /// Each lambda captures this and calls a virtual overload when it runs, so a derived
        /// class's overrides are the ones used, even though the map is built in the base
        /// constructor.
        /// </summary>
        public PostProcessor()
        {
            blockTypeDictionary = new Dictionary<Type, Func<PPBlock, string>>()
            {
                {typeof(Acceleration), block => GetBlockCode(block as Acceleration)},
                {typeof(BedHeatupFast), block => GetBlockCode(block as BedHeatupFast)},
                {typeof(BedHeatupSlow), block => GetBlockCode(block as BedHeatupSlow)},
                {typeof(ChamberHeatupFast), block => GetBlockCode(block as ChamberHeatupFast)},
                {typeof(ChamberHeatupSlow), block => GetBlockCode(block as ChamberHeatupSlow)},
                {typeof(ChangeExtruder), block => GetBlockCode(block as ChangeExtruder)},
                {typeof(Comment), block => GetBlockCode(block as Comment)},
                {typeof(CustomText), block => GetBlockCode(block as CustomText)},
                {typeof(Cut), block => GetBlockCode(block as Cut)},
                {typeof(Delay), block => GetBlockCode(block as Delay)},
                {typeof(CurrentEntityType), block => GetBlockCode(block as CurrentEntityType)},
                {typeof(Extrude), block => GetBlockCode(block as Extrude)},
                {typeof(ExtruderHeatupFast), block => GetBlockCode(block as ExtruderHeatupFast)},
                {typeof(ExtruderHeatupSlow), block => GetBlockCode(block as ExtruderHeatupSlow)},
                {typeof(FanOn), block => GetBlockCode(block as FanOn)},
                {typeof(Home), block => GetBlockCode(block as Home)},
                {typeof(CurrentLayer), block => GetBlockCode(block as CurrentLayer)},
                {typeof(CurrentMacroLayer), block => GetBlockCode(block as CurrentMacroLayer)},
                {typeof(LayersCount), block => GetBlockCode(block as LayersCount)},
                {typeof(Jerk), block => GetBlockCode(block as Jerk)},
                {typeof(Move), block => GetBlockCode(block as Move)},
                {typeof(Parking), block => GetBlockCode(block as Parking)},
                {typeof(Unparking), block => GetBlockCode(block as Unparking)},
                {typeof(EndReinforcedPolygon), block => GetBlockCode(block as EndReinforcedPolygon)},
                {typeof(StartReinforcedPolygon), block => GetBlockCode(block as StartReinforcedPolygon)},
                {typeof(ResetExtrusion), block => GetBlockCode(block as ResetExtrusion)},
                {typeof(Retract), block => GetBlockCode(block as Retract)},
                {typeof(SetExtruderMode), block => GetBlockCode(block as SetExtruderMode)},
                {typeof(SetAbsolutePositioning), block => GetBlockCode(block as SetAbsolutePositioning)},
                {typeof(SetUnitsToMM), block => GetBlockCode(block as SetUnitsToMM)},
                {typeof(SynchronizeMotions), block => GetBlockCode(block as SynchronizeMotions)},
                {typeof(Travel), block => GetBlockCode(block as Travel)}
            };
        }

        /// <summary>
        /// Generates the entire code for the machine
        /// </summary>
        /// <returns>Entire code, list of PPBlock for GCode Preview, and the printer status info of the last block for UI update</returns>
        public (string, List<PPBlock>, List<SlotData>) GetCode(
            List<PPBlock> blocks,
            PrinterState printerState,
            double totalTime)
        {
            string currentMacroLineHolder = "";
            string[] codeLines;
            int idx = 0;

            // Zero-based number of the next output line; every appended line increments it, so
            // preview entries carry the line they occupy in the returned text.
            int currentIndex = 0;

            StringBuilder retVal = new StringBuilder();

            List<PPBlock> formattedBlockStructure = new List<PPBlock>();

            // Stored before the loop so any GetBlockCode override sees the caller's state for this
            // run.
            _printerState = printerState;

            foreach (var block in blocks)
            {
                // The handler's cast cannot fail because the key is the block's own type.
                string blockCode = _blockTypeDictionary[block.GetType()](block);

                // An empty result emits nothing, takes no line index and leaves the block out of
                // the preview list; this is what every unoverridden overload produces.
                if (blockCode == String.Empty)
                    continue;

                // Guarantees the code ends in a line break so the count below and the text
                // appended to retVal stay line-aligned.
                if (blockCode[blockCode.Length - 1] != '\n')
                    blockCode += Environment.NewLine;

                //Detects if the blockCode was a macro. In that case, it would have more that one line of code in it
                if (Regex.Matches(blockCode, Environment.NewLine).Count > 1)
                {
                    // These flags make only the first emitted line of a layer or cut macro get the
                    // typed preview entry; later lines fall through to CustomizedCodeBlock.
                    bool isCurrentLayer = block is CurrentLayer;
                    bool isCut = block is Cut;
                    bool isFirstCutAdded = false;

                    // Only multi-line output passes through here, so the time-left substitution
                    // for CurrentLayer happens only on this path.
                    codeLines = SplitAndFormatTimeLeft(blockCode, block, totalTime);

                    idx = 0;

                    while (idx < codeLines.Length)
                    {
                        currentMacroLineHolder = codeLines[idx];

                        if (!string.IsNullOrEmpty(currentMacroLineHolder))
                        {
                            // Lines are re-joined with Environment.NewLine, so mixed line endings
                            // in a macro come out uniform.
                            retVal.Append(currentMacroLineHolder + Environment.NewLine);

                            //Recalculates the time left in case a macro or a special layer block is added
                            if (isCurrentLayer)
                            {
                                var block_ = block as CurrentLayer;
                                // A fresh block is built rather than reusing the input, so the
                                // caller's CurrentLayer keeps its own indexes while the preview
                                // copy gets the time left and this line's index.
                                var _block = new CurrentLayer(block_.LayerNumber);

                                // Example: totalTime 3600 and AccumulatedTimeBeforeLayerStart
                                // 1234.5678 give 2365.4322, rounded to 2365.432.
                                double timeLeft = Math.Round(totalTime - block_.AccumulatedTimeBeforeLayerStart, 3);
                                _block.TotalTimeLeft = timeLeft.ToString();

                                _block.SetCodeLinesIndexes(currentIndex, currentIndex);

                                formattedBlockStructure.Add(_block);

                                isCurrentLayer = false; //To avoid messing with special layers and customization
                            }
                            else if (isCut && !isFirstCutAdded)
                            {
                                // A new Cut with the same Code stands in the preview for the whole
                                // macro, placed at the macro's first line.
                                var temp = new Cut(((Cut)block).Code);
                                temp.SetCodeLinesIndexes(currentIndex, currentIndex);

                                //The cut block should only appear in multi layer macros once
                                formattedBlockStructure.Add(temp);
                                isFirstCutAdded = true;
                            }
                            else
                            {
                                // Every other macro line becomes its own preview entry starting at
                                // that line, with -1 passed as the third argument.
                                formattedBlockStructure.Add(new CustomizedCodeBlock(currentMacroLineHolder, currentIndex, -1));
                            }

                            // Example: a three-line macro reached at currentIndex 5 yields entries
                            // at 5, 6 and 7 and leaves currentIndex at 8.
                            currentIndex++;
                        }

                        idx++;
                    }
                }
                else
                {
                    retVal.Append(blockCode);

                    // Unlike the macro path, the caller's block object itself is given the index
                    // and added, so the input list's blocks are modified.
                    block.SetCodeLinesIndexes(currentIndex, currentIndex);

                    formattedBlockStructure.Add(block);

                    currentIndex++;
                }
            }

            // Called once, after every block has been turned into code.
            _printerState.ResetAmountConsumptionAndAddToTotal();

            var returnSlots = _printerState.Slots;

            return (retVal.ToString(), formattedBlockStructure, returnSlots);
        }

        /// <summary>
        /// Fits the Time Left Policy
        /// </summary>
        /// <returns>Array of string with the code lines</returns>
        private string[] SplitAndFormatTimeLeft(string blockCode, PPBlock block, double totalTime)
        {
            // Only CurrentLayer output is formatted; all other blocks are just split.
            var currentLayerBlock = block as CurrentLayer;
            if (currentLayerBlock != null)
            {
                double timeLeft = Math.Round(totalTime - currentLayerBlock.AccumulatedTimeBeforeLayerStart, 3);
                // String.Format fills {0} with the time left as text in the current culture, so
                // literal braces in a CurrentLayer macro must be written as {{ and }} or Format
                // throws FormatException.
                blockCode = String.Format(blockCode, timeLeft.ToString());
            }

            // Splitting on both '\r' and '\n' with empty entries removed handles either
            // line-ending style and drops blank lines, so blank lines never reach the output or
            // the preview.
            return blockCode.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Accounts for macro blocks and counts how many blocks of code are in this block.
        /// </summary>
        /// <param name="currentIndex">The index of the block</param>
        /// <param name="blockCode">The string containing its entire code</param>
        /// <param name="block">The block itself</param>
        /// <returns>Returns the block index +1</returns>
        protected virtual int SetStartEndIndex(int currentIndex, string blockCode, PPBlock block)
        {
            //Counts how amny lines the block has
            int macroBlockLinesCount = Regex.Matches(blockCode, Environment.NewLine + "*[^\n*$]").Count;

            // Example: currentIndex 10 and 3 matches give indexes 11 through 13, and 13 is
            // returned; the range starts one past currentIndex, unlike GetCode's zero-based
            // indexes.
            int lastBlockIndex = currentIndex + macroBlockLinesCount;

            block.SetCodeLinesIndexes(currentIndex + 1, lastBlockIndex);
            return lastBlockIndex;
        }

        /// <summary>
        /// Returning "" here and in every overload below makes GetCode skip that block type until a
        /// subclass overrides it.
        /// </summary>
        protected virtual string GetBlockCode(Acceleration block)
        {
            return "";
        }

        protected virtual string GetBlockCode(BedHeatupFast block)
        {
            return "";
        }

        protected virtual string GetBlockCode(BedHeatupSlow block)
        {
            return "";
        }

        protected virtual string GetBlockCode(ChamberHeatupFast block)
        {
            return "";
        }

        protected virtual string GetBlockCode(ChamberHeatupSlow block)
        {
            return "";
        }

        protected virtual string GetBlockCode(ChangeExtruder block)
        {
            return "";
        }

        protected virtual string GetBlockCode(Comment block)
        {
            return "";
        }

        protected virtual string GetBlockCode(CustomText block)
        {
            return "";
        }

        /// <summary>
        /// Override output with several lines is treated as a macro: only its first line is
        /// represented by a Cut in the preview.
        /// </summary>
        protected virtual string GetBlockCode(Cut block)
        {
            return "";
        }

        protected virtual string GetBlockCode(Delay block)
        {
            return "";
        }

        protected virtual string GetBlockCode(CurrentEntityType block)
        {
            return "";
        }

        protected virtual string GetBlockCode(Extrude block)
        {
            return "";
        }

        protected virtual string GetBlockCode(ExtruderHeatupFast block)
        {
            return "";
        }

        protected virtual string GetBlockCode(ExtruderHeatupSlow block)
        {
            return "";
        }

        protected virtual string GetBlockCode(FanOn block)
        {
            return "";
        }

        protected virtual string GetBlockCode(Home block)
        {
            return "";
        }

        /// <summary>
        /// Multi-line override output may contain {0}, which GetCode replaces with the rounded time
        /// left; single-line output is appended unformatted.
        /// </summary>
        protected virtual string GetBlockCode(CurrentLayer block)
        {
            return "";
        }

        protected virtual string GetBlockCode(CurrentMacroLayer block)
        {
            return "";
        }

        protected virtual string GetBlockCode(LayersCount block)
        {
            return "";
        }

        protected virtual string GetBlockCode(Jerk block)
        {
            return "";
        }

        protected virtual string GetBlockCode(Move block)
        {
            return "";
        }

        protected virtual string GetBlockCode(Parking block)
        {
            return "";
        }

        protected virtual string GetBlockCode(Unparking block)
        {
            return "";
        }

        protected virtual string GetBlockCode(EndReinforcedPolygon block)
        {
            return "";
        }

        protected virtual string GetBlockCode(StartReinforcedPolygon block)
        {
            return "";
        }

        protected virtual string GetBlockCode(ResetExtrusion block)
        {
            return "";
        }

        protected virtual string GetBlockCode(Retract block)
        {
            return "";
        }

        protected virtual string GetBlockCode(SetExtruderMode block)
        {
            return "";
        }

        protected virtual string GetBlockCode(SetAbsolutePositioning block)
        {
            return "";
        }

        protected virtual string GetBlockCode(SetUnitsToMM block)
        {
            return "";
        }

        protected virtual string GetBlockCode(SynchronizeMotions block)
        {
            return "";
        }

        protected virtual string GetBlockCode(Travel block)
        {
            return "";
        }

        /// <summary>
        /// The base throws for every call, so any subclass code that relies on a coordinate must
        /// override this for the feeder types it handles.
        /// </summary>
        protected virtual string ExtruderCoordinate(SlotData slot, FeederType feederType)
        {
            throw new Exception("The coordinate does apply to the provided feeder type");
        }
    }
}

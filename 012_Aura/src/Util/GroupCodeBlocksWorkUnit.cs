/*
 * Builds the macro- and micro-layer render data from a parsed block list on a background worker.
 * DoWork feeds the blocks to GCodeUtil.SetCodeBlocks in list order and keeps the shared state in
 * locals, so each call sees the layer, slot type, last point and counters left by the previous
 * one.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Aura.Engine.PostProcessor.Blocks;
using Aura.GuiModels.CodeViewer;
using Aura.Models.Enums;
using devDept;
using MSClipperLib;

namespace Aura.Util
{
    class GroupCodeBlocksWorkUnit : WorkUnit
    {
        private readonly List<PPBlock> _codeBlocks;
        public List<MacroLayerVisualData> MacroLayerVisualData;

        public GroupCodeBlocksWorkUnit(List<PPBlock> blocks)
        {
            _codeBlocks = blocks;
            MacroLayerVisualData = new List<MacroLayerVisualData>();
        }

        public override void DoWork(BackgroundWorker worker, DoWorkEventArgs doWorkEventArgs)
        {
            int count = _codeBlocks.Count;
            SlotType slotType = SlotType.None;
            
            int lineIndexer = 0;
            string action = "Preparing Rendering Data...";
            
            int start = 0, cnt = 0; 
            IntPoint lastPoint = default;
            MicroLayerVisualData curLayer = null;
            MacroLayerVisualData curMacroLayer = null;
            foreach (var block in _codeBlocks)
            {
                // Progress is reported before each block; on cancellation the method returns and
                // MacroLayerVisualData keeps the layers built so far.
                if (!UpdateProgressAndCheckCancelled(lineIndexer++, count, action, worker, doWorkEventArgs)) return;

                GCodeUtil.SetCodeBlocks(block, MacroLayerVisualData, ref curMacroLayer, ref curLayer, ref slotType,
                    ref start, ref lastPoint, ref cnt);
            }
        }
    }
}

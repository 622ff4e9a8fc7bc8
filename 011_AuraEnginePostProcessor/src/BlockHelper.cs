using Aura.Engine.PostProcessor.Blocks;
using MSClipperLib;
using System;
using System.Collections.Generic;

namespace Aura.Engine.PostProcessor
{
    /// <summary>
    /// This class helps to work with blocks
    /// </summary>
    public static class BlockHelper
    {

        /// <summary>
        /// Split block in two <see cref="PPBlock"/> by ratio
        /// </summary>
        public static List<PPBlock> SplitBlock(ISplitBlock block,double ratio)
        {
            // Only Move and Travel can be split; any other ISplitBlock type reaches the throw
            // below.
            if (block is Move) return SplitMoveBlock((Move)block, ratio);

            if (block is Travel) return SplitTravelBlock((Travel)block, ratio);

            // An unsupported block type fails loudly here instead of being passed through unsplit.
            throw new Exception($"Block of type {block.GetType().Name} does not implement split method");
        }

        /// <summary>
        /// Split a move block in ratio
        /// </summary>
        /// <returns>List of the splited in two blocks</returns>
        private static List<PPBlock> SplitMoveBlock(Move moveBlock, double ratio)
        {
            // If the ratio is invalid do not split the block
            if (ratio > 0.99999 || ratio < 0.00001) return new List<PPBlock>() { moveBlock };


            // From here on the ratio lies in [0.00001, 0.99999], so both halves have non-zero
            // length.
            List<PPBlock> result = new List<PPBlock>();

            // Split the segment
            var splitered = moveBlock.Segment.Split(ratio);

            // Calculate the plastic
            double plasticValueFirstBlock = moveBlock.ExtrusionDeltaPlastic * ratio;
            // The second share is the remainder rather than delta * (1 - ratio), so the two halves
            // add back to the original amount, e.g. 0.3 of 10 gives 3 and 7.
            double plasticValueSecondBlock = moveBlock.ExtrusionDeltaPlastic - plasticValueFirstBlock;

            // Calculate the fiber
            double fiberValueFirstBlock = moveBlock.ExtrusionDeltaFiber * ratio;
            // Fiber is split the same way as plastic, so its total is preserved too.
            double fiberValueSecondBlock = moveBlock.ExtrusionDeltaFiber - fiberValueFirstBlock;

            // Both halves share the split point and keep the original speed, so the first ends
            // where the second starts.
            result.Add(new Move(moveBlock.Segment.StartPoint, splitered, moveBlock.RequiredSpeed, plasticValueFirstBlock,fiberValueFirstBlock));
            result.Add(new Move(splitered, moveBlock.Segment.EndPoint, moveBlock.RequiredSpeed, plasticValueSecondBlock, fiberValueSecondBlock));

            return result;
        }

        /// <summary>
        /// Split a travel block in ratio
        /// </summary>
        /// <returns>List of the splited in two blocks</returns>
        private static List<PPBlock> SplitTravelBlock(Travel travelBlock, double ratio)
        {
            // If the ratio is invalid do not split the block
            if (ratio > 0.99999 || ratio < 0.00001) return new List<PPBlock>() { travelBlock };


            List<PPBlock> result = new List<PPBlock>();

            // Split the segment
            var splitered = travelBlock.Segment.Split(ratio);

            // A travel carries no extrusion, so only the geometry is divided, and both halves keep
            // the original speed.
            result.Add(new Travel(travelBlock.Segment.StartPoint, splitered, travelBlock.RequiredSpeed));
            result.Add(new Travel(splitered, travelBlock.Segment.EndPoint, travelBlock.RequiredSpeed));

            return result;
        }



    }
}

/*
 * Exposes the static PPBlocksBuilderHelper through an instance that implements
 * IPPBlocksBuilderHelperWrapper, so code written against the interface reaches the helper's
 * methods through an object. Each method forwards its arguments to a helper method and returns the
 * result unchanged. The wrapper holds no fields, so any state or required call order lives in the
 * helper and in the getter, builder or list objects passed in. Two methods have a different name
 * on the helper side, and one drops an argument, as noted where they occur.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SettingsDB.Settings.PrintSettings;
using Aura.Engine.PostProcessor.Blocks;
using static LayersStruct.PPBlocksCollection.PPBlocksCollectionBuilder;
using System.Threading;
using SettingsDB.Settings;
using SettingsDB.Models;
using MSClipperLib;
using Aura.Engine.Util.GeometryBasics;
using SettingsDB.Enums;
using Aura.Models.Enums;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;

namespace LayersStruct.PPBlocksCollection
{
    /// <summary>
    /// Coverage tools that honor this attribute skip the class. Since it only forwards calls, its
    /// behavior is the helper's.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PPBlocksBuilderHelperWrapper : IPPBlocksBuilderHelperWrapper
    {
        /// <summary>
        /// distFromStartUM and both fiber flags are passed as given, with no range check here, so
        /// any validation of the split distance is left to the helper. The helper's two-move tuple
        /// is returned unchanged.
        /// </summary>
        public (Move startMove, Move endMove) ConvertMoveIntoTwoFiber(int blockIndex, int distFromStartUM, bool startWithFiber, bool endWithFiber, IGetAllYouNeedFromBuilder getter)
        {
            return PPBlocksBuilderHelper.ConvertMoveIntoTwoFiber(blockIndex, distFromStartUM, startWithFiber, endWithFiber, getter);
        }

        /// <summary>
        /// Same pass-through for the three-way split: distFirstUM, distThirdUM and the three fiber
        /// flags go on in the order given.
        /// </summary>
        public (Move firstMove, Move secondMove, Move thirdMove) ConvertMoveIntoThree(int blockIndex, int distFirstUM, int distThirdUM, bool firstWithFiber, bool secondWithFiber, bool thirdWithFiber, IGetAllYouNeedFromBuilder getter)
        {
            return PPBlocksBuilderHelper.ConvertMoveIntoThree(blockIndex, distFirstUM, distThirdUM, firstWithFiber, secondWithFiber, thirdWithFiber, getter);
        }

        /// <summary>
        /// The interface name GetMoveBlockBefore maps to the helper's GetMoveBlockBeforeDist, so
        /// searching the helper for the wrapper's name finds nothing.
        /// </summary>
        public (int iMove, int distUM) GetMoveBlockBefore(int indexFrom, int distUM, List<Aura.Engine.PostProcessor.Blocks.PPBlock> blocks)
        {
            return PPBlocksBuilderHelper.GetMoveBlockBeforeDist(indexFrom, distUM, blocks);
        }

        public void CreateFiberDelay(ISEMPPComposite slotC, int indexFrom, int indexTo, IGetAllYouNeedFromBuilder getter)
        {
            PPBlocksBuilderHelper.CreateFiberDelay(slotC, indexFrom, indexTo, getter);
        }

        public int GetIndexLastMoveBlock(List<Aura.Engine.PostProcessor.Blocks.PPBlock> blocks)
        {
            return PPBlocksBuilderHelper.GetIndexLastMoveBlock(blocks);
        }

        /// <summary>
        /// The getter parameter is here because the interface signature requires it, but it is not
        /// passed on. As far as this call goes, the result depends only on material and ZUM.
        /// </summary>
        public int GetExtruderTemperature(SettingsDB.Settings.IMaterial material, long ZUM, IGetAllYouNeedFromBuilder getter)
        {
            return PPBlocksBuilderHelper.GetExtruderTemperature(material, ZUM);
        }

        public List<Segment> GetAvoidTravelSegments(IntPoint startPoint, IntPoint endPoint, MicroLayerContours mlcCurrent)
        {
            return PPBlocksBuilderHelper.GetAvoidTravelSegments(startPoint, endPoint, mlcCurrent);
        }

        /// <summary>
        /// The wrapper method is spelled GetWipePonts while the helper method is GetWipePoints.
        /// Renaming the wrapper side means changing IPPBlocksBuilderHelperWrapper and its callers
        /// together.
        /// </summary>
        public List<IntPoint> GetWipePonts(List<PPBlock> blocks, ISEMPPPlastic slotP)
        {
            return PPBlocksBuilderHelper.GetWipePoints(blocks, slotP);
        }

        public List<IntPoint> GetWipeReturnPoints(IntPoint returnPoint, List<IntPoint> wipePolygon)
        {
            return PPBlocksBuilderHelper.GetWipeReturnPoints(returnPoint, wipePolygon);
        }

        public Segment GetInset0HideEnter(ISEMPPPlastic slotP, MicroLayerContours mlcCurrent, List<Segment> polygon, Segment toNewPolygon)
        {
            return PPBlocksBuilderHelper.GetInset0HideEnter(slotP, mlcCurrent, polygon, toNewPolygon);
        }

        public IntPoint? GetInset0HideExit(List<PPBlock> blocks, ISEMPPPlastic slotP, MicroLayerContours mlcCurrent, EntityType prevEntityType, EntityType currEntityType)
        {
            return PPBlocksBuilderHelper.GetInset0HideExit(blocks, slotP, mlcCurrent, prevEntityType, currEntityType);
        }

        public void DoCoastBeforeRetract(IGetAllYouNeedFromBuilder getter, ISEMPPPlastic slotP)
        {
            PPBlocksBuilderHelper.DoCoastBeforeRetract(getter, slotP);
        }

        public bool GetDoRetract(ISEMPPPlastic slotP, IntPoint lastPoint, Segment firstSegment, bool travelSegmentIntersectsBorder
                            , MicroLayerContours currentLayer, List<Segment> avoidCrossingPath, IGetAllYouNeedFromBuilder getter)
        {
            return PPBlocksBuilderHelper.GetDoRetract(slotP, lastPoint, firstSegment, travelSegmentIntersectsBorder, currentLayer, avoidCrossingPath, getter);
        }

        public bool HasIntersectWithBorders(Segment travelSegment, List<List<List<IntPoint>>> islands)
        {
            return PPBlocksBuilderHelper.HasIntersectWithBorders(travelSegment, islands);
        }

        public List<List<List<IGenerateBlocks>>> GetEntitiesByExtruderP(EntityType entities, ISEMPPPlastic slotP, List<IPrintIsland> islands, SessionSet sessionSet)
        {
            return PPBlocksBuilderHelper.GetEntitiesByExtruderP(entities, slotP, islands, sessionSet);
        }

        public List<List<List<IGenerateBlocks>>> GetEntitiesByExtruderPF(EntityType entities, ISEMPPComposite slotC, List<IPrintIsland> islands, SessionSet sessionSet)
        {
            return PPBlocksBuilderHelper.GetEntitiesByExtruderPF(entities, slotC, islands, sessionSet);
        }

        /// <summary>
        /// lastPoint is passed by ref straight through, so any position the helper writes into it
        /// lands in the caller's variable. The token defaults to default(CancellationToken), which
        /// can never be canceled, so a caller that omits it cannot stop the preparation.
        /// </summary>
        public (List<IGenerateBlocks> printQueue, double totalTime) PreparePrintIslands(IPPBlocksCollectionBuilder collectionBuilder
                                            , List<List<List<IGenerateBlocks>>> printIslands
                                            , ref IntPoint lastPoint
                                            , CancellationToken cancellationToken = default(CancellationToken))
        {
            return PPBlocksBuilderHelper.PreparePrintIslands(collectionBuilder, printIslands, ref lastPoint, cancellationToken);
        }

        /// <summary>
        /// Same ref and cancellation handling as PreparePrintIslands, but for the flat list
        /// oneTypeEntitiesInIsland instead of the three-level nested list.
        /// </summary>
        public (List<IGenerateBlocks> queue, double totalTime) PrepareEntities(IPPBlocksCollectionBuilder collectionBuilder
                                                                            , List<IGenerateBlocks> oneTypeEntitiesInIsland
                                                                            , ref IntPoint lastPoint
                                                                            , CancellationToken cancellationToken = default(CancellationToken))
        {
            return PPBlocksBuilderHelper.PrepareEntities(collectionBuilder, oneTypeEntitiesInIsland, ref lastPoint, cancellationToken);
        }

        public double GetSlowCoefficient(double timeToSlowing, double layerTime)
        {
            return PPBlocksBuilderHelper.GetSlowCoefficient(timeToSlowing, layerTime);
        }

        /// <summary>
        /// This method and ChangeExtruderIfNeed return nothing, so callers see their work only as
        /// side effects of the helper call.
        /// </summary>
        public void ChangeFanSpeedIfNeed(ISEMPP newData, IPPBlocksCollectionBuilder builder, IGenerateBlocks block, long ZUM, double layerTime)
        {
            PPBlocksBuilderHelper.ChangeFanSpeedIfNeed(newData, builder, block, ZUM, layerTime);
        }

        public void ChangeExtruderIfNeed(ISEMPP newData, LayersStruct.PrintLayer.IWipeTower wipeTower, IPPBlocksCollectionBuilder builder)
        {
            PPBlocksBuilderHelper.ChangeExtruderIfNeed(newData, wipeTower, builder);
        }

        /// <summary>
        /// The blocks list is handed to the helper by reference and no copy is made here. Any
        /// splitting the helper does in this and the following buffer methods therefore changes the
        /// caller's list in place.
        /// </summary>
        public void SplitToFillBufferIfNeed(int startIndex, double minDividedBlockLength, List<PPBlock> blocks, int blocksBufferSize)
        {
            PPBlocksBuilderHelper.SplitToFillBufferIfNeed(startIndex, minDividedBlockLength, blocks, blocksBufferSize);
        }
        public int GetMaxBlockLengthIndex(int startIndex, double minBlockLength, List<PPBlock> blocks)
        {
            return PPBlocksBuilderHelper.GetMaxBlockLengthIndex(startIndex, minBlockLength, blocks);
        }

        public void SplitToFillBuffer(int startIndex, int remainder, double minDividedBlockLength, List<PPBlock> blocks)
        {
            PPBlocksBuilderHelper.SplitToFillBuffer(startIndex, remainder, minDividedBlockLength, blocks);
        }
        public int GetRemainderForBuffer(int index, List<PPBlock> blocks, int bufferSize)
        {
            return PPBlocksBuilderHelper.GetRemainderForBuffer(index, blocks, bufferSize);
        }
        public int GetOffsetIndexByBufferSize(int index, List<PPBlock> blocks, int bufferSize)
        {
            return PPBlocksBuilderHelper.GetOffsetIndexByBufferSize(index, blocks, bufferSize);
        }
    }
}

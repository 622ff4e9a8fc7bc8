/*
 * Declares the helper operations used while building post-processor blocks. They split moves so
 * that fiber starts or stops at a given distance, find earlier move blocks, insert fiber delays,
 * plan travel around borders and decide on retracts. They also compute wipe points and hidden
 * inset-0 entry and exit points, group and order entities into print queues, and split long blocks
 * to fill a block buffer. Most methods take a List<PPBlock> or reach builder state through
 * PPBlocksCollectionBuilder.IGetAllYouNeedFromBuilder.
 */
using Aura.Engine.PostProcessor.Blocks;
using Aura.Engine.Util.GeometryBasics;
using LayersStruct.PrintLayer;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using MSClipperLib;
using SettingsDB.Enums;
using Aura.Models.Enums;
using SettingsDB.Settings;
using SettingsDB.Settings.PrintSettings;
using System.Collections.Generic;
using System.Threading;

namespace LayersStruct.PPBlocksCollection
{
    public interface IPPBlocksBuilderHelperWrapper
    {
        (Move startMove, Move endMove) ConvertMoveIntoTwoFiber(
            int blockIndex,
            int distFromStartUM,
            bool startWithFiber,
            bool endWithFiber,
            PPBlocksCollectionBuilder.IGetAllYouNeedFromBuilder getter);

        (Move firstMove, Move secondMove, Move thirdMove) ConvertMoveIntoThree(
            int blockIndex,
            int distFirstUM,
            int distThirdUM,
            bool firstWithFiber,
            bool secondWithFiber,
            bool thirdWithFiber,
            PPBlocksCollectionBuilder.IGetAllYouNeedFromBuilder getter);

        (int iMove, int distUM) GetMoveBlockBefore(int indexFrom, int distUM, List<PPBlock> blocks);

        void CreateFiberDelay(
            ISEMPPComposite slotC,
            int indexFrom,
            int indexTo,
            PPBlocksCollectionBuilder.IGetAllYouNeedFromBuilder getter);

        /// <summary>
        /// Returns an index into the given block list. GetMoveBlockBefore above also walks the
        /// list, but returns a move index paired with a distUM value.
        /// </summary>
        int GetIndexLastMoveBlock(List<PPBlock> blocks);

        /// <summary>
        /// Takes the Z value as well as the material, so callers must pass the Z of the block being
        /// built.
        /// </summary>
        int GetExtruderTemperature(IMaterial material, long ZUM, PPBlocksCollectionBuilder.IGetAllYouNeedFromBuilder getter);

        List<Segment> GetAvoidTravelSegments(
            IntPoint startPoint,
            IntPoint endPoint,
            MicroLayerContours mlcCurrent);

        /// <summary>
        /// GetWipeReturnPoints below takes a wipe polygon of the same List&lt;IntPoint&gt; shape
        /// that this method returns, together with the point to come back to.
        /// </summary>
        List<IntPoint> GetWipePonts(List<PPBlock> blocks, ISEMPPPlastic slotP);
        List<IntPoint> GetWipeReturnPoints(IntPoint returnPoint, List<IntPoint> wipePolygon);

        /// <summary>
        /// Получить сегмент для входа в полигон.
        /// (если входим в новый полигон).
        /// </summary>
        Segment GetInset0HideEnter(
            ISEMPPPlastic slotP,
            MicroLayerContours mlcCurrent,
            List<Segment> polygon,
            Segment toNewPolygon);

        /// <summary>
        /// Получить точку для возврата назад, и дальнейшего выхода наружу.
        /// </summary>
        IntPoint? GetInset0HideExit(
            List<PPBlock> blocks,
            ISEMPPPlastic slotP,
            MicroLayerContours mlcCurrent,
            EntityType prevEntityType,
            EntityType currEntityType);

        // Создание блоков в блок билдере.
        void DoCoastBeforeRetract(
            PPBlocksCollectionBuilder.IGetAllYouNeedFromBuilder getter,
            ISEMPPPlastic slotP);

        /// <summary>
        /// Decides on a retract from the last point, the first segment, a flag for whether the
        /// travel crosses a border, the current layer contours and an avoid-crossing path.
        /// HasIntersectWithBorders below gives a bool from a segment and island polygons nested
        /// three lists deep.
        /// </summary>
        bool GetDoRetract(
            ISEMPPPlastic slotP,
            IntPoint lastPoint,
            Segment firstSegment,
            bool travelSegmentIntersectsBorder,
            MicroLayerContours currentLayer,
            List<Segment> avoidCrossingPath,
            PPBlocksCollectionBuilder.IGetAllYouNeedFromBuilder getter);

        bool HasIntersectWithBorders(Segment travelSegment, List<List<List<IntPoint>>> islands);
        double GetSlowCoefficient(double timeToSlowing, double layerTime);

        // Создание блоков в паддинге.
        void ChangeExtruderIfNeed(ISEMPP newData, IWipeTower wipeTower, IPPBlocksCollectionBuilder builder);
        /// <summary>
        /// Both IfNeed methods take the new slot data together with a builder. Any extruder or fan
        /// change they make is therefore applied through that builder rather than returned.
        /// </summary>
        void ChangeFanSpeedIfNeed(
            ISEMPP newData,
            IPPBlocksCollectionBuilder builder,
            IGenerateBlocks block,
            long ZUM,
            double layerTime);

        /// <summary>
        /// Entities come back nested three lists deep. The P variant takes a plastic slot and the
        /// PF variant takes a composite slot, and both take an EntityType value, the islands and
        /// the session settings.
        /// </summary>
        List<List<List<IGenerateBlocks>>> GetEntitiesByExtruderP(
            EntityType entities,
            ISEMPPPlastic slotP,
            List<IPrintIsland> islands,
            SettingsDB.Models.SessionSet sessionSet);

        /// <summary>
        /// The result has the same shape as the printIslands parameter of PreparePrintIslands,
        /// which returns a single queue with a total time. That method takes lastPoint by ref, so
        /// the caller's point may change.
        /// </summary>
        List<List<List<IGenerateBlocks>>> GetEntitiesByExtruderPF(
            EntityType entities,
            ISEMPPComposite slotC,
            List<IPrintIsland> islands,
            SettingsDB.Models.SessionSet sessionSet);

        (List<IGenerateBlocks> printQueue, double totalTime) PreparePrintIslands(
            IPPBlocksCollectionBuilder collectionBuilder,
            List<List<List<IGenerateBlocks>>> printIslands,
            ref IntPoint lastPoint,
            CancellationToken cancellationToken = default);

        (List<IGenerateBlocks> queue, double totalTime) PrepareEntities(
            IPPBlocksCollectionBuilder collectionBuilder,
            List<IGenerateBlocks> oneTypeEntitiesInIsland,
            ref IntPoint lastPoint,
            CancellationToken cancellationToken = default);

        int GetMaxBlockLengthIndex(int startIndex, double minBlockLength, List<PPBlock> blocks);
        /// <summary>
        /// The split methods take a start index, a minimum length for divided blocks and the block
        /// list. The IfNeed form takes a buffer size, while SplitToFillBuffer takes an int
        /// remainder of the kind GetRemainderForBuffer returns.
        /// </summary>
        void SplitToFillBufferIfNeed(
            int startIndex,
            double minDividedBlockLength,
            List<PPBlock> blocks,
            int blocksBufferSize);

        void SplitToFillBuffer(
            int startIndex,
            int remainder,
            double minDividedBlockLength,
            List<PPBlock> blocks);

        int GetRemainderForBuffer(int index, List<PPBlock> blocks, int bufferSize);
        int GetOffsetIndexByBufferSize(int index, List<PPBlock> blocks, int bufferSize);
    }
}

using System.Threading;
using Aura.Engine.Util.Services;
using LayersStruct.PPBlocksCollection;
using MSClipperLib;

namespace LayersStruct
{
    /// <summary>
    /// A printable entity of a layer (inset, infill, support, brim, skirt, fiber preparation).
    /// Prepare orders its paths from lastPointRef and returns their print time;
    /// GenerateBlocksToCollection then emits the ordered paths as blocks.
    /// </summary>
    public interface IGenerateBlocks
    {
        void GenerateBlocksToCollection(
            ref IPPBlocksCollectionBuilder collectionBuilder,
            double timeCoefficient = 1,
            GenerationService generationData = null,
            CancellationToken token = default);

        double Prepare(
            IPPBlocksCollectionBuilder collectionBuilder,
            ref IntPoint lastPointRef,
            CancellationToken cancellationToken = default);

        bool NeedOverrideFanSpeed();
        int GetFanSpeed();

        /// <summary>
        /// The point this entity would start printing from when reached from lastPoint.
        /// </summary>
        IntPoint GetClosestStartPoint(IntPoint lastPoint, CancellationToken token = default);
    }
}

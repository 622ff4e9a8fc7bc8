using System.Collections.Generic;
using System.Linq;
using Aura.Models.Enums;
using LayersStruct.PPBlocksCollection;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using MSClipperLib;
using SettingsDB.Settings.PrintSettings;

namespace LayersStruct.PrintLayer
{
    public partial class PrintLayer
    {
        /// <summary>
        /// The builder handed to Prepare; the extruder blocks below time their entities with it.
        /// </summary>
        private IPPBlocksCollectionBuilder _collectionBuilder;

        /// <summary>
        /// Adds one extruder block per fibre slot holding this layer's fibre insets and fibre
        /// infills, ordered island by island from lastPointRef, and returns their print time.
        /// </summary>
        private double FillExtrudersEntity(List<IPrintIsland> islands, ref IntPoint lastPointRef)
        {
            double time = 0;
            EntityType fiberEntities = 0;
            if (_sessionSet.InsetFiberSlot != null)
                fiberEntities |= EntityType.INSET_XF;
            if (_sessionSet.InfillFiberSlot != null)
                fiberEntities |= EntityType.INFILL_FIBER;

            List<ISEMPPComposite> fiberSlots = new List<ISEMPPComposite> { _sessionSet.InsetFiberSlot, _sessionSet.InfillFiberSlot }
                .Where(slot => slot != null).Distinct().ToList();
            foreach (ISEMPPComposite slotC in fiberSlots)
            {
                var printIslands = _blocksBuilderHelper.GetEntitiesByExtruderPF(fiberEntities, slotC, islands, _sessionSet);
                time += AddExtruderEntities(slotC, printIslands, ref lastPointRef);
            }

            return time;
        }

        /// <summary>
        /// Adds one extruder block per plastic slot, in the order given, holding the entities of
        /// the given types that the slot prints, and returns their print time.
        /// </summary>
        private double FillGeneralExtrudersBlock(List<ISEMPPPlastic> generalExtruders, EntityType entities,
            List<IPrintIsland> islands, ref IntPoint lastPointRef)
        {
            double time = 0;
            foreach (ISEMPPPlastic slotP in generalExtruders)
            {
                var printIslands = _blocksBuilderHelper.GetEntitiesByExtruderP(entities, slotP, islands, _sessionSet);
                time += AddExtruderEntities(slotP, printIslands, ref lastPointRef);
            }

            return time;
        }

        private double AddExtruderEntities(ISEMPP extruder, List<List<List<IGenerateBlocks>>> printIslands, ref IntPoint lastPointRef)
        {
            if (!printIslands.Any())
                return 0;

            var prepared = _blocksBuilderHelper.PreparePrintIslands(_collectionBuilder, printIslands, ref lastPointRef);
            ExtrudersEntities.Add(new ExtruderEntities { Extruder = extruder, Entities = prepared.printQueue });
            return prepared.totalTime;
        }
    }
}

/*
 * Declares one creator per post-processor block kind, so code that assembles block sequences gets
 * its moves, retracts, heat-ups, setup commands and layer markers from one place instead of
 * building the block types itself. Every method returns a concrete type from
 * Aura.Engine.PostProcessor.Blocks. Positions are Clipper IntPoint values, and plastic and fiber
 * extrusion amounts are passed as separate deltas.
 */
using Aura.Engine.PostProcessor.Blocks;
using Aura.Models.Enums;
using MSClipperLib;

namespace LayersStruct.BlockFactory
{
    public interface IBlockFactory
    {
        // Moves.
        Travel CreateTravel(IntPoint startPoint, IntPoint endPoint, double requiredSpeed);
        /// <summary>
        /// Extrusion takes a slot index and an integer speed, while Move takes two endpoints and a
        /// double speed. Both require a plastic delta and a fiber delta, so a plastic-only caller
        /// still passes a fiber value.
        /// </summary>
        Extrude CreateExtrusion(int slotIndex, int speed, double extrusionDeltaPlastic, double extrusionDeltaFiber);
        Move CreateMove(IntPoint startPoint, IntPoint endPoint, double extrusionDeltaPlastic, double extrusionDeltaFiber, double speed);

        // Retract.
        Retract CreateRetract(int slotIndex, double retractDeltaPlastic, int speed);

        // Cut.
        Cut CreateCut(string code);

        // Positioning.
        Home CreateHome(IntPoint pStart, double homePositionX, double homePositionY, double homePositionZ);

        // Delay.
        Delay CreateDelay(double timeAmountMSec);

        // Extruder.
        ChangeExtruder CreateChangeExtruder(int newSlotIndex, FeederType feederType, int oldSlotIndex, bool forceSwitch = false);
        /// <summary>
        /// Reset is keyed by slot index and feeder type, which are the same parameters that
        /// identify the new slot in CreateChangeExtruder above.
        /// </summary>
        ResetExtrusion CreateResetExtrusion(int slotIndex, FeederType feederType);

        // Heatup.
        // Extruder.
        ExtruderHeatupSlow CreateHeatupSlow(int slotIndex, int temperature, int previousTemperature, double heatupSpeed);
        /// <summary>
        /// Slow heat-up variants also take the previous temperature and a heat-up speed, while fast
        /// variants take only the target. Bed and chamber keep the same slow and fast split.
        /// </summary>
        ExtruderHeatupFast CreateHeatupFast(int slotIndex, int temperature);

        // Bed.
        BedHeatupSlow CreateHeatupBedSlow(int temperature, int previousTemperature, double heatupSpeed);
        BedHeatupFast CreateHeatupBedFast(int temperature);

        // Chamber.
        ChamberHeatupSlow CreateHeatupChamberSlow(int temperature, int index, int previousTemperature, double heatupSpeed);
        /// <summary>
        /// Chamber methods put the temperature before the index, while extruder methods put the
        /// slot index first, so argument order has to be checked at each call site.
        /// </summary>
        ChamberHeatupFast CreateHeatupChamberFast(int temperature, int index);

        // Setup.
        SetUnitsToMM CreateSetUnitsToMM();
        SetAbsolutePositioning CreateSetAbsolutePositioning();
        SetExtruderMode CreateExtruderCoordinateMode(CoordinateMode coordinateMode);

        // Other.
        CustomText CreateCustomTextBlock(string text);
        FanOn CreateFanOn(int fanIndex, int percent);
        Comment CreateComment(string comment);
        CurrentEntityType CreateCurrentEntityType(EntityType entityType);

        // New.
        Acceleration CreateAcceleration(int value);
        Jerk CreateJerk(int value);
        LayersCount CreateLayersCount(int layersCount);
        CurrentLayer CreateCurrentLayer(int currentLayer);
        CurrentMacroLayer CreateCurrentMacroLayer(int currentMacroLayer);
        
        StartReinforcedPolygon CreateStartPolygon(double length);
        EndReinforcedPolygon CreateEndPolygon();

        SynchronizeMotions CreateSynchronizeMotion();

        Parking CreateParking();
        Unparking CreateUnparking();
    }
}

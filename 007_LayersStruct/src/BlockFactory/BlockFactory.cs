/*
 * Builds post-processor block objects behind IBlockFactory, so code holding the interface gets
 * each block from a Create method instead of calling constructors itself. Every method is one
 * constructor call with its arguments forwarded, and each call returns a new object. There are no
 * fields, no shared state and no required order of calls.
 */
using System.Diagnostics.CodeAnalysis;
using Aura.Engine.PostProcessor.Blocks;
using MSClipperLib;
using System.Collections.Generic;
using Aura.Models.Enums;
using Block = Aura.Engine.PostProcessor.Blocks.PPBlock;

namespace LayersStruct.BlockFactory
{
    /// <summary>
    /// Coverage tools that honor this attribute leave the class out of their figures. It has no
    /// effect at run time.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class BlockFactory : IBlockFactory
    {
        public Travel CreateTravel(IntPoint startPoint, IntPoint endPoint, double requiredSpeed)
        {
            return new Travel(startPoint, endPoint, requiredSpeed);
        }

        /// <summary>
        /// Arguments go to the Extrude constructor in the order they arrive: slot, speed, then the
        /// plastic and fiber deltas.
        /// </summary>
        public Extrude CreateExtrusion(int slotIndex, int speed, double extrusionDeltaPlastic, double extrusionDeltaFiber)
        {
            return new Extrude(slotIndex, speed, extrusionDeltaPlastic, extrusionDeltaFiber);
        }

        /// <summary>
        /// The parameter order here differs from the Move constructor call. Speed is last in this
        /// signature but is passed third, ahead of the two extrusion deltas, so callers must follow
        /// this method's order. Example: CreateMove(a, b, 0.5, 0.1, 1200) builds new Move(a, b,
        /// 1200, 0.5, 0.1).
        /// </summary>
        public Move CreateMove(IntPoint startPoint, IntPoint endPoint, double extrusionDeltaPlastic, double extrusionDeltaFiber, double speed)
        {
            return new Move(startPoint, endPoint, speed, extrusionDeltaPlastic, extrusionDeltaFiber);
        }

        public Retract CreateRetract(int slotIndex, double retractDeltaPlastic, int speed)
        {
            return new Retract(slotIndex, retractDeltaPlastic, speed);
        }

        public Cut CreateCut(string code)
        {
            return new Cut(code);
        }

        public Home CreateHome(IntPoint pStart, double homePositionX, double homePositionY, double homePositionZ)
        {
            return new Home(pStart, homePositionX, homePositionY, homePositionZ);
        }

        public Delay CreateDelay(double timeAmountMSec)
        {
            return new Delay(timeAmountMSec);
        }

        /// <summary>
        /// forceSwitch defaults to false, so a caller that omits it gets new
        /// ChangeExtruder(newSlotIndex, feederType, oldSlotIndex, false).
        /// </summary>
        public ChangeExtruder CreateChangeExtruder(int newSlotIndex, FeederType feederType, int oldSlotIndex, bool forceSwitch = false)
        {
            return new ChangeExtruder(newSlotIndex, feederType, oldSlotIndex, forceSwitch);
        }

        public ResetExtrusion CreateResetExtrusion(int slotIndex, FeederType feederType)
        {
            return new ResetExtrusion(slotIndex, feederType);
        }

        /// <summary>
        /// The slow heat-up variants take the previous temperature and a heatup speed along with
        /// the target, while the fast variants take only the target. Note the order: extruder
        /// methods put slotIndex first, but the chamber methods below put temperature before index.
        /// </summary>
        public ExtruderHeatupSlow CreateHeatupSlow(int slotIndex, int temperature, int previousTemperature, double heatupSpeed)
        {
            return new ExtruderHeatupSlow(slotIndex, temperature, previousTemperature, heatupSpeed);
        }

        public ExtruderHeatupFast CreateHeatupFast(int slotIndex, int temperature)
        {
            return new ExtruderHeatupFast(slotIndex, temperature);
        }

        public BedHeatupSlow CreateHeatupBedSlow(int temperature, int previousTemperature, double heatupSpeed)
        {
            return new BedHeatupSlow(temperature, previousTemperature, heatupSpeed);
        }

        public BedHeatupFast CreateHeatupBedFast(int temperature)
        {
            return new BedHeatupFast(temperature);
        }

        public ChamberHeatupSlow CreateHeatupChamberSlow(int temperature, int index, int previousTemperature, double heatupSpeed)
        {
            return new ChamberHeatupSlow(temperature, index, previousTemperature, heatupSpeed);
        }

        public ChamberHeatupFast CreateHeatupChamberFast(int temperature, int index)
        {
            return new ChamberHeatupFast(temperature, index);
        }

        public SetUnitsToMM CreateSetUnitsToMM()
        {
            return new SetUnitsToMM();
        }

        public SetAbsolutePositioning CreateSetAbsolutePositioning()
        {
            return new SetAbsolutePositioning();
        }

        public SetExtruderMode CreateExtruderCoordinateMode(CoordinateMode coordinateMode)
        {
            return new SetExtruderMode(coordinateMode);
        }

        public CustomText CreateCustomTextBlock(string text)
        {
            return new CustomText(text);
        }

        public FanOn CreateFanOn(int fanIndex, int percent)
        {
            return new FanOn(fanIndex, percent);
        }

        /// <summary>
        /// The single comment string is wrapped in a new one-element list before being passed on. A
        /// null argument therefore yields a list holding one null entry, not an empty list.
        /// </summary>
        public Comment CreateComment(string comment)
        {
            return new Comment(new List<string> { comment });
        }

        public CurrentEntityType CreateCurrentEntityType(EntityType entityType)
        {
            return new CurrentEntityType(entityType);
        }

        public Acceleration CreateAcceleration(int value)
        {
            return new Acceleration(value);
        }

        public Jerk CreateJerk(int value)
        {
            return new Jerk(value);
        }

        public LayersCount CreateLayersCount(int layersCount)
        {
            return new LayersCount(layersCount);
        }

        public CurrentLayer CreateCurrentLayer(int currentLayer)
        {
            return new CurrentLayer(currentLayer);
        }

        public CurrentMacroLayer CreateCurrentMacroLayer(int currentMacroLayer)
        {
            return new CurrentMacroLayer(currentMacroLayer);
        }

        public StartReinforcedPolygon CreateStartPolygon(double length)
        {
            return new StartReinforcedPolygon(length);
        }

        public EndReinforcedPolygon CreateEndPolygon()
        {
            return new EndReinforcedPolygon();
        }

        /// <summary>
        /// Synchronize, parking and unparking blocks carry no data, and each call returns a new
        /// instance rather than a shared one.
        /// </summary>
        public SynchronizeMotions CreateSynchronizeMotion()
        {
            return new SynchronizeMotions();
        }

        public Parking CreateParking()
        {
            return new Parking();
        }

        public Unparking CreateUnparking()
        {
            return new Unparking();
        }
    }
}

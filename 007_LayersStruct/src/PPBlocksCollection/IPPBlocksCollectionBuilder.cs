using Aura.Engine.PostProcessor;
using Aura.Engine.PostProcessor.Blocks;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.PolygonOptimizer;
using Aura.Engine.Util.Services;
using LayersStruct.PrintLayer;
using MSClipperLib;
using SettingsDB.Enums;
using Aura.Models.Enums;
using SettingsDB.Settings.PrintSettings;
using System.Collections.Generic;
using PrinterState = Aura.Engine.PostProcessor.PrinterState;

namespace LayersStruct.PPBlocksCollection
{
    // Координировать создание PPBlock(PP - PostProcessor).
    // Разделение вышло из-за того, что распорядок рабты и способ
    // создания слоев разные для MainGenerator и для PostProcessor.
    // В MainGenerator создаются слои перед каждым выводом в файл,
    // в то время, как PostProcessor сначала создаст все слои,
    // которые могут поместиться в буфер, и сразу выдаст заполненный буфер.
    public interface IPPBlocksCollectionBuilder
    {
        /// <summary>
        /// CurrentLayer and CurrentZUM set the context used by the blocks that follow, so set them
        /// before adding a layer's blocks.
        /// </summary>
        int CurrentLayer { get; set; }
        long CurrentZUM { get; set; }


        bool HasReinforcedInfills { get; }
        bool HasReinforcedInsets { get; }

        /// <summary>
        /// Returns the blocks gathered so far, in machine order.
        /// </summary>
        List<PPBlock> GetBlocks();

        PrinterState PrinterState { get; set; }
        PolygonOptimizer PolygonOptimizer { get; }

        void InsertComment(string text, int index);
        /// <summary>
        /// The plastic-only overload has no fiber delta; composite slots must use AddExtrusionPF.
        /// </summary>
        void AddExtrusionP(ISEMPPPlastic slotP, int speed, double extrusionDeltaPlastic);

        void AddExtrusionPF(
            ISEMPPComposite slotC,
            double extrusionDeltaPlastic,
            double extrusionDeltaFiber,
            int speed);

        /// <summary>
        /// timeCorrection is added to the time of this move.
        /// </summary>
        void AddMove(
            ISEMPPPlastic slotP,
            IntPoint endPoint,
            double extrusionDeltaPlastic,
            int speed,
            double timeCorrection = 0);

        void AddMove(
            ISEMPPComposite slotC,
            IntPoint endPoint,
            double extrusionDeltaPlastic,
            double extrusionDeltaFiber,
            int speed,
            double timeCorrection = 0);

        void AddRetract(ISEMPP slot, double retractDeltaPlastic, int speed);

        // Подготовить экструдер.
        void AddExtruderHeatupSlow(ISEMPPPlastic slotP, int temperature);
        void AddExtruderHeatupSlow(ISEMPPComposite slotC, int temperature);

        void AddCut(ISEMPPComposite slotC);
        /// <summary>
        /// When travelSpeedXY is null, the slot's own travel speed is used.
        /// </summary>
        void AddTravel(ISEMPP slot, IntPoint endPoint, bool doZHop, int? travelSpeedXY = null);
        /// <summary>
        /// destinationZ is passed so that any Z hop ends at the height of the target layer.
        /// </summary>
        void AddTravelAvoidCrossing(ISEMPPPlastic slotP, List<Segment> path, bool doZHop, long destinationZ);

        void AddMovePolygon(ISEMPPPlastic slotP, List<Segment> polygon, double filamentPerMM, int moveSpeed);

        /// <summary>
        /// The tail is printed after the polygon, and speedCoeff scales the move speed rather than
        /// giving it outright.
        /// </summary>
        void AddMovePolygon(
            ISEMPPComposite slotC,
            List<Segment> polygon,
            List<Segment> tail,
            double filamentPerMM,
            double fiberPerMM,
            double speedCoeff);
        
        void AddMovePolygons(ISEMPPPlastic slotP, List<List<Segment>> polygons, double filamentPerMM, int moveSpeed);
        /// <summary>
        /// A separate version for wipe tower polygons, kept apart from model polygons.
        /// </summary>
        void AddMovePolygonsForWT(ISEMPPPlastic slotP, List<List<Segment>> polygons, double filamentPerMM, int moveSpeed);
        void AddMovePolygons(
            ISEMPPComposite slotC,
            List<PolygonFiber> polygons,
            double filamentPerMM,
            double fiberPerMM,
            double speedCoeff);

        void AddStartPreparation();
        void AddEndPreparation();
        void AddHome();

        /// <summary>
        /// When a wipe tower is given, the change can use its point for changing.
        /// </summary>
        void AddChangeExtruder(ISEMPP newSlot, PrintLayer.IWipeTower wt = null);
        void ExtruderUp(ISEMPP slot);

        /// <summary>
        /// Sets the fan of a slot that is not active, so it can be ready before the switch.
        /// </summary>
        void AddFanOnInactive(int percent, ISEMPP slot);
        void AddFanOnActive(int percent);

        // Внутри не должно быть никакой логики.
        void AddResetExtrusionP(ISEMPPPlastic data);
        void AddResetExtrusionP(ISEMPPComposite data);
        void AddResetExtrusionF(ISEMPPComposite data);

        // Добавить комментарий, который попадет в G-Code вывод.
        void AddComment(string comment);

        // Добавить блок с информацией о том, какую часть производит принтер
        // (поддержку, контур и тд).
        void AddCurrentEntityType(EntityType entityType);

        ISEMPP GetLastSlot();

        // Получить ставшусь текущую позицию.
        // Обратите внимание, что целевая позиция должна быть во всех
        // координатных системах.
        IntPoint LastPoint { get; }

        // Ускорение.
        int CurrentAcceleration { get; }

        // Рывок.
        int CurrentJerk { get; }

        double GetTimeForSegments(List<Segment> polygon, int moveSpeed);
        double GetTimeForSegments(List<List<Segment>> polygons, int moveSpeed);

        void AddActiveExtruderHeatupFast();
        void AddBedHeatupFast();
        void AddChamberHeatupFast();

        // Добавление текущего ускорения, в блоки.
        void AddSetAcceleration(int value);
        void AddSetJerk(int value);
        void AddLayerCount(int layerCounts);
        void AddCurrentLayer(int layerNumber);
        void AddCurrentMacroLayer(int layerNumber);

        /// <summary>
        /// These setters carry fan speed and slot state from earlier layers, so a new builder
        /// continues from the same printer state.
        /// </summary>
        void SetLastFanSpeed(Dictionary<int, int> lastFanSpeed);
        void SetAllSlotsC(List<ISEMPPComposite> allSlotsC);
        void SetAllSlotsP(List<ISEMPPPlastic> allSlotsP);

        void AddParking();
        void AddUnparking();
    }
}

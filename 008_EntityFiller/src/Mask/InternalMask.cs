/*
 * Keeps, next to the mask area, a second working area AreaRes for what this fill may print, along
 * with its infill producers and angles. The constructor makes a cellular infill producer from the
 * profile fill type, makes a fiber producer only when fiber infill is enabled, and starts AreaRes
 * as a clone of AllArea. TrimByOtherMask rebuilds AreaRes from the trimmed AllArea, so a narrowing
 * made earlier by CorrectAreaRes is lost; CorrectAreaRes has to run after trimming.
 */
using System.Collections.Generic;
using Aura.Engine.Util.GeometryBasics;
using EntityFiller.MicroLayer;
using MSClipperLib;
using SettingsDB.Models;
using Slicer;
using LayersStruct;

namespace EntityFiller.Mask
{
    public class InternalMask : BaseMask, IInfillAngles, ILayerEntity
    {
        private List<List<List<IntPoint>>> _areaRes;

        /// <summary>
        /// Область доступная для печати этим наполнением
        /// </summary>
        public List<List<List<IntPoint>>> AreaRes
        {
            get => _areaRes;
            protected set => _areaRes = value;
        }

        /// <summary>
        /// Клиент инфилла
        /// </summary>
        public ICellularInfillProducer CellularInfillProducer { get; }

        /// <summary>
        /// Клиент волоконного инфилла
        /// </summary>
        public IFiberInfillProducer FiberInfillProducer { get; }

        /// <summary>
        /// Угол наполнения
        /// </summary>
        public double MicroInfillAngle { get; private set; }

        /// <summary>
        /// Угол ячеистого наполнения
        /// </summary>
        public double CellularInfillAngle { get; private set; }

        public InternalMask(
            int priority,
            List<List<List<IntPoint>>> allArea,
            SessionSet sessionSet,
            LayerEntity layerEntity,
            MicroLayerBase microLayer,
            IEntityFillerFactory eff,
            UtilHelpers helpers,
            ILayerStructFactory layerStructFactory
            )
            : base(priority, allArea, sessionSet, layerEntity)
        {
            CellularInfillProducer = eff.CreateCellularInfillProducer(helpers.InfillHelperPlastic,
                sessionSet.Profile.InfillPCellularFillType);

            // When fiber infill is off, FiberInfillProducer is left null.
            if (sessionSet.Profile.GenerateFiberInfill)
            {
                FiberInfillProducer = eff.CreateFiberInfillProducer(
                    sessionSet,
                    eff,
                    layerStructFactory,
                    helpers,
                    microLayer.AbsoluteZUM,
                    microLayer.LayerIndex);
            }

            AreaRes = AllArea.Clone();
        }

        public void CorrectAreaRes(List<List<List<IntPoint>>> areaForIntersect)
        {
            // Each call intersects the current AreaRes, so repeated calls only shrink it further.
            AreaRes = AreaRes.Intersect(areaForIntersect).Clone();
        }

        public override void TrimByOtherMask(BaseMask otherMask)
        {
            // The base call cuts whichever of the two masks has the lower priority; AreaRes is
            // rebuilt even when this mask's AllArea was left unchanged.
            base.TrimByOtherMask(otherMask);
            AreaRes = AllArea.Clone();
        }

        public void SetInfillAngles(double i, double microInfillAngle, double cellularInfillAngle)
        {
            // These are the values later read through MicroInfillAngle and CellularInfillAngle.
            MicroInfillAngle = microInfillAngle;
            CellularInfillAngle = cellularInfillAngle;
        }
    }
}

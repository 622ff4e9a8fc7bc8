/*
 * Gathers the settings for cellular fiber infill from a session's profile and derives
 * per-millimetre extrusion values through an extrusion calculator. The constructor looks up the
 * plastic and fiber material mementos for the infill fiber extruder and reads the profile values.
 * Property setters then compute the derived amounts: setting EWUM runs the filament calculation,
 * and setting ExtrusionFiberRegularPercent sets ExtrusionFiberPerMM. Every setter is private, so
 * all values are fixed once the constructor returns.
 */
using Aura.Engine.Util;
using Settings.Entities.Inset;
using Settings.Memento;
using Settings.Printer;
using Settings.Stores;
using System.Linq;

namespace Settings.Entities.Infill
{
    public class InfillFiberCellularSettings : IInfillFiberSettingsBase
    {
        public InfillFiberCellularSettings(ISessionMemento session, IExtrusionCalculator calculator)
        {
            _session = session;
            _extrusionCalculator = calculator;

            // Both lookups pick the first entry whose Index equals InfillFiberExtruder; when none
            // matches, the null-conditional leaves the memento null.
            var en = _session.ExtrudersPFMaterials.FirstOrDefault(m => m.Index == _session.InfillFiberExtruder);
            _materialPMemento = en?.MaterialP;
            var eg = _session.ExtrudersPFMaterials.FirstOrDefault(m => m.Index == _session.InfillFiberExtruder);
            _materialFMemento = eg?.MaterialF;

            // Without both materials and an extruder index the constructor stops here, so every
            // numeric property keeps its default of zero and no calculator call is made.
            if (_materialPMemento == null || _materialFMemento == null || _session.InfillFiberExtruder == null) return;

            // The two layer values must be set before EWUM, because the EWUM setter immediately
            // reads them in ComputeExtrusionFilamentPerMM.
            _layerHeightUM = _session.Profile.GlobalSettingsMemento.TrueMacroLayerHeight.ToUM();
            _layerThicknessFLUM = _session.Profile.GlobalSettingsMemento.TrueFLThickness.ToUM();
            // The width is scaled by 1000 and truncated toward zero, so 0.4567 becomes 456.
            EWUM = (int)(_session.Profile.InfillXFiberCellularSettingsMemento.TrueEW * 1000);
            // This setter also sets ExtrusionFiberPerMM to the percent divided by 100, so 95 gives
            // 0.95.
            ExtrusionFiberRegularPercent = _session.Profile.InfillXFiberCellularSettingsMemento.TrueExtrusionFiberRegularPercent;
            SpeedCoefficient = _session.Profile.InfillXFiberCellularSettingsMemento.TrueSpeedCoefficient;
            MinSegmentLength = _session.Profile.InfillXFiberCellularSettingsMemento.TrueMinSegmentLength;
            _extendIntoPerimeters = _session.Profile.InfillXFiberCellularSettingsMemento.TrueExtendIntoPerimeters;
        }

        #region Fields
        private double _extrusionFiberPerMM;
        private double _extrusionFilamentPerMM;
        private double _extrusionFilamentPerMMFL;
        private int _EWUM;
        private double _extrusionFiberRegularPercent;
        private double _speedCoefficient;
        private double _minSegmentLength;

        private readonly double _extendIntoPerimeters;
        private readonly IExtrusionCalculator _extrusionCalculator;
        private readonly IMaterialPMemento _materialPMemento;
        private readonly IMaterialFMemento _materialFMemento;
        private readonly int _layerHeightUM;
        private readonly int _layerThicknessFLUM;
        private ISessionMemento _session;
        #endregion

        public double ExtrusionFiberPerMM
        {
            get => _extrusionFiberPerMM;
            private set => _extrusionFiberPerMM = value;
        }

        public double ExtrusionFilamentPerMM
        {
            get => _extrusionFilamentPerMM;
            private set => _extrusionFilamentPerMM = value;
        }

        public double ExtrusionFilamentPerMMFL
        {
            get => _extrusionFilamentPerMMFL;
            private set => _extrusionFilamentPerMMFL = value;
        }

        public int EWUM
        {
            get => _EWUM;
            private set
            {
                _EWUM = value;
                ComputeExtrusionFilamentPerMM();
            }
        }

        public double ExtrusionFiberRegularPercent
        {
            get => _extrusionFiberRegularPercent;
            private set { _extrusionFiberRegularPercent = value; ExtrusionFiberPerMM = _extrusionFiberRegularPercent / 100; }
        }

        public double SpeedCoefficient
        {
            get => _speedCoefficient;
            private set => _speedCoefficient = value;
        }

        public double MinSegmentLength
        {
            get => _minSegmentLength;
            private set => _minSegmentLength = value;
        }

        /// <summary>
        /// Scaled by 1000 and truncated toward zero, as with EWUM; a length of 0.5 gives 500.
        /// </summary>
        public int MinSegmentLengthUM => (int)(MinSegmentLength * 1000);

        public double ExtendIntoPerimeters => _extendIntoPerimeters;

        public int ExtendIntoPerimetersUM => (int)(ExtendIntoPerimeters * 1000);

        /// <summary>
        /// Called only from the EWUM setter, which the constructor reaches only after its guard, so
        /// both material mementos are non-null when they are read here.
        /// </summary>
        private void ComputeExtrusionFilamentPerMM()
        {
            ExtrusionFilamentPerMM = _extrusionCalculator.GetExtrusionPlasticPerMMCompositeExtruder(_layerHeightUM,
                EWUM, _materialFMemento.TrueFiberDiameter.ToUM(),
                _materialPMemento.TrueFilamentDiameter.ToUM(), _session.Profile.FiberPrintingSettingsMemento.TrueExtrusionMultiplierP);

            // Same calculator call as above, with the FL thickness in place of the layer height
            // and the result scaled by a fixed 1.35.
            ExtrusionFilamentPerMMFL = _extrusionCalculator.GetExtrusionPlasticPerMMCompositeExtruder(_layerThicknessFLUM,
                EWUM, _materialFMemento.TrueFiberDiameter.ToUM(),
                _materialPMemento.TrueFilamentDiameter.ToUM(), _session.Profile.FiberPrintingSettingsMemento.TrueExtrusionMultiplierP) * 1.35;
        }
    }
}

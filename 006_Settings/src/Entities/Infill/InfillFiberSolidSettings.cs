/*
 * Derives solid fiber-infill values from the session: it takes the plastic material of the entry
 * at the fixed fiber-extruder index and the fiber material of the entry the session names for
 * fiber infill, then reads width, fiber percent, speed and segment settings from the profile.
 * Setting the width runs ReCalculate, which asks the extrusion calculator for plastic feed per mm
 * at the normal layer height and at the first-layer thickness. If either material or the
 * fiber-infill extruder index is missing, the constructor stops early and every value stays at its
 * default of zero.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura.Engine.Util;
using Settings.Memento;

namespace Settings.Entities.Infill
{
    public class InfillFiberSolidSettings : IInfillFiberSettingsBase
    {
        private double _extrusionFiberPerMM;
        private double _extrusionFilamentPerMM;
        private double _extrusionFilamentPerMMFL;
        private int _ewUM;
        private double _extrusionFiberRegularPercent;
        private double _speedCoefficient;
        private double _minSegmentLength;
        private readonly double _extendIntoPerimeters;
        private readonly IExtrusionCalculator _calculator;
        private readonly IMaterialPMemento _materialP;
        private readonly IMaterialFMemento _materialF;
        private readonly int _layerHeightUM;
        private readonly int _flThicknessUM;
        private readonly ISessionMemento _session;

        public double ExtrusionFiberPerMM
        {
            get { return _extrusionFiberPerMM; }
            private set { _extrusionFiberPerMM = value; }
        }

        public double ExtrusionFilamentPerMM
        {
            get { return _extrusionFilamentPerMM; }
            private set { _extrusionFilamentPerMM = value; }
        }

        public double ExtrusionFilamentPerMMFL
        {
            get { return _extrusionFilamentPerMMFL; }
            private set { _extrusionFilamentPerMMFL = value; }
        }

        [ExcludeFromCodeCoverage]
        public int EWUM
        {
            get { return _ewUM; }
            private set
            {
                // There is no equality check, so each assignment, even of the same width, calls
                // the calculator twice through ReCalculate.
                _ewUM = value;
                ReCalculate();
            }
        }

        [ExcludeFromCodeCoverage]
        public double ExtrusionFiberRegularPercent
        {
            get { return _extrusionFiberRegularPercent; }
            private set
            {
                _extrusionFiberRegularPercent = value;
                // The percent becomes a fraction, e.g. a regular percent of 50 gives
                // ExtrusionFiberPerMM 0.5.
                ExtrusionFiberPerMM = _extrusionFiberRegularPercent / 100.0;
            }
        }

        [ExcludeFromCodeCoverage]
        public double SpeedCoefficient
        {
            get { return _speedCoefficient; }
            private set { _speedCoefficient = value; }
        }

        public double MinSegmentLength
        {
            get { return _minSegmentLength; }
            private set { _minSegmentLength = value; }
        }

        public int MinSegmentLengthUM
        {
            // Converts mm to whole micrometres by truncation, e.g. 0.4567 mm gives 456.
            get { return (int)(MinSegmentLength * 1000.0); }
        }

        public double ExtendIntoPerimeters
        {
            get { return _extendIntoPerimeters; }
        }

        public int ExtendIntoPerimetersUM
        {
            get { return (int) (ExtendIntoPerimeters*1000.0); }
        }

        public InfillFiberSolidSettings(ISessionMemento session, IExtrusionCalculator calculator)
        {
            _session = session;
            _calculator = calculator;
            
            // The two lookups are independent: plastic comes from the fixed fiber-extruder index,
            // fiber from the index stored in the session.
            var em = _session.ExtrudersPFMaterials.FirstOrDefault(exm => exm.Index == Constants.FiberExtruder);
            _materialP = em?.MaterialP;

            var ef = _session.ExtrudersPFMaterials.FirstOrDefault(exm => exm.Index == _session.InfillFiberExtruder);
            _materialF = ef?.MaterialF;

            // Checked before anything else is stored, since ReCalculate dereferences both
            // materials.
            if (_materialP == null || _materialF == null || _session.InfillFiberExtruder == null)
            {
                return;
            }

            // These must be set before EWUM, because the EWUM setter runs ReCalculate, which reads
            // this layer height and the first-layer thickness.
            _layerHeightUM = _session.Profile.GlobalSettingsMemento.TrueMacroLayerHeight.ToUM();
            _flThicknessUM = _session.Profile.GlobalSettingsMemento.TrueFLThickness.ToUM();

            // The profile width is in mm; the cast drops any fraction of a micrometre.
            EWUM = (int)(_session.Profile.InfillXFiberSolidSettingsMemento.TrueEW * 1000.0);
            ExtrusionFiberRegularPercent = _session.Profile.InfillXFiberSolidSettingsMemento.TrueExtrusionFiberRegularPercent;

            SpeedCoefficient = _session.Profile.InfillXFiberSolidSettingsMemento.TrueSpeedCoefficient;

            MinSegmentLength = _session.Profile.InfillXFiberSolidSettingsMemento.TrueMinSegmentLength;
            _extendIntoPerimeters = _session.Profile.InfillXFiberSolidSettingsMemento.TrueExtendIntoPerimeters;
        }

        [ExcludeFromCodeCoverage]
        private void ReCalculate()
        {
            ExtrusionFilamentPerMM = _calculator.GetExtrusionPlasticPerMMCompositeExtruder(_layerHeightUM, EWUM, _materialF.TrueFiberDiameter.ToUM(), _materialP.TrueFilamentDiameter.ToUM(), _session.Profile.FiberPrintingSettingsMemento.TrueExtrusionMultiplierP);
            // The first-layer feed uses the first-layer thickness in place of the layer height and
            // is then scaled by 1.35, e.g. a calculated 0.02 becomes 0.027.
            ExtrusionFilamentPerMMFL = _calculator.GetExtrusionPlasticPerMMCompositeExtruder(_flThicknessUM, EWUM, _materialF.TrueFiberDiameter.ToUM(), _materialP.TrueFilamentDiameter.ToUM(), _session.Profile.FiberPrintingSettingsMemento.TrueExtrusionMultiplierP) * 1.35;
        }
    }
}

/*
 * Holds the settings for solid plastic infill printed by one plastic extruder, read once from the
 * session profile. Assigning EWCoeff turns the coefficient into a regular width from the
 * extruder's nozzle, then into a first-layer width derived from that regular width and a profile
 * ratio; each width's setter recomputes its own plastic feed per mm. Unlike the cellular settings,
 * the first-layer feed uses its own first-layer width. Every value read by that chain is stored in
 * the constructor before EWCoeff is assigned.
 */
using Aura.Engine.Util;
using Settings.Memento;
using Settings.Printer;
using System.Linq;

namespace Settings.Entities.Infill
{
    public sealed class InfillPlasticSolidSettings : IInfillPlasticSolidSettings
    {
        private double _extrusionFilamentPerMM;
        private double _extrusionFilamentPerMMFL;
        private double _ewCoeff;
        private int _ewUM;
        private int _ewUMFL;
        private int _speedFL;
        private int _speed;
        private double _extendIntoPerimeter;
        private int _solidTopLayerCount;
        private int _solidBottomLayerCount;
        private double _startingAngle;
        private double _angleStep;
        private IExtruderP _extruder;
        private readonly IExtrusionCalculator _calculator;
        private readonly IExtruderPMemento _extruderMemento;
        private readonly IMaterialPMemento _material;
        private readonly IInfillSettings _infillSettings;
        private readonly int _flThicknessUM;
        private readonly double _fiberFLThicknessRatioToNormal;
        private readonly ISessionMemento _session;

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

        public double EWCoeff
        {
            get { return _ewCoeff; }
            private set
            {
                // No equality check here, so each assignment recomputes both widths; the regular
                // width must come first because the first-layer width is derived from it.
                _ewCoeff = value;
                ReCalculateEW();
                ReCalculateEWFL();
            }
        }

        public int EWUM
        {
            get { return _ewUM; }
            private set
            {
                // The field starts at 0, so a calculated width of 0 never triggers the feed
                // calculation.
                if(value == _ewUM) return;
                _ewUM = value;
                ReCalculateExtrusion();
            }
        }

        public int EWUMFL
        {
            get { return _ewUMFL; }
            private set
            {
                // Compared on its own, so if the first-layer width comes out unchanged the
                // first-layer feed is not recomputed, even when the regular width changed.
                if(value == _ewUMFL) return;
                _ewUMFL = value;
                ReCalculateExtrusionFL();
            }
        }

        public int SpeedFL
        {
            get { return _speedFL; }
            private set { _speedFL = value; }
        }

        public int Speed
        {
            get { return _speed; }
            private set { _speed = value; }
        }

        public double ExtendIntoPerimeter
        {
            get { return _extendIntoPerimeter; }
            private set { _extendIntoPerimeter = value; }
        }

        /// <summary>
        /// Truncates mm to whole micrometres, e.g. 0.4567 mm gives 456.
        /// </summary>
        public int ExtendIntoPerimeterUM { get { return (int) (ExtendIntoPerimeter*1000.0); }}

        public int SolidTopLayerCount
        {
            get { return _solidTopLayerCount; }
            private set { _solidTopLayerCount = value; }
        }

        public int SolidBottomLayerCount
        {
            get { return _solidBottomLayerCount; }
            private set { _solidBottomLayerCount = value; }
        }

        public double StartingAngle
        {
            get { return _startingAngle; }
            private set { _startingAngle = value; }
        }

        public double AngleStep
        {
            get { return _angleStep; }
            private set { _angleStep = value; }
        }

        public IExtruderP Extruder
        {
            get { return _extruder; }
            private set { _extruder = value; }
        }

        public InfillPlasticSolidSettings(ISessionMemento session, IExtruderP extruder, IExtrusionCalculator calculator, IInfillSettings infillSettings)
        {
            _session = session;

            _calculator = calculator;

            _infillSettings = infillSettings;

            // SingleOrDefault throws if the printer lists two extruders with this index. If none
            // matches, the nozzle lookup in ReCalculateEW fails.
            _extruderMemento = _session.Printer.ExtrudersP.SingleOrDefault(m => m.TrueExtruderIndex == extruder.ExtruderIndex);

            _extruder = extruder;

            // Material comes from the entry at the fixed plastic-extruder index, independent of
            // the extruder passed in.
            ExtruderPMaterial em = _session.ExtrudersPMaterials.FirstOrDefault(exm => exm.Index == Aura.Engine.Util.Constants.PlasticExtruder);
            _material = em?.Material;

            ExtendIntoPerimeter = _session.Profile.InfillPlasticSolidSettingsMemento.TrueExtendIntoPerimeter;

            // Must be stored before EWCoeff is assigned, since ReCalculateEWFL passes it to the
            // calculator.
            _fiberFLThicknessRatioToNormal = _session.Profile.GlobalSettingsMemento.TrueFLEWCoeffToNormal;

            // Top and bottom solid layer counts come from the global variable settings, not the
            // solid infill memento.
            SolidTopLayerCount = _session.Profile.GlobalVariableSettingsMemento.TrueInfillSTopLayerCount;

            // Also needed before EWCoeff, because ReCalculateExtrusionFL reads it through the
            // EWUMFL setter.
            _flThicknessUM = _session.Profile.GlobalSettingsMemento.TrueFLThickness.ToUM();

            AngleStep = _session.Profile.InfillPlasticSolidSettingsMemento.TrueAngleStep;

            SpeedFL = _session.Profile.GlobalSettingsMemento.TrueFLSpeed;

            // Starts the width chain; values assigned after this line, such as the bottom layer
            // count, starting angle and speed, are not read by it.
            EWCoeff = _session.Profile.InfillPlasticSolidSettingsMemento.TrueEWCoeff;

            SolidBottomLayerCount = _session.Profile.GlobalVariableSettingsMemento.TrueInfillSBottomLayerCount;

            StartingAngle = _session.Profile.InfillPlasticSolidSettingsMemento.TrueStartingAngle;

            Speed = _session.Profile.InfillPlasticSolidSettingsMemento.TrueSpeed;
        }

        private void ReCalculateEW()
        {
            EWUM = _calculator.GetEWPlasticUM(EWCoeff, _extruderMemento.TrueNozzleDiameter.ToUM());
        }

        private void ReCalculateEWFL()
        {
            // Reads the EWUM value that ReCalculateEW has just set.
            EWUMFL = _calculator.GetEWUMFL(_fiberFLThicknessRatioToNormal, EWUM);
        }

        private void ReCalculateExtrusion()
        {
            // The multiplier is the material's times the solid infill's, at the micro layer height
            // from the shared infill settings.
            ExtrusionFilamentPerMM = _calculator.GetExtrusionPlasticPerMMPlasticExtruder(EWUM, _material.TrueExtrusionMultiplierP * _session.Profile.InfillPlasticSolidSettingsMemento.TrueExtrusionMultiplierP, _material.TrueFilamentDiameter.ToUM(), _infillSettings.MicroLayerHeightUM);
        }

        private void ReCalculateExtrusionFL()
        {
            // Uses EWUMFL rather than EWUM, with the global first-layer multiplier and the
            // first-layer thickness.
            ExtrusionFilamentPerMMFL = _calculator.GetExtrusionPlasticPerMMPlasticExtruder(EWUMFL, _material.TrueExtrusionMultiplierP * _session.Profile.GlobalSettingsMemento.TrueFLExtrusionMultiplierP, _material.TrueFilamentDiameter.ToUM(), _flThicknessUM);
        }
    }
}

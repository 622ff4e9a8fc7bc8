/*
 * Holds the settings for cellular plastic infill printed by one plastic extruder, read once from
 * the session profile. The nozzle diameter comes from the printer entry matching the given
 * extruder's index, while the material comes from the entry at the fixed plastic-extruder index.
 * Assigning EWCoeff starts a chain of setters that turns the coefficient into a width in
 * micrometres and then into plastic feed per mm for regular infill layers and for the first layer.
 * The change checks in those setters stop the chain when a value equals the one already stored.
 */
using Aura.Engine.Util;
using Settings.Memento;
using Settings.Printer;
using System;
using System.Linq;
using Aura.Models.Enums;

namespace Settings.Entities.Infill
{
    public class InfillPlasticCellularSettings : IInfillPlasticCellularSettings
    {
        private double _extrusionFilamentPerMM;
        private double _extrusionFilamentPerMMFL;
        private int _percent;
        private double _ewCoeff;
        private int _ewUM;
        private int _speedFL;
        private int _speed;
        private InfillType _cellularType;
        private double _startingAngle;
        private double _angleStep;
        private readonly IExtruderP _extruder;
        private readonly IExtruderPMemento _extruderMemento;
        private readonly IMaterialPMemento _material;
        private readonly IInfillSettings _infillSettings;
        private readonly IExtrusionCalculator _calculator;
        private readonly int _flThicknessUM;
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

        public int Percent
        {
            get { return _percent; }
            private set
            {
                if(value == _percent) return;
                _percent = value;
            }
        }

        public double EWCoeff
        {
            get { return _ewCoeff; }
            private set
            {
                // Values within 0.0001 of the stored one count as unchanged. Because the field
                // starts at 0, a profile coefficient smaller than 0.0001 in magnitude never runs
                // the chain, and the width and both feeds stay at zero.
                if (Math.Abs(_ewCoeff - value) < 0.0001) return;
                _ewCoeff = value;
                ReCalculateEW();
            }
        }

        public int EWUM
        {
            get { return _ewUM; }
            private set
            {
                // The field starts at 0, so a calculated width of 0 skips both feed calculations
                // and they stay 0.
                if (_ewUM == value) return;
                _ewUM = value;
                // Both feeds share this one width; only the multiplier and layer height differ
                // between them.
                ReCalculateExtrusion();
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

        public InfillType CellularType
        {
            get { return _cellularType; }
            private set
            {
                if(_cellularType == value) return;
                _cellularType = value;
            }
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

        public IExtruderP Extruder { get { return _extruder; } }

        public InfillPlasticCellularSettings(ISessionMemento session, IExtruderP extruder, IExtrusionCalculator calculator, IInfillSettings infillSettings)
        {
            _session = session;

            _calculator = calculator;

            _infillSettings = infillSettings;

            // SingleOrDefault throws if the printer lists two extruders with this index. If none
            // matches, it returns null, and ReCalculateEW would then fail on the nozzle lookup.
            _extruderMemento = _session.Printer.ExtrudersP.SingleOrDefault(m => m.TrueExtruderIndex == extruder.ExtruderIndex);

            _extruder = extruder;

            // This lookup ignores the extruder passed in, so instances built from one session get
            // the same material whatever extruder they are given.
            ExtruderPMaterial em = _session.ExtrudersPMaterials.FirstOrDefault(exm => exm.Index == Aura.Engine.Util.Constants.PlasticExtruder);
            _material = em?.Material;

            // The percentage comes from the profile's layup rule, not from the cellular settings
            // memento.
            Percent = _session.Profile.LayupRule.TrueInfillCPercent;
            AngleStep = _session.Profile.InfillPlasticCellularSettingsMemento.TrueAngleStep;
            _flThicknessUM = _session.Profile.GlobalSettingsMemento.TrueFLThickness.ToUM();
            // Assigning the coefficient starts the chain: EWCoeff, then EWUM, then
            // ExtrusionFilamentPerMM and ExtrusionFilamentPerMMFL. All of them are computed with
            // whatever state has been set by this point, so the first-layer thickness comes first.
            EWCoeff = _session.Profile.InfillPlasticCellularSettingsMemento.TrueEWCoeff;
            CellularType = _session.Profile.InfillPlasticCellularSettingsMemento.TrueInfillCType;
            StartingAngle = _session.Profile.InfillPlasticCellularSettingsMemento.TrueStartingAngle;
            Speed = _session.Profile.InfillPlasticCellularSettingsMemento.TrueSpeed;
            // The first-layer speed is the profile's global first-layer speed, not a
            // cellular-specific one.
            SpeedFL = _session.Profile.GlobalSettingsMemento.TrueFLSpeed;
        }

        private void ReCalculateEW()
        {
            // The width depends on the nozzle of this specific extruder, found by index in the
            // printer settings.
            EWUM = _calculator.GetEWPlasticUM(EWCoeff, _extruderMemento.TrueNozzleDiameter.ToUM());
        }

        private void ReCalculateExtrusion()
        {
            // The multiplier is the product of the material's and the cellular infill's, e.g. 0.95
            // and 1.1 give 1.045; the layer height is the micro layer height from the shared
            // infill settings, which must already hold its value when the constructor runs.
            ExtrusionFilamentPerMM = _calculator.GetExtrusionPlasticPerMMPlasticExtruder(EWUM, _material.TrueExtrusionMultiplierP * _session.Profile.InfillPlasticCellularSettingsMemento.TrueExtrusionMultiplierP, _material.TrueFilamentDiameter.ToUM(), _infillSettings.MicroLayerHeightUM);
        }

        private void ReCalculateExtrusionFL()
        {
            // Swaps in the global first-layer multiplier and the first-layer thickness but keeps
            // the regular width.
            ExtrusionFilamentPerMMFL = _calculator.GetExtrusionPlasticPerMMPlasticExtruder(EWUM, _material.TrueExtrusionMultiplierP * _session.Profile.GlobalSettingsMemento.TrueFLExtrusionMultiplierP, _material.TrueFilamentDiameter.ToUM(), _flThicknessUM);
        }
    }
}

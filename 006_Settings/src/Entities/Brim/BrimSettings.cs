/*
 * Derives brim extrusion values for one extruder from a session memento. The constructor reads
 * GenerateBrim from the profile, and only when it is true does it look up the extruder and
 * material mementos and load the profile values. Assigning EWCoeff turns the coefficient into a
 * width in micrometres through the calculator. The EWUM setter then recomputes
 * ExtrusionFilamentPerMM. With the brim off, the mementos stay null and every derived number keeps
 * its default of zero.
 */
using Aura.Engine.Util;
using Settings.Memento;
using Settings.Printer;
using System.Linq;
using IExtruderP = Settings.Printer.IExtruderP;

namespace Settings.Entities.Brim
{
    public sealed class BrimSettings : IBrimSettings
    {
        #region Fields

        private double _brimEWCoeff;
        private int _brimEWUM;
        private IExtruderP _extruder;
        private readonly IExtrusionCalculator _extrusionCalculator;
        private readonly IExtruderPMemento _brimExtruder;
        private readonly IMaterialPMemento _brimMaterial;
        private readonly int _filamentDiameter;
        private readonly ISessionMemento _sessionMemento;

        #endregion

        #region Data settings

        public bool GenerateBrim { get; private set; }
        public double ExtrusionFilamentPerMM { get; private set; }
        /// <summary>
        /// Each assignment recomputes EWUM from the brim extruder's nozzle diameter, so
        /// _brimExtruder must be assigned before this setter first runs.
        /// </summary>
        public double EWCoeff { get => _brimEWCoeff; private set { _brimEWCoeff = value; EWUM = _extrusionCalculator.GetEWPlasticUM(_brimEWCoeff, _brimExtruder.TrueNozzleDiameter.ToUM()); } }
        
        public int EWUM
        {
            get => _brimEWUM;
            private set
            {
                // An unchanged width skips the recompute. A computed width of 0 equals the field's
                // initial value, so ExtrusionFilamentPerMM then stays 0.
                if (_brimEWUM == value) return;
                _brimEWUM = value;
                UpdateExtrusion();
            }
        }
        public int LineSpacingUM => EWUM;
        public int Speed { get; private set; }

        public double TrimGapRatio { get; private set; }
        public int Loops { get; private set; }

        #endregion

        #region UI settings

        public IExtruderP Extruder { get => _extruder; private set => _extruder = value; }
        #endregion

        #region Dependecy injection

        public BrimSettings(ISessionMemento session, IExtruderP extruder, IExtrusionCalculator calculator) 
        {
            _extruder = extruder;
            GenerateBrim = session.Profile.GlobalVariableSettingsMemento.TrueGenerateBrim;
            _sessionMemento = session;
            _extrusionCalculator = calculator;
            if (GenerateBrim)
            {
                // SingleOrDefault throws if more than one extruder has the brim extruder's index; with no match
                // the memento is null and the EWCoeff setter fails on it.
                _brimExtruder = session.Printer.ExtrudersP.SingleOrDefault(m => m.TrueExtruderIndex == extruder.ExtruderIndex);
                var extru = session.ExtrudersPMaterials.SingleOrDefault(e => e.Index == extruder.ExtruderIndex);
                // The null-conditional leaves _brimMaterial null when no material entry has the
                // extruder's index. UpdateExtrusion reads it as soon as EWCoeff is set below.
                _brimMaterial = extru?.Material;
                // This must come before the EWCoeff assignment, because that setter chain reaches
                // UpdateExtrusion, which reads this value.
                _filamentDiameter = session.Profile.GlobalSettingsMemento.TrueFLThickness.ToUM();
                EWCoeff = session.Profile.BrimSettingsMemento.TrueEWCoeff;
                Loops = session.Profile.BrimSettingsMemento.TrueLoops;
                TrimGapRatio = session.Profile.GlobalSettingsMemento.TrueTrimGapRatio;
                Speed = session.Profile.GlobalSettingsMemento.TrueFLSpeed;
            }
        }
        #endregion

        #region Update

        private void UpdateExtrusion()
        {
            // The material's multiplier is scaled by the profile's brim multiplier. The calculator
            // also receives the material filament diameter and the first-layer thickness held in
            // _filamentDiameter.
            ExtrusionFilamentPerMM = _extrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(EWUM, _brimMaterial.TrueExtrusionMultiplierP * _sessionMemento.Profile.BrimSettingsMemento.TrueExtrusionMultiplierP, _brimMaterial.TrueFilamentDiameter.ToUM(), _filamentDiameter);
        }
        #endregion
    }
}

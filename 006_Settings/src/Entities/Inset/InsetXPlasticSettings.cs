/*
 * Builds the settings for plastic-only insets, deriving extrusion widths and per-millimetre
 * filament amounts through an extrusion calculator. The constructor resolves the printer's
 * extruder memento and its plastic material, stores the layer values, then assigns EWCoeff. That
 * assignment starts a chain: EWCoeff computes EWUM, and the EWUM setter computes EWUMFL (whose
 * setter computes the FL amount), the regular amount and the no-solid FL amount. Only Generate can
 * be changed after construction.
 */
using Aura.Engine.Util;
using Settings.Memento;
using Settings.Printer;
using Settings.Stores;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Settings.Entities.Inset
{
    public sealed class InsetXPlasticSettings : IInsetXPlasticSettings
    {
        public InsetXPlasticSettings(ISessionMemento session, IExtruderP extruder, IExtrusionCalculator calculator)
        {
            _session = session;
            _extrusionCalculator = calculator;

            Extruder = extruder;
            // SingleOrDefault gives null when no printer extruder has this index and throws
            // InvalidOperationException when more than one does.
            _extruderMemento = _session.Printer.ExtrudersP.SingleOrDefault(p => p.TrueExtruderIndex == Extruder.ExtruderIndex);

            // Dereferences _extruderMemento.TrueExtruderIndex, so a printer with no extruder matching
            // Extruder.ExtruderIndex throws here.
            var ew = _session.ExtrudersPMaterials.FirstOrDefault(m => m.Index == _extruderMemento.TrueExtruderIndex);
            // If no material entry matches, this stays null, and the EWCoeff assignment below
            // throws NullReferenceException once the amount calculations read it.
            _materialMemento = ew?.Material;

            // These readonly layer and coefficient values must be assigned before EWCoeff, since
            // the setter chain it starts reads all of them.
            _layerThicknessFLUM = _session.Profile.GlobalSettingsMemento.TrueFLThickness.ToUM();
            _EWCoeffToNormal = _session.Profile.GlobalSettingsMemento.TrueFLEWCoeffToNormal;
            // Both operands are integers, so the division truncates: 200 divided by a ratio of 3
            // gives 66, and a ratio of zero throws DivideByZeroException.
            _layerHeightUM = _session.Profile.GlobalSettingsMemento.TrueMacroLayerHeight.ToUM() / _session.Profile.GlobalSettingsMemento.TrueInsetXPRatioToMacro;
            // This assignment fills EWUM, EWUMFL and all three extrusion amounts; the assignments
            // after it do not affect them.
            EWCoeff = _session.Profile.InsetXPlasticSettingsMemento.TrueEWCoeff;
            SpeedFL = _session.Profile.GlobalSettingsMemento.TrueFLSpeed;
            Speed = _session.Profile.InsetXPlasticSettingsMemento.TrueSpeed;
            OuterPlasticWhenFiberCount = _session.Profile.LayupRule.TrueOuterPlasticWhenFiberCount;
            InnerPlasticWhenFiberCount = _session.Profile.LayupRule.TrueInnerPlasticWhenFiberCount;
            OnlyPlasticCount = _session.Profile.LayupRule.TrueInsetXPOnlyCount;
            TrimGapRatio = _session.Profile.GlobalSettingsMemento.TrueTrimGapRatio;
        }

        #region Fields
        /// <summary>
        /// Defaults to true and is the only property with a public setter, so callers can switch
        /// these insets off after construction.
        /// </summary>
        private bool _generate = true;
        private double _extrusionFilamentPerMM;
        private double _extrusionFilamentPerMMFL;
        private double _extrusionFilamentNoSolidPerMMFL;
        private double _EWCoeff;
        private int _EWUMFL;
        private int _EWUM;
        private int _speedFL;
        private int _speed;
        private int _outerPlasticWhenFiberCount;
        private int _innerPlasticWhenFiberCount;
        private int _onlyPlasticCount;
        private double _trimGapRatio;
        private IExtruderP _extruder;

        private readonly IExtrusionCalculator _extrusionCalculator;
        private readonly IExtruderPMemento _extruderMemento;
        private readonly IMaterialPMemento _materialMemento;
        private readonly int _layerThicknessFLUM;
        private readonly double _EWCoeffToNormal;
        private readonly int _layerHeightUM;
        private readonly ISessionMemento _session;
        #endregion

        public bool Generate
        {
            get => _generate;
            set => _generate = value;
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

        [ExcludeFromCodeCoverage]
        public double ExtrusionFilamentNoSolidPerMMFL
        {
            get => _extrusionFilamentNoSolidPerMMFL;
            private set => _extrusionFilamentNoSolidPerMMFL = value;
        }

        public double EWCoeff
        {
            get => _EWCoeff;
            // Every change recomputes EWUM, which in turn recomputes all derived widths and
            // amounts.
            private set { _EWCoeff = value; ComputeEWUM(); }
        }

        public int EWUMFL
        {
            get => _EWUMFL;
            private set
            {
                _EWUMFL = value;
                ComputeExtrusionFilamentPerMMFL();
            }
        }

        public int EWUM
        {
            get => _EWUM;
            private set
            {
                _EWUM = value;
                // EWUMFL is computed before the regular amount, and its own setter produces
                // ExtrusionFilamentPerMMFL.
                ComputeEWUMFL();
                ComputeExtrusionFilamentPerMM();
                ComputeExtrusionFilamentNoSolidPerMMFL();
            }
        }

        public int SpeedFL
        {
            get => _speedFL;
            private set => _speedFL = value;
        }

        public int Speed
        {
            get => _speed;
            private set => _speed = value;
        }

        public int OuterPlasticWhenFiberCount
        {
            get => _outerPlasticWhenFiberCount;
            private set => _outerPlasticWhenFiberCount = value;
        }

        public int InnerPlasticWhenFiberCount
        {
            get => _innerPlasticWhenFiberCount;
            private set => _innerPlasticWhenFiberCount = value;
        }

        public int OnlyPlasticCount
        {
            get => _onlyPlasticCount;
            private set => _onlyPlasticCount = value;
        }

        public double TrimGapRatio
        {
            get => _trimGapRatio;
            private set => _trimGapRatio = value;
        }

        public IExtruderP Extruder
        {
            get => _extruder;
            private set => _extruder = value;
        }

        private void ComputeEWUM()
        {
            // The width comes from the coefficient and the nozzle diameter of the matched extruder
            // memento.
            EWUM = _extrusionCalculator.GetEWPlasticUM(EWCoeff, _extruderMemento.TrueNozzleDiameter.ToUM());
        }

        private void ComputeEWUMFL()
        {
            EWUMFL = _extrusionCalculator.GetEWUMFL(_EWCoeffToNormal, EWUM);
        }

        private void ComputeExtrusionFilamentPerMM()
        {
            // The flow multiplier is the product of the material's and the inset profile's
            // multipliers, so 1.0 and 0.95 give 0.95.
            ExtrusionFilamentPerMM = _extrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(
                EWUM, _materialMemento.TrueExtrusionMultiplierP * _session.Profile.InsetXPlasticSettingsMemento.TrueExtrusionMultiplierP,
                _materialMemento.TrueFilamentDiameter.ToUM(), _layerHeightUM);
        }

        private void ComputeExtrusionFilamentNoSolidPerMMFL()
        {
            // Differs from the FL amount below only in using EWUM instead of EWUMFL; both use the
            // FL thickness and the FL multiplier.
            ExtrusionFilamentNoSolidPerMMFL = _extrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(
                EWUM, _materialMemento.TrueExtrusionMultiplierP * _session.Profile.GlobalSettingsMemento.TrueFLExtrusionMultiplierP,
                _materialMemento.TrueFilamentDiameter.ToUM(), _layerThicknessFLUM);
        }

        private void ComputeExtrusionFilamentPerMMFL()
        {
            // Uses EWUMFL, so it must run after that width is set, which calling it from the
            // EWUMFL setter ensures.
            ExtrusionFilamentPerMMFL = _extrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(
                EWUMFL, _materialMemento.TrueExtrusionMultiplierP * _session.Profile.GlobalSettingsMemento.TrueFLExtrusionMultiplierP,
                _materialMemento.TrueFilamentDiameter.ToUM(), _layerThicknessFLUM);
        }
    }
}

/*
 * Derives support and support-interface extrusion widths and per-millimetre filament amounts from
 * a session memento. The constructor always computes the layer thicknesses and
 * SelfSupportDistanceUM, then returns early when support generation is off. Otherwise it resolves
 * the extruder and material mementos for the support and interface extruders and sets the three
 * width properties. Each width setter recomputes its dependent amounts: EWUMRegular drives the
 * thick and thin amounts, EWUMInterface the interface amount, and EWUMFL the first-layer amount.
 * EWUMFL is derived from EWUMRegular, so it must be set after it.
 */
using Aura.Engine.Util;
using Settings.Entities.Inset;
using Settings.Memento;
using Settings.Printer;
using System;
using System.Linq;
using IExtruderP = Settings.Printer.IExtruderP;
namespace Settings.Entities.Support
{
    public class SupportCalculatedSettings : ISupportCalculatedSettings
    {
        #region Fields

        private int _supportEWUM;
        private int _supportEWUMFL;
        private int _supportEWUMInterface;
        private int _selfSupportDistanceUM;
        private IExtruderP _extruder;
        private IExtruderP _extruderInterface;
        private readonly IExtrusionCalculator _extrusionCalculator;
        private readonly ISessionMemento _sessionMemento;
        private readonly IExtruderPMemento _supportExtruderMemento;
        private readonly IMaterialPMemento _supportMaterial;
        private readonly IExtruderPMemento _interfaceExtruderMemento;
        private readonly IMaterialPMemento _interfaceMaterial;
        private readonly double _flEWCoeffToNormal;
        private readonly int _defaultThickUM;
        private readonly int _pvdfJIGUM;
        private readonly int _filamentDiameter;

        #endregion

        #region Data settings

        public double ExtrusionFilamentThickPerMM { get; private set; }
        public double ExtrusionFilamentThinPerMM { get; private set; }
        public double ExtrusionFilamentInterfacePerMM { get; private set; }
        public double ExtrusionFilamentPerMMFL { get; private set; }
        /// <summary>
        /// One width feeds two amounts that share the material and multiplier. The thick amount
        /// passes _defaultThickUM as the calculator's fourth argument, and the thin amount passes
        /// _pvdfJIGUM.
        /// </summary>
        public int EWUMRegular
        {
            get => _supportEWUM;
            private set
            {
                if (_supportEWUM == value) return;
                _supportEWUM = value;
                UpdateExtrusionThick();
                UpdateExtrusionThin();
            }
        }

        /// <summary>
        /// Setting an equal value skips UpdateFLExtrusion. As with the other widths, a computed 0
        /// leaves the first-layer amount at 0.
        /// </summary>
        public int EWUMFL
        {
            get => _supportEWUMFL;
            private set
            {
                if (_supportEWUMFL == value) return;
                _supportEWUMFL = value;
                UpdateFLExtrusion();
            }
        }
        public int EWUMInterface
        {
            get => _supportEWUMInterface;
            private set
            {
                if (_supportEWUMInterface == value) return;
                _supportEWUMInterface = value;
                UpdateExtrusionInterface();
            }
        }

        /// <summary>
        /// Derived from the inset-0 width rather than from the support extruder, so it is computed
        /// even when support is off.
        /// </summary>
        public int SelfSupportDistanceUM { get => _selfSupportDistanceUM; private set => _selfSupportDistanceUM = value; }
        #endregion

        #region UI settings

        public IExtruderP Extruder { get => _extruder; private set => _extruder = value; }
        public IExtruderP ExtruderInterface { get => _extruderInterface; private set => _extruderInterface = value; }
        #endregion

        #region Dependecy injection

        public SupportCalculatedSettings(ISessionMemento session, IExtruderP supportExtruder, IExtruderP interfaceExtruder, IExtrusionCalculator calculator, IInset0PlasticSettings inset0settings)
        {
            _extrusionCalculator = calculator;
            Extruder = supportExtruder;
            ExtruderInterface = interfaceExtruder;
            _sessionMemento = session;
            // This is integer division. A 300 µm macro layer with ratio 2 gives 150. Ratio 7 gives
            // 42, dropping the remainder. A ratio of 0 throws DivideByZeroException.
            _defaultThickUM = _sessionMemento.Profile.GlobalSettingsMemento.TrueMacroLayerHeight.ToUM() / _sessionMemento.Profile.GlobalSettingsMemento.TrueSupportThickRatioToMacro;
            // Same division with the inset-0 ratio. The result is the thickness used for the thin
            // and interface amounts.
            _pvdfJIGUM = _sessionMemento.Profile.GlobalSettingsMemento.TrueMacroLayerHeight.ToUM() / _sessionMemento.Profile.GlobalSettingsMemento.TrueInset0RatioToMacro;
            _filamentDiameter = _sessionMemento.Profile.GlobalSettingsMemento.TrueFLThickness.ToUM();
            // Math.Round defaults to round-half-to-even. Coefficient 1.5 with an inset-0 width of
            // 400 gives 600, while 0.5 × 5 = 2.5 rounds to 2.
            SelfSupportDistanceUM = (int)Math.Round(_sessionMemento.Profile.SSMemento.TrueSelfSupportDistanceCoeff * inset0settings.EWUM);

            // When support is off, the mementos stay null and all widths and filament amounts stay
            // 0.
            if (!_sessionMemento.Profile.GlobalVariableSettingsMemento.TrueGenerateSupport)
                return;

            _supportExtruderMemento = _sessionMemento.Printer.ExtrudersP.SingleOrDefault(m => m.TrueExtruderIndex == supportExtruder.ExtruderIndex);
            // Material lookups take the first entry when several share an index, whereas the
            // extruder lookups use SingleOrDefault, which throws on duplicates.
            var supportMaterial = _sessionMemento.ExtrudersPMaterials.FirstOrDefault(e => e.Index == supportExtruder.ExtruderIndex);
            _supportMaterial = supportMaterial?.Material;
            _interfaceExtruderMemento = _sessionMemento.Printer.ExtrudersP.SingleOrDefault(m => m.TrueExtruderIndex == interfaceExtruder.ExtruderIndex);
            var interfaceMaterial = _sessionMemento.ExtrudersPMaterials.FirstOrDefault(e => e.Index == interfaceExtruder.ExtruderIndex);
            _interfaceMaterial = interfaceMaterial?.Material;

            // Assigned before the widths because GetEWUMFL below takes it.
            _flEWCoeffToNormal = _sessionMemento.Profile.GlobalSettingsMemento.TrueFLEWCoeffToNormal;
            // EWUMRegular is set first: its setter reads _supportMaterial, and EWUMFL is computed
            // from the value stored here.
            EWUMRegular = _extrusionCalculator.GetEWPlasticUM(_sessionMemento.Profile.SSMemento.TrueEWCoeff, _supportExtruderMemento.TrueNozzleDiameter.ToUM());
            EWUMInterface = _extrusionCalculator.GetEWPlasticUM(_sessionMemento.Profile.SSMemento.TrueInterfaceEWCoeff, _interfaceExtruderMemento.TrueNozzleDiameter.ToUM());
            EWUMFL = _extrusionCalculator.GetEWUMFL(_flEWCoeffToNormal, EWUMRegular);
        }
        #endregion

        #region Update

        private void UpdateFLExtrusion()
        {
            // The first-layer amount uses the support material, but with the global first-layer
            // multiplier and the first-layer thickness stored in _filamentDiameter.
            ExtrusionFilamentPerMMFL = _extrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(EWUMFL, _supportMaterial.TrueExtrusionMultiplierP * _sessionMemento.Profile.GlobalSettingsMemento.TrueFLExtrusionMultiplierP, _supportMaterial.TrueFilamentDiameter.ToUM(), _filamentDiameter);
        }

        private void UpdateExtrusionThin()
        {
            ExtrusionFilamentThinPerMM = _extrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(EWUMRegular, _supportMaterial.TrueExtrusionMultiplierP * _sessionMemento.Profile.SSMemento.TrueExtrusionMultiplierP, _supportMaterial.TrueFilamentDiameter.ToUM(), _pvdfJIGUM);
        }

        private void UpdateExtrusionThick()
        {
            ExtrusionFilamentThickPerMM = _extrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(EWUMRegular, _supportMaterial.TrueExtrusionMultiplierP * _sessionMemento.Profile.SSMemento.TrueExtrusionMultiplierP, _supportMaterial.TrueFilamentDiameter.ToUM(), _defaultThickUM);
        }

        private void UpdateExtrusionInterface()
        {
            // Uses the interface material, the interface width and the profile's interface
            // multiplier, at the same _pvdfJIGUM thickness as the thin amount.
            ExtrusionFilamentInterfacePerMM = _extrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(EWUMInterface, _interfaceMaterial.TrueExtrusionMultiplierP * _sessionMemento.Profile.SSMemento.TrueInterfaceExtrusionMultiplierP, _interfaceMaterial.TrueFilamentDiameter.ToUM(), _pvdfJIGUM);
        }
        #endregion
    }
}

/*
 * Derives the Inset0 plastic extrusion values from one session. The constructor copies profile
 * values and assigns EWCoeff last, which starts a chain of setters. EWCoeff recomputes EWUM. EWUM
 * recomputes the normal and no-solid FL feed rates and then EWUMFL. EWUMFL recomputes the FL feed
 * rate. Every derived value therefore depends on the fields filled earlier in the constructor.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura.Engine.Util;
using Settings.Memento;
using Settings.Printer;

namespace Settings.Entities.Inset
{
    /// <summary>
    /// Только для внутренних вычислений должен использоваться.
    /// </summary>
    public class Inset0PlasticSettings : IInset0PlasticSettings
    {
        #region Реализация IInset0PlasticSettings

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        public bool Generate { get; set; }

        /// <inheritdoc />
        public int LoopsCount { get; private set; }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        public double ExtrusionFilamentPerMM { get; private set; }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        public double ExtrusionFilamentPerMMFL { get; private set; }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        public double ExtrusionFilamentNoSolidPerMMFL { get; private set; }

        /// <inheritdoc />
        public double EWCoeff
        {
            get => _ewInset0PlasticCoeff;
            private set
            {
                _ewInset0PlasticCoeff = value;
                // Each assignment cascades: CalculateEWUM sets EWUM, and the EWUM setter refreshes
                // every derived extrusion value, so this coefficient is the one input that
                // rebuilds them all.
                CalculateEWUM();
            }
        }

        /// <inheritdoc />
        public int EWUM
        {
            get => _ewum;
            [ExcludeFromCodeCoverage]
            private set
            {
                _ewum = value;
                CalculateExtrusionFilamentPerMM();
                CalculateExtrusionNoSolidFilamentPerMMFL();
                // Runs after the two EWUM-based rates, so EWUMFL, and through its setter
                // ExtrusionFilamentPerMMFL, always follow the newest EWUM.
                ResetEWUMFL();
            }
        }

        /// <inheritdoc />
        public int EWUMFL
        {
            get => _ewumFL;
            [ExcludeFromCodeCoverage]
            private set
            {
                _ewumFL = value;
                CalculateExtrusionFilamentPerMMFL();
            }
        }

        /// <inheritdoc />
        public int SpeedFL { get; private set; }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        public int Speed { get; set; }

        /// <inheritdoc />
        public double TrimGapRatio { get; private set; }

        /// <inheritdoc />
        public IExtruderP Extruder { get; private set; }
        #endregion

        #region Данные из конструктора
        private readonly IExtrusionCalculator _extrusionCalculator;
        private readonly IExtruderPMemento _nozzle;
        private readonly IMaterialPMemento _material;
        private readonly int _layerHeightFl;
        #endregion

        #region Private поля
        private int _ewum;
        private double _ewInset0PlasticCoeff;
        private int _ewumFL;
        #endregion

        #region Конструктор

        /// <summary>
        /// _multyIfFl is the FL-to-normal ratio passed to GetEWUMFL, and _layerHeight is the
        /// divided Inset0 layer height used for the normal feed rate.
        /// </summary>
        private readonly double _multyIfFl;
        private readonly int _layerHeight;
        private readonly ISessionMemento _session;

        /// <summary>
        /// конструктор.
        /// </summary>
        /// <param name="extruder">Экструдер.</param>
        /// <param name="session">Сессионные настройки.</param>
        /// <param name="calculator">Калькулятор экструзии.</param>
        public Inset0PlasticSettings(ISessionMemento session, IExtruderP extruder,
            IExtrusionCalculator calculator)
        {
            Generate = true;
            _extrusionCalculator = calculator;
            _session = session;
            // The nozzle is chosen by the session's Inset0Extruder index, not by the extruder
            // argument. SingleOrDefault throws if two printer extruders share that index and
            // yields null if none does, while CalculateEWUM needs a match.
            _nozzle = session.Printer.ExtrudersP.SingleOrDefault(x => x.ExtruderIndex.Equals(session.Inset0Extruder));
            Extruder = extruder;
            // The material, by contrast, is matched by the extruder argument's index.
            // FirstOrDefault takes the first matching entry, and a missing entry leaves _material
            // null, which every feed-rate method reads.
            var tempMaterial = session.ExtrudersPMaterials.FirstOrDefault(x => x.Index == extruder.ExtruderIndex);
            _material = tempMaterial?.Material;
            Speed = session.Profile.Inset0PlasticSettingsMemento.TrueSpeed;
            SpeedFL = session.Profile.GlobalSettingsMemento.TrueFLSpeed;
            _multyIfFl = session.Profile.GlobalSettingsMemento.TrueFLEWCoeffToNormal;
            LoopsCount = session.Profile.LayupRule.TrueInset0Count;
            TrimGapRatio = session.Profile.GlobalSettingsMemento.TrueTrimGapRatio;
            _layerHeightFl = session.Profile.GlobalSettingsMemento.TrueFLThickness.ToUM();
            // Integer division: a macro height of 300 ToUM units with a ratio of 2 gives 150, and
            // with a ratio of 4 gives 75. Any remainder is dropped, so 250 / 3 gives 83.
            _layerHeight = session.Profile.GlobalSettingsMemento.TrueMacroLayerHeight.ToUM() / session.Profile.GlobalSettingsMemento.TrueInset0RatioToMacro;
            // Must stay last, because its setter runs the whole calculation chain, which reads
            // _nozzle, _material, _session, _multyIfFl and both layer heights assigned above.
            EWCoeff = session.Profile.Inset0PlasticSettingsMemento.TrueEWCoeff;
        }
        #endregion

        #region Внутренние методы

        private void CalculateEWUM()
        {
            EWUM = _extrusionCalculator.GetEWPlasticUM(EWCoeff, _nozzle.TrueNozzleDiameter.ToUM());
        }

        /// <inheritdoc />
        public void ResetEWUMFL()
        {
            // Public so callers can rebuild EWUMFL from the current EWUM and _multyIfFl; the
            // EWUMFL setter then refreshes ExtrusionFilamentPerMMFL.
            EWUMFL = _extrusionCalculator.GetEWUMFL(_multyIfFl,  EWUM);
        }

        private void CalculateExtrusionFilamentPerMM()
        {
            // The effective multiplier is the material's times the Inset0 profile's, e.g. 0.95 ×
            // 1.1 = 1.045. It is combined with EWUM, the filament diameter and the divided Inset0
            // layer height.
            ExtrusionFilamentPerMM = _extrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(EWUM,
                _material.TrueExtrusionMultiplierP * _session.Profile.Inset0PlasticSettingsMemento.TrueExtrusionMultiplierP,
                _material.TrueFilamentDiameter.ToUM(),  _layerHeight);
        }

        private void CalculateExtrusionNoSolidFilamentPerMMFL()
        {
            // Uses the normal EWUM but the FL multiplier and FL thickness, unlike the method
            // below, which uses EWUMFL.
            ExtrusionFilamentNoSolidPerMMFL = _extrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(EWUM,
                _material.TrueExtrusionMultiplierP * _session.Profile.GlobalSettingsMemento.TrueFLExtrusionMultiplierP,
                _material.TrueFilamentDiameter.ToUM(), _layerHeightFl);
        }

        private void CalculateExtrusionFilamentPerMMFL()
        {
            ExtrusionFilamentPerMMFL = _extrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(EWUMFL,
                _material.TrueExtrusionMultiplierP * _session.Profile.GlobalSettingsMemento.TrueFLExtrusionMultiplierP,
                _material.TrueFilamentDiameter.ToUM(), _layerHeightFl);
        }
        #endregion

    }
}

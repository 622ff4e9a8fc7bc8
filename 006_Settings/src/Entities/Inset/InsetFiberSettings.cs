/*
 * Gathers the fiber inset settings of one composite extruder from a session. The constructor picks
 * the plastic and fiber materials for the extruder index, copies counts, speeds and lengths from
 * the profile, and derives per-millimetre feeds. Setting ExtrusionFiberRegularPercent fills
 * ExtrusionFiberPerMM. Setting EWUM fills both plastic feed rates through
 * CalculateExtrusionFilamentPerMM. When a material or the session's fiber extruder is missing,
 * construction stops early, leaving everything except the extruder and the layer heights at
 * default values.
 */
using System;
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
    public class InsetFiberSettings : IInsetFiberSettings
    {
        #region IInsetFiberSettings
        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        public bool GenerateFiberPerimeters { get; set; }

        /// <inheritdoc />
        public double ExtrusionFiberPerMM { get; private set; }

        /// <inheritdoc />
        public double ExtrusionFilamentPerMM { get; private set; }

        /// <inheritdoc />
        public double ExtrusionFilamentPerMMFL { get; private set; }

        /// <inheritdoc />
        public int EWUM
        {
            get => _ewum;
            private set
            {
                _ewum = value;
                // Both the normal and FL plastic rates are recomputed on every change, so they
                // never lag behind EWUM.
                CalculateExtrusionFilamentPerMM();
            }
        }

        /// <inheritdoc />
        public double ExtrusionFiberRegularPercent
        {
            get => _extrusionFiberRegularPercent;
            private set
            {
                _extrusionFiberRegularPercent = value;
                // Converts a percentage to a fraction: 100 gives 1.0 and 45 gives 0.45.
                ExtrusionFiberPerMM = _extrusionFiberRegularPercent / 100;
            }
        }

        /// <inheritdoc />
        public double SpeedCoefficient { get; private set; }

        /// <inheritdoc />
        public int OuterCount { get; private set; }

        /// <inheritdoc />
        public int InnerCount { get; private set; }

        /// <inheritdoc />
        public int StartMaxSpeed { get; }

        /// <inheritdoc />
        public int StartMinSpeed { get; }

        /// <inheritdoc />
        public int StartMinLimitSpeed { get; }

        /// <inheritdoc />
        public int NormalMaxSpeed { get; }

        /// <inheritdoc />
        public int NormalMinSpeed { get; }

        /// <inheritdoc />
        public int NormalMinLimitSpeed { get; }

        /// <inheritdoc />
        public int FinishMinSpeed { get; }

        /// <inheritdoc />
        public int FinishMinLimitSpeed { get; }

        /// <inheritdoc />
        public int FinishMaxSpeed { get; }

        /// <inheritdoc />
        public double MinRadius { get; }

        /// <inheritdoc />
        public double MaxArcSegmentLength { get; }

        /// <inheritdoc />
        public double StartLength { get; }

        /// <inheritdoc />
        public double SlowLength { get; }

        /// <inheritdoc />
        public double TensionLength { get; }

        /// <inheritdoc />
        public double PlasticAfterCutCoeff { get; }

        /// <inheritdoc />
        public IExtruderPF Extruder { get; private set; }
        #endregion

        #region Данные из конструктора
        private readonly IExtrusionCalculator _extrusionCalculator;
        private readonly IMaterialPMemento _material;
        private readonly IMaterialFMemento _materialFiber;
        /// <summary>
        /// Macro layer height used as is, without the ratio division applied in the Inset0 plastic
        /// settings.
        /// </summary>
        private readonly int _layerHeight;
        private readonly int _layerHeightFL;
        /// <summary>
        /// Stays null when the constructor returns early; CalculateExtrusionFilamentPerMM is its
        /// only reader.
        /// </summary>
        private readonly ISessionMemento _session;
        #endregion

        #region Private поля
        private int _ewum;
        private double _extrusionFiberRegularPercent;
        #endregion

        #region Конструктор

        /// <summary>
        /// конструктор.
        /// </summary>
        /// <param name="session">Сессионные настройки.</param>
        /// <param name="extruder">Экструдер.</param>
        /// <param name="calculator">Калькулятор экструзии.</param>
        public InsetFiberSettings(ISessionMemento session, IExtruderPF extruder
            , IExtrusionCalculator calculator)
        {
            _extrusionCalculator = calculator;
            Extruder = extruder;
            // Both lookups search the same list with the same index, so they find the same entry;
            // MaterialP and MaterialF are then read from it.
            var tempMaterial = session.ExtrudersPFMaterials.FirstOrDefault(x => x.Index == extruder.ExtruderIndex);
            _material = tempMaterial?.MaterialP;
            var tempMaterialF = session.ExtrudersPFMaterials.FirstOrDefault(x => x.Index == extruder.ExtruderIndex);
            _materialFiber = tempMaterialF?.MaterialF;
            // The layer heights are set before the early returns, so they hold values even when
            // the extruder's materials are missing.
            _layerHeight = session.Profile.GlobalSettingsMemento.TrueMacroLayerHeight.ToUM();
            _layerHeightFL = session.Profile.GlobalSettingsMemento.TrueFLThickness.ToUM();
            // An early exit leaves GenerateFiberPerimeters false, the counts, speeds and lengths
            // at zero, and both plastic feed rates unset.
            if (_material == null || _materialFiber == null) return;
            if (session.InsetFiberExtruder == null) return;
            // Assigned before EWUM because the EWUM setter reads _session.Profile inside
            // CalculateExtrusionFilamentPerMM.
            _session = session;
            ExtrusionFiberRegularPercent =
                session.Profile.InsetXFiberSettingsMemento.TrueExtrusionFiberRegularPercent;
            GenerateFiberPerimeters = session.Profile.LayupRule.TrueGenerateFiberPerimeters;
            SpeedCoefficient = session.Profile.InsetXFiberSettingsMemento.TrueSpeedCoefficient;
            // The profile EW is scaled by 1000 and cast to int, which truncates toward zero: 0.4
            // gives 400, and 0.4005 gives 400 as well.
            EWUM = (int) (session.Profile.InsetXFiberSettingsMemento.TrueEW * 1000);
            InnerCount = session.Profile.LayupRule.TrueInsetFInnerCount;
            OuterCount = session.Profile.LayupRule.TrueInsetFOuterCount;
            // These speed, radius and length values are get-only and assigned only in this
            // constructor, so they stay fixed for the object's lifetime.
            StartMaxSpeed = session.Profile.FiberPrintingSettingsMemento.TrueStartMaxSpeed;
            StartMinSpeed = session.Profile.FiberPrintingSettingsMemento.TrueStartMinSpeed;
            StartMinLimitSpeed = session.Profile.FiberPrintingSettingsMemento.TrueStartMinLimitSpeed;
            NormalMaxSpeed = session.Profile.FiberPrintingSettingsMemento.TrueNormalMaxSpeed;
            NormalMinSpeed = session.Profile.FiberPrintingSettingsMemento.TrueNormalMinSpeed;
            NormalMinLimitSpeed = session.Profile.FiberPrintingSettingsMemento.TrueNormalMinLimitSpeed;
            FinishMinSpeed = session.Profile.FiberPrintingSettingsMemento.TrueFinishMinSpeed;
            FinishMinLimitSpeed = session.Profile.FiberPrintingSettingsMemento.TrueFinishMinLimitSpeed;
            FinishMaxSpeed = session.Profile.FiberPrintingSettingsMemento.TrueFinishMaxSpeed;
            MinRadius = session.Profile.FiberPrintingSettingsMemento.TrueMinRadius;
            MaxArcSegmentLength = session.Profile.FiberPrintingSettingsMemento.TrueMaxArcSegmentLength;
            StartLength = session.Profile.FiberPrintingSettingsMemento.TrueStartLength;
            SlowLength = session.Profile.FiberPrintingSettingsMemento.TrueSlowLength;
            TensionLength = session.Profile.FiberPrintingSettingsMemento.TrueTensionLength;
            PlasticAfterCutCoeff = session.Profile.FiberPrintingSettingsMemento.TruePlasticAfterCutCoeff;
        }
        #endregion

        #region Внутренние методы

        private void CalculateExtrusionFilamentPerMM()
        {
            // Computes plastic per millimetre for the composite extruder from the macro layer
            // height, EWUM, the fiber and filament diameters, and the fiber-printing plastic
            // multiplier. The material's own multiplier takes no part here.
            ExtrusionFilamentPerMM = _extrusionCalculator.GetExtrusionPlasticPerMMCompositeExtruder(_layerHeight, EWUM,
                _materialFiber.TrueFiberDiameter.ToUM(), _material.TrueFilamentDiameter.ToUM(),
                _session.Profile.FiberPrintingSettingsMemento.TrueExtrusionMultiplierP);
            // Repeats the computation at FL thickness, scales it by 1.35 and rounds it to three
            // decimals using the default to-even midpoint rule. For example, a raw 0.0412 becomes
            // 0.05562 and then 0.056.
            ExtrusionFilamentPerMMFL = Math.Round(
                _extrusionCalculator.GetExtrusionPlasticPerMMCompositeExtruder(_layerHeightFL, EWUM,
                    _materialFiber.TrueFiberDiameter.ToUM(), _material.TrueFilamentDiameter.ToUM(),
                    _session.Profile.FiberPrintingSettingsMemento.TrueExtrusionMultiplierP) * 1.35, 3);
        }
        #endregion
    }
}

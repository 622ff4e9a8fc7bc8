/*
 * Copies the overhang infill options from the session profile's overhang infill memento into
 * properties with private setters, so they cannot change after construction. The generation flag,
 * flow multiplier, print speed, fan speed and fan override flag are each read once.
 */
using Settings.Entities.Inset;
using Settings.Memento;

namespace Settings.Entities.Overhang
{
    public sealed class OverhangInfillSettings : IOverhangInfillSettings
    {
        public OverhangInfillSettings(ISessionMemento session, IInset0PlasticSettings inset0Plastic, IInsetXPlasticSettings insetXPlasticSettings)
        {
            // Each value is copied as is, with no range checks or defaults, so whatever the
            // memento holds is exposed unchanged.
            GenerateOverhangInfill = session.Profile.OverhangInfillSettingsMemento.TrueGenerateOverhangInfill;
            InfillFlowMultiplier = session.Profile.OverhangInfillSettingsMemento.TrueInfillFlowMultiplier;
            InfillPrintSpeed = session.Profile.OverhangInfillSettingsMemento.TrueInfillPrintSpeed;
            // The fan speed is stored whether or not NeedOverrideFanSpeed is set; the constructor
            // does not tie the two together.
            InfillFanSpeed = session.Profile.OverhangInfillSettingsMemento.TrueInfillFanSpeed;
            NeedOverrideFanSpeed = session.Profile.OverhangInfillSettingsMemento.TrueNeedOverrideFanSpeed;
        }

        #region Fields
        private bool _generateOverhangInfill;
        private double _infillFlowMultiplier;
        private int _infillPrintSpeed;
        private int _infillFanSpeed;
        private bool _needOverrideFanSpeed;
        #endregion

        public bool GenerateOverhangInfill
        {
            get => _generateOverhangInfill;
            private set => _generateOverhangInfill = value;
        }

        public double InfillFlowMultiplier
        {
            get => _infillFlowMultiplier;
            private set => _infillFlowMultiplier = value;
        }

        public int InfillPrintSpeed
        {
            get => _infillPrintSpeed;
            private set => _infillPrintSpeed = value;
        }

        public int InfillFanSpeed
        {
            get => _infillFanSpeed;
            private set => _infillFanSpeed = value;
        }

        public bool NeedOverrideFanSpeed
        {
            get => _needOverrideFanSpeed;
            private set => _needOverrideFanSpeed = value;
        }
    }
}

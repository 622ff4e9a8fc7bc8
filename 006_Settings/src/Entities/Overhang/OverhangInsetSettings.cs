/*
 * Copies three overhang perimeter options (the generation flag, flow multiplier and print speed)
 * from the session profile's overhang inset memento into properties with private setters, so they
 * are fixed once constructed.
 */
using Settings.Memento;

namespace Settings.Entities.Overhang
{
    public sealed class OverhangInsetSettings : IOverhangInsetSettings
    {
        public OverhangInsetSettings(ISessionMemento session)
        {
            // Values are taken as the memento holds them, with no validation or defaults applied
            // here.
            GenerateOverhangPerimeters = session.Profile.OverhangInsetSettingsMemento.TrueGenerateOverhangPerimeters;
            PerimetersFlowMultiplier = session.Profile.OverhangInsetSettingsMemento.TruePerimetersFlowMultiplier;
            PerimetersPrintSpeed = session.Profile.OverhangInsetSettingsMemento.TruePerimetersPrintSpeed;
        }

        #region Fields
        private bool _generateOverhangPerimeters;
        private double _perimetersFlowMultiplier;
        private int _perimetersPrintSpeed;
        #endregion

        public bool GenerateOverhangPerimeters
        {
            get => _generateOverhangPerimeters;
            private set => _generateOverhangPerimeters = value;
        }

        public double PerimetersFlowMultiplier
        {
            get => _perimetersFlowMultiplier;
            private set => _perimetersFlowMultiplier = value;
        }

        public int PerimetersPrintSpeed
        {
            get => _perimetersPrintSpeed;
            private set => _perimetersPrintSpeed = value;
        }
    }
}

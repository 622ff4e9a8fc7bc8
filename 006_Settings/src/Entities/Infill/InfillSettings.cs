/*
 * Holds the infill micro layer height derived from the profile, plus a Generate flag that starts
 * true and any caller can change.
 */
using Aura.Engine.Util;
using Settings.Entities.Infill;
using Settings.Memento;
using System.Diagnostics.CodeAnalysis;

namespace Settings.Entities.Infill
{
    public class InfillSettings : IInfillSettings
    {
        private int _microLayerHeightUM;

        [ExcludeFromCodeCoverage]
        public bool Generate
        {
            get { return _generate; }
            set { _generate = value; }
        }

        public int MicroLayerHeightUM
        {
            get { return _microLayerHeightUM; }
            private set { _microLayerHeightUM = value; }
        }

        private bool _generate = true;

        public InfillSettings(ISessionMemento session)
        {
            // Integer division truncates, e.g. a 300 µm macro layer with ratio 4 gives 75 and with
            // ratio 7 gives 42; the ratio must be nonzero.
            MicroLayerHeightUM = session.Profile.GlobalSettingsMemento.TrueMacroLayerHeight.ToUM() /
                                 session.Profile.GlobalSettingsMemento.TrueInfillRatioToMacro;
        }
    }
}

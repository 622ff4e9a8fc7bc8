/*
 * Holds whether fiber infill is generated, which fiber infill type and anisogrid rib placement to
 * use, and the composite extruder, all read once from the session profile at construction.
 */
using Settings.Memento;
using Settings.Printer;
using Settings.Stores;
using Aura.Models.Enums;

namespace Settings.Entities.Infill
{
    public class InfillFiberSettings : IInfillFiberSettings
    {
        /// <summary>
        /// The extruder is stored as given. The other three values come from the profile's layup
        /// rule and cellular fiber infill memento, and none can change afterwards because their
        /// setters are private or absent.
        /// </summary>
        public InfillFiberSettings(ISessionMemento session, IExtruderPF extruderPF)
        {
            Extruder = extruderPF;
            GenerateFiberInfill = session.Profile.LayupRule.TrueGenerateFiberInfill;
            _fiberInfillType = session.Profile.LayupRule.TrueFiberInfillType;
            _anisogridRibPlacement = session.Profile.InfillXFiberCellularSettingsMemento.TrueAnisogridRibPlacement;
        }

        #region Fields
        private bool _generateFiberInfill;
        private readonly FiberInfillType _fiberInfillType;
        private readonly AnisogridRibPlacement _anisogridRibPlacement;
        private IExtruderPF _extruder;
        #endregion

        public bool GenerateFiberInfill
        {
            get => _generateFiberInfill;
            private set => _generateFiberInfill = value;
        }

        public FiberInfillType FiberInfillType => _fiberInfillType;

        public AnisogridRibPlacement AnisogridRibPlacement => _anisogridRibPlacement;

        public IExtruderPF Extruder
        {
            get => _extruder;
            private set => _extruder = value;
        }
    }
}

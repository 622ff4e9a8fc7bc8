/*
 * Value equality for the memento, comparing all five stored settings. The flow multiplier is
 * compared exactly here, while its setter uses a tolerance, and the fan-override flag is compared
 * by its raw stored value, not the masked one.
 */
using System.Diagnostics.CodeAnalysis;

namespace Settings.Memento
{
    public partial class OverhangInfillSettingsMemento
    {
        #region Equality members

        [ExcludeFromCodeCoverage]
        protected bool Equals(OverhangInfillSettingsMemento other)
        {
            return GenerateOverhangInfill == other.GenerateOverhangInfill &&
                   TrueInfillFlowMultiplier.Equals(other.TrueInfillFlowMultiplier) &&
                   TrueInfillFanSpeed.Equals(other.TrueInfillFanSpeed) &&
                   TrueInfillPrintSpeed == other.TrueInfillPrintSpeed &&
                   TrueNeedOverrideFanSpeed.Equals(other.TrueNeedOverrideFanSpeed);
        }

        [ExcludeFromCodeCoverage]
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so a derived instance never equals a base
            // instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((OverhangInfillSettingsMemento)obj);
        }

        #endregion
    }
}

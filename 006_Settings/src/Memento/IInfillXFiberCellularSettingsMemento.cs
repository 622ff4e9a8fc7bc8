/*
 * Declares a bindable contract for cellular fiber infill. It uses EW rather than the EWCoeff of
 * the plastic contracts, and a double SpeedCoefficient rather than an int Speed. Each nullable
 * value has a non-nullable True counterpart.
 */
using System.ComponentModel;

using Settings.Entities.Infill;
using Aura.Models.Enums;

namespace Settings.Memento
{
    public interface IInfillXFiberCellularSettingsMemento : INotifyPropertyChanged
    {
        double? EW { get; set; }
        double TrueEW { get; }

        double? ExtrusionFiberRegularPercent { get; set; }
        double TrueExtrusionFiberRegularPercent { get; }

        double? SpeedCoefficient { get; set; }
        double TrueSpeedCoefficient { get; }

        double? MinSegmentLength { get; set; }
        double TrueMinSegmentLength { get; }

        double? ExtendIntoPerimeters { get; set; }
        double TrueExtendIntoPerimeters { get; }

        /// <summary>
        /// The property shares its name with its enum type, and C# still resolves the next line's
        /// type.
        /// </summary>
        AnisogridRibPlacement? AnisogridRibPlacement { get; set; }
        AnisogridRibPlacement TrueAnisogridRibPlacement { get; }

        void SetDefault();
    }
}

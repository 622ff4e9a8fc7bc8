/*
 * Declares a bindable contract for cellular plastic infill: width coefficient, extrusion
 * multiplier, speed, pattern type and angles. Each value is nullable and settable and is paired
 * with a read-only, non-nullable True member.
 */
using System.ComponentModel;

using Settings.Entities.Infill;
using Aura.Models.Enums;

namespace Settings.Memento
{
    public interface IInfillPlasticCellularSettingsMemento : INotifyPropertyChanged
    {
        double? EWCoeff { get; set; }
        double TrueEWCoeff { get; }

        double? ExtrusionMultiplierP { get; set; }
        double TrueExtrusionMultiplierP { get; }

        /// <summary>
        /// Speed is int while the coefficients and angles are double, so speed holds whole numbers
        /// only.
        /// </summary>
        int? Speed { get; set; }
        int TrueSpeed { get; }

        InfillType? InfillCType { get; set; }
        InfillType TrueInfillCType { get; }

        double? StartingAngle { get; set; }
        double TrueStartingAngle { get; }

        double? AngleStep { get; set; }
        double TrueAngleStep { get; }

        void SetDefault();
    }
}

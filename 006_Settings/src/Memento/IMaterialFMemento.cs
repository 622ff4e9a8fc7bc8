/*
 * Declares the fiber material settings a memento exposes, on top of ISettingsMemento. Each numeric
 * or flag setting appears twice: a nullable property for assigning, and a get-only True property
 * of the plain type for readers. GUID, FiberType and Description have no True pair. SetDefault
 * resets the values, and the details are left to the implementing class.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace Settings.Memento
{
    /// <summary>
    /// Fiber material memento. Nullable setters pair with True getters that always return a value.
    /// </summary>
    public interface IMaterialFMemento : ISettingsMemento
    {
        /// <summary>
        /// GUID has no True counterpart, so it can stay null.
        /// </summary>
        Guid? GUID { get; set; }
        string FiberType { get; set; }
        string Description { get; set; }
        double? FiberDiameter { get; set; }
        double TrueFiberDiameter { get; }
        int? ExtraSpeedF { get; set; }
        int TrueExtraSpeedF { get; }
        double? ZHopF { get; set; }
        double TrueZHopF { get; }
        double? ZHopFPauseAdhesion { get; set; }
        double TrueZHopFPauseAdhesion { get; }
        double? EndPolygonEmptyDistanceMM { get; set; }
        double TrueEndPolygonEmptyDistanceMM { get; }
        bool? DoPlasticRetract { get; set; }
        bool TrueDoPlasticRetract { get; }
        int? FanSpeed { get; set; }
        int TrueFanSpeed { get; }
        double? LinearDensity { get; set; }
        double TrueLinearDensity { get; }
        double? CostPerSpool { get; set; }
        double TrueCostPerSpool { get; }
        double? LengthPerSpool { get; set; }
        double TrueLengthPerSpool { get; }
        int? Version { get; set; }
        int TrueVersion { get; }
        void SetDefault();
    }
}

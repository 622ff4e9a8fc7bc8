/*
 * Declares the printer settings a memento carries, shared with the other mementos through
 * ISettingsMemento. Apart from the GUID, the three text fields and the two extruder lists, every
 * setting is a nullable property paired with a get-only True property of the plain type, the
 * KinematicsType enum included. The printer also holds its extruders, as one list of plastic and
 * one of plastic-fiber extruder mementos. SetDefault restores defaults, with the exact behavior
 * left to the implementing class.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace Settings.Memento
{
    /// <summary>
    /// Printer memento. Nullable setters pair with True getters that always return a value.
    /// </summary>
    public interface IPrinterMemento : ISettingsMemento
    {
        /// <summary>
        /// Identity of the printer; it is nullable and has no True counterpart, so it may stay
        /// unset.
        /// </summary>
        Guid? GUID { get; set; }
        /// <summary>
        /// Description, StartGCode and EndGCode are plain strings with no True counterpart, so
        /// readers must allow for null.
        /// </summary>
        string Description { get; set; }
        string StartGCode { get; set; }
        string EndGCode { get; set; }
        int? TravelSpeedXY { get; set; }
        int TrueTravelSpeedXY { get; }
        int? TravelSpeedZ { get; set; }
        int TrueTravelSpeedZ { get; }
        double? Width { get; set; }
        double TrueWidth { get; }
        double? Length { get; set; }
        double TrueLength { get; }
        double? Height { get; set; }
        double TrueHeight { get; }
        double? HomeXPosition { get; set; }
        double TrueHomeXPosition { get; }
        double? HomeYPosition { get; set; }
        double TrueHomeYPosition { get; }
        double? HomeZPosition { get; set; }
        double TrueHomeZPosition { get; }
        bool? HasHeatedTable { get; set; }
        bool TrueHasHeatedTable { get; }
        double? TableHeatupSpeed { get; set; }
        double TrueTableHeatupSpeed { get; }
        double? AdditionalRetractMM { get; set; }
        double TrueAdditionalRetractMM { get; }
        bool? DoUnretractBeforeToolChange { get; set; }
        bool TrueDoUnretractBeforeToolChange { get; }
        double? OnChangeExtruderUpMM { get; set; }
        double TrueOnChangeExtruderUpMM { get; }
        bool? UseAccelerations { get; set; }
        bool TrueUseAccelerations { get; }
        int? Inset0Acceleration { get; set; }
        int TrueInset0Acceleration { get; }
        int? OthersAcceleration { get; set; }
        int TrueOthersAcceleration { get; }
        bool? UseJerks { get; set; }
        bool TrueUseJerks { get; }
        int? Inset0Jerk { get; set; }
        int TrueInset0Jerk { get; }
        int? OthersJerk { get; set; }
        int TrueOthersJerk { get; }
        /// <summary>
        /// The global:: prefix names the enum type Aura.Models.Enums.KinematicsType outright, which
        /// keeps it apart from the property of the same name.
        /// </summary>
        global::Aura.Models.Enums.KinematicsType? KinematicsType { get; set; }
        global::Aura.Models.Enums.KinematicsType TrueKinematicsType { get; }
        int? BlocksBufferSize { get; set; }
        int TrueBlocksBufferSize { get; }
        double? DefaultAccelerationRetract { get; set; }
        double TrueDefaultAccelerationRetract { get; }
        double? DefaultAccelerationX { get; set; }
        double TrueDefaultAccelerationX { get; }
        double? DefaultAccelerationY { get; set; }
        double TrueDefaultAccelerationY { get; }
        double? DefaultAccelerationZ { get; set; }
        double TrueDefaultAccelerationZ { get; }
        double? DefaultAccelerationE { get; set; }
        double TrueDefaultAccelerationE { get; }
        double? DefaultJerkX { get; set; }
        double TrueDefaultJerkX { get; }
        double? DefaultJerkY { get; set; }
        double TrueDefaultJerkY { get; }
        double? DefaultJerkZ { get; set; }
        double TrueDefaultJerkZ { get; }
        double? DefaultJerkE { get; set; }
        double TrueDefaultJerkE { get; }
        int? Version { get; set; }
        int TrueVersion { get; }
        /// <summary>
        /// The extruder lists use the concrete ExtruderPMemento and ExtruderPFMemento classes, not
        /// interfaces, and have no True counterpart; a list may be null or empty unless an
        /// implementation fills it.
        /// </summary>
        List<ExtruderPMemento> ExtrudersP { get; set; }
        List<ExtruderPFMemento> ExtrudersPF { get; set; }
        /// <summary>
        /// Resets the settings to defaults; whether the GUID and the extruder lists are kept is up
        /// to the implementation.
        /// </summary>
        void SetDefault();
    }
}

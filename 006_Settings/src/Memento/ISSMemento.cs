/*
 * Declares a settings memento with property-change notification that groups interface-layer
 * options and support-building options. Each option is declared twice. One is a nullable property
 * with a getter and setter, so it can hold no value. The other is a read-only property with the
 * True prefix and the same type, which can't be null, so a reader always gets a value. SetDefault
 * is the only method.
 */
using System.ComponentModel;

namespace Settings.Memento
{
    public interface ISSMemento : INotifyPropertyChanged
    {
        #region Interface
        // General
        bool? GenerateTopInterface { get; set; }
        /// <summary>
        /// No setter is declared, so callers change this value only through GenerateTopInterface.
        /// The same holds for every other True member here.
        /// </summary>
        bool TrueGenerateTopInterface { get; }
        bool? GenerateBottomInterface { get; set; }
        bool TrueGenerateBottomInterface { get; }

        // Specific
        int? TopInterfaceLayerCount { get; set; }
        int TrueTopInterfaceLayerCount { get; }
        int? BottomInterfaceLayerCount { get; set; }
        int TrueBottomInterfaceLayerCount { get; }
        double? InterfaceExtrusionMultiplierP { get; set; }
        double TrueInterfaceExtrusionMultiplierP { get; }
        #endregion

        #region Building
        double? ExtrusionMultiplierP { get; set; }
        double TrueExtrusionMultiplierP { get; }
        #region Support
        bool? GenerateInternalSupport { get; set; }
        bool TrueGenerateInternalSupport { get; }
        int? ShellLoopsCount { get; set; }
        int TrueShellLoopsCount { get; }
        int? InterfaceShellLoopsCount { get; set; }
        int TrueInterfaceShellLoopsCount { get; }
        bool? DoAirGap { get; set; }
        bool TrueDoAirGap { get; }
        int? AirGapToUp { get; set; }
        int TrueAirGapToUp { get; }
        int? AirGapToBottom { get; set; }
        int TrueAirGapToBottom { get; }
        double? SelfSupportDistanceCoeff { get; set; }
        double TrueSelfSupportDistanceCoeff { get; }
        double? EWCoeff { get; set; }
        double TrueEWCoeff { get; }
        double? InterfaceEWCoeff { get; set; }
        double TrueInterfaceEWCoeff { get; }
        int? InfillPercent { get; set; }
        int TrueInfillPercent { get; }
        int? InterfaceInfillPercent { get; set; }
        int TrueInterfaceInfillPercent { get; }
        int? InfillStartingAngle { get; set; }
        int TrueInfillStartingAngle { get; }
        double? XYDistanceFromObject { get; set; }
        double TrueXYDistanceFromObject { get; }
        int? Speed { get; set; }
        int TrueSpeed { get; }
        int? InterfaceSpeed { get; set; }
        int TrueInterfaceSpeed { get; }
        /// <summary>
        /// The interface-layer option uses a separate enum type, so these two values can't be
        /// assigned to each other without a cast.
        /// </summary>
        Aura.Models.Enums.SupportInfillType? CellularType { get; set; }
        Aura.Models.Enums.SupportInfillType TrueCellularType { get; }
        Aura.Models.Enums.InterfaceSupportInfillType? InterfaceCellularType { get; set; }
        Aura.Models.Enums.InterfaceSupportInfillType TrueInterfaceCellularType { get; }
        /// <summary>
        /// Declared inside the Support region, but it belongs to the whole interface. It is the
        /// only member that is neither a getter nor a setter.
        /// </summary>
        void SetDefault();
        #endregion
        #endregion
    }
}

/*
 * Declares a print profile memento as a set of sub-mementos, one per group of settings, together
 * with the profile's identity, description and version. Each sub-memento is held by its interface
 * type and can be replaced through its setter. Version follows the pair pattern of the other
 * mementos: a nullable property plus a get-only TrueVersion.
 */
using System;

namespace Settings.Memento
{
    /// <summary>
    /// Print profile memento: one sub-memento per group of settings, plus the layup rule.
    /// </summary>
    public interface IProfileMemento : ISettingsMemento
    {
        /// <summary>
        /// GUID and Description have no True counterpart and may be null.
        /// </summary>
        Guid? GUID { get; set; }
        string Description { get; set; }
        int? Version { get; set; }
        int TrueVersion { get; }

        /// <summary>
        /// Sub-mementos are typed by interface, so any implementation can be assigned, and each may
        /// be null until it is set.
        /// </summary>
        IBrimSettingsMemento BrimSettingsMemento { get; set; }
        ISkirtSettingsMemento SkirtSettingsMemento { get; set; }
        ISSMemento SSMemento { get; set; }
        IGlobalSettingsMemento GlobalSettingsMemento { get; set; }
        IGlobalVariableSettingsMemento GlobalVariableSettingsMemento { get; set; }
        IInsetSettingsMemento InsetSettingsMemento { get; set; }
        IInset0PlasticSettingsMemento Inset0PlasticSettingsMemento { get; set; }
        IInsetXPlasticSettingsMemento InsetXPlasticSettingsMemento { get; set; }
        IInsetXFiberSettingsMemento InsetXFiberSettingsMemento { get; set; }
        IInfillSettingsMemento InfillSettingsMemento { get; set; }
        IInfillPlasticSolidSettingsMemento InfillPlasticSolidSettingsMemento { get; set; }
        IInfillPlasticCellularSettingsMemento InfillPlasticCellularSettingsMemento { get; set; }
        IInfillXFiberSolidSettingsMemento InfillXFiberSolidSettingsMemento { get; set; }
        IInfillXFiberCellularSettingsMemento InfillXFiberCellularSettingsMemento { get; set; }
        IOverhangInfillSettingsMemento OverhangInfillSettingsMemento { get; set; }
        IOverhangInsetSettingsMemento OverhangInsetSettingsMemento { get; set; }
        IFiberPrintingSettingsMemento FiberPrintingSettingsMemento { get; set; }
        /// <summary>
        /// LayupRule is an ILayupRule, not a settings memento, and is set and read like the
        /// sub-mementos.
        /// </summary>
        ILayupRule LayupRule { get; set; }

        /// <summary>
        /// Resets every sub-memento to its defaults.
        /// </summary>
        void SetDefault();
    }
}

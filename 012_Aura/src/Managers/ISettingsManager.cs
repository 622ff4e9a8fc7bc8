namespace Aura.Managers
{
    /// <summary>
    /// The user's view preferences for the settings pages, kept between sessions: which sections
    /// of each page are expanded, and the folder and file filter for exports.
    /// </summary>
    public interface ISettingsManager
    {
        // Printer settings page: which sections are expanded.
        bool PrinterAccelerationShow { get; set; }
        bool PrinterBuildShow { get; set; }
        bool PrinterExtruderShow { get; set; }
        bool PrinterFeaturesShow { get; set; }
        bool PrinterGCodeShow { get; set; }
        bool PrinterKinematicsShow { get; set; }
        bool PrinterOtherShow { get; set; }
        bool PrinterSlotShow { get; set; }
        bool PrinterTravelSpeedShow { get; set; }

        // Plastic settings page: which sections are expanded.
        bool PlasticCoolingShow { get; set; }
        bool PlasticOozePreventionShow { get; set; }
        bool PlasticOtherShow { get; set; }
        bool PlasticTemperaturesShow { get; set; }

        // Composite settings page: which sections are expanded.
        bool CompositeCoolingShow { get; set; }
        bool CompositeOozePreventionShow { get; set; }
        bool CompositeOtherShow { get; set; }
        bool CompositeRestartShow { get; set; }
        bool CompositeTemperatureShow { get; set; }

        // Profile settings page: which sections are expanded.
        bool ProfileAvailableMaterialsShow { get; set; }
        bool ProfileBrimShow { get; set; }
        bool ProfileCellularFiberInfillShow { get; set; }
        bool ProfileCellularPlasticInfillShow { get; set; }
        bool ProfileExternalShellShow { get; set; }
        bool ProfileFirstLayerShow { get; set; }
        bool ProfileInterfaceSupportShow { get; set; }
        bool ProfileLayerThicknessShow { get; set; }
        bool ProfileOozePreventionShow { get; set; }
        bool ProfileOtherShow { get; set; }
        bool ProfileOverhangsShow { get; set; }
        bool ProfilePlasticPerimetersShow { get; set; }
        bool ProfileReinforcedEntititesShow { get; set; }
        bool ProfileReinforcedInfillsShow { get; set; }
        bool ProfileReinforcedPerimetersShow { get; set; }
        bool ProfileSkirtShow { get; set; }
        bool ProfileSolidFiberInfillShow { get; set; }
        bool ProfileSolidPlasticInfillShow { get; set; }
        bool ProfileSupportShow { get; set; }
        bool ProfileWipeTowerShow { get; set; }

        /// <summary>
        /// The folder the last export went to; the next export dialog opens there.
        /// </summary>
        string ExportDirectory { get; set; }

        /// <summary>
        /// The save-dialog filter for exporting settings of type T.
        /// </summary>
        string GetExportFilter<T>();

        /// <summary>
        /// The open-dialog filter for importing settings of type T.
        /// </summary>
        string GetImportFilter<T>();

        void ResetPreferencesToDefault();
    }
}

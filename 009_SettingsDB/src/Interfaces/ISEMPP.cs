namespace SettingsDB.Settings.PrintSettings
{
    /// <summary>
    /// A numbered slot of the print job with its extruder and material.
    /// </summary>
    public interface ISEMPP
    {
        IExtruder Extruder { get; }

        IMaterial Material { get; }

        int SlotIndex { get; }

        int Temperature { get; set; }
    }

    /// <summary>
    /// A plastic slot of the print job (SEMPPPlastic).
    /// </summary>
    public interface ISEMPPPlastic : ISEMPP
    {
        ExtruderPSettings ExtruderP { get; }

        PlasticSettings Plastic { get; }

        Aura.Models.Enums.EntityType EntityType { get; }

    }

    /// <summary>
    /// A composite slot of the print job: one fiber and one plastic feed (SEMPPComposite).
    /// </summary>
    public interface ISEMPPComposite : ISEMPP
    {
        ExtruderCSettings ExtruderC { get; }

        CompositeSettings Composite { get; }

        int FiberExtruderIndex { get; }

        int PlasticExtruderIndex { get; }
    }
}

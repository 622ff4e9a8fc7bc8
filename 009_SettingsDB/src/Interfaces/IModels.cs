using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using LM.Enums;
using SettingsDB.Settings;
using SettingsDB.Settings.PrintSettings;
using SettingsDB.Settings.Profile;

namespace SettingsDB.Models
{
    /// <summary>
    /// One slot of a printer with its extruder and material (SEMModel).
    /// </summary>
    public interface ISEMModel : INotifyPropertyChanged, IDisposable
    {
        Guid GUID { get; }

        SlotSettings Slot { get; }

        IExtruder Extruder { get; set; }

        IMaterial Material { get; set; }

        bool IsGood();

        bool IsTempModel();
    }

    /// <summary>
    /// The current session: printer, profile and the slot chosen for each role (SessionModel).
    /// </summary>
    public interface ISessionModel : INotifyPropertyChanged
    {
        PrinterSettings Printer { get; set; }

        ProfileSettings Profile { get; set; }

        ObservableCollection<ISEMModel> CurrentSessionSEMs { get; }

        ObservableCollection<ISEMModel> GoodPlasticSEMs { get; }

        ObservableCollection<ISEMModel> GoodCompositeSEMs { get; }

        ISEMModel Inset0Slot { get; set; }

        ISEMModel InsetPlasticSlot { get; set; }

        ISEMModel InfillSolidSlot { get; set; }

        ISEMModel InfillPlasticCellularSlot { get; set; }

        ISEMModel SupportSlot { get; set; }

        ISEMModel InterfaceSupportSlot { get; set; }

        ISEMModel BrimSlot { get; set; }

        ISEMModel SkirtSlot { get; set; }

        ISEMModel InsetFiberSlot { get; set; }

        ISEMModel InfillFiberSlot { get; set; }

        bool HasEmptyPlasticSlot();

        void SetSEMs(Guid? inset0Slot, Guid? insetPlasticSlot, Guid? infillSolidSlot,
            Guid? infillPlasticCellularSlot, Guid? supportSlot, Guid? interfaceSupportSlot, Guid? brimSlot,
            Guid? skirtSlot, Guid? insetFiberSlot, Guid? infillFiberSlot);

        void AddNewSEMModel(ISEMModel semModel);

        void RemoveSEMModel(ISEMModel semModel);
    }

    /// <summary>
    /// The session as the print jobs read it: the edition, the printer and the numbered slots of
    /// each role (SessionPP, SessionSet).
    /// </summary>
    public interface ISessionPP
    {
        Edition Edition { get; }

        PrinterSettings Printer { get; }

        ISEMPPPlastic Inset0Slot { get; }

        ISEMPPPlastic InsetPlasticSlot { get; }

        ISEMPPPlastic InfillSolidSlot { get; }

        ISEMPPPlastic InfillPlasticCellularSlot { get; }

        ISEMPPPlastic SupportSlot { get; }

        ISEMPPPlastic InterfaceSupportSlot { get; }

        ISEMPPPlastic BrimSlot { get; }

        ISEMPPPlastic SkirtSlot { get; }

        ISEMPPComposite InsetFiberSlot { get; }

        ISEMPPComposite InfillFiberSlot { get; }

        List<ISEMPPComposite> CurrentSessionCSEMs { get; }

        List<ISEMPPPlastic> CurrentSessionPSEMs { get; }
    }

    /// <summary>
    /// The slot index of each print role, as an imported project gives them.
    /// </summary>
    public class EntitiesSlotIndexes
    {
        public int Inset0Slot { get; set; }
        public int InsetPlasticSlot { get; set; }
        public int InfillSolidSlot { get; set; }
        public int InfillPlasticCellularSlot { get; set; }
        public int SupportSlot { get; set; }
        public int InterfaceSupportSlot { get; set; }
        public int BrimSlot { get; set; }
        public int SkirtSlot { get; set; }
        public int InsetFiberSlot { get; set; }
        public int InfillFiberSlot { get; set; }
    }
}

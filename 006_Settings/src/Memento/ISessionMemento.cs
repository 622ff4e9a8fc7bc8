using System.Collections.Generic;
using System.ComponentModel;

namespace Settings.Memento
{
    /// <summary>
    /// A saved session: the printer and profile, the material loaded in each extruder, and the
    /// extruder index that prints each entity.
    /// </summary>
    public interface ISessionMemento : INotifyPropertyChanged
    {
        string Name { get; set; }
        IPrinterMemento Printer { get; set; }
        IProfileMemento Profile { get; set; }
        List<ExtruderPMaterial> ExtrudersPMaterials { get; set; }
        List<ExtruderPFMaterial> ExtrudersPFMaterials { get; set; }

        int Inset0Extruder { get; set; }
        int InsetPlasticExtruder { get; set; }
        int? InsetFiberExtruder { get; set; }
        int InfillSolidExtruder { get; set; }
        int InfillPlasticCellularExtruder { get; set; }
        int? InfillFiberExtruder { get; set; }
        int BrimExtruder { get; set; }
        int SkirtExtruder { get; set; }
        int SupportExtruder { get; set; }
        int InterfaceSupportExtruder { get; set; }
    }
}

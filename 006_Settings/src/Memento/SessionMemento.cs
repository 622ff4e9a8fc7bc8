/*
 * SessionMemento holds one saved session: a name, a printer and a profile memento, the plastic and
 * fiber material lists, and one extruder index for each print feature. Every property except the
 * two material lists goes through SetField, which stores the value and raises PropertyChanged only
 * when the value really differs. Json.NET builds the object through the constructor marked
 * JsonConstructor. The extruder indexes are not parameters of that constructor, so they are filled
 * through their setters.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Settings.Memento
{
    /// <summary>
    /// A saved session, written to and read from the sessions folder and stored in project files.
    /// Extruder indexes start at 0, the first extruder.
    /// </summary>
    public class SessionMemento : ISessionMemento
    {
        private string _name;
        private IPrinterMemento _printer;
        private IProfileMemento _profile;
        private int _inset0Extruder;
        private int _insetPlasticExtruder;
        /// <summary>
        /// The two fiber extruder fields are nullable, so a session can leave them unassigned. The
        /// plain int extruder fields start at 0 when nothing sets them.
        /// </summary>
        private int? _insetFiberExtruder;
        private int _infillSolidExtruder;
        private int _infillPlasticCellularExtruder;
        private int? _infillFiberExtruder;
        private int _brimExtruder;
        private int _skirtExtruder;
        private int _supportExtruder;
        private int _interfaceSupportExtruder;

        [JsonProperty]
        public string Name
        {
            get => _name;
            set => SetField(ref _name, value);
        }

        [JsonProperty]
        public IPrinterMemento Printer
        {
            get => _printer;
            set => SetField(ref _printer, value);
        }

        [JsonProperty]
        public IProfileMemento Profile
        {
            get => _profile;
            set => SetField(ref _profile, value);
        }

        [JsonProperty]
        public List<ExtruderPMaterial> ExtrudersPMaterials { get; set; } = new List<ExtruderPMaterial>();

        [JsonProperty]
        public List<ExtruderPFMaterial> ExtrudersPFMaterials { get; set; } = new List<ExtruderPFMaterial>();

        [JsonProperty]
        public int Inset0Extruder
        {
            get => _inset0Extruder;
            set => SetField(ref _inset0Extruder, value);
        }

        [JsonProperty]
        public int InsetPlasticExtruder
        {
            get => _insetPlasticExtruder;
            set => SetField(ref _insetPlasticExtruder, value);
        }

        [JsonProperty]
        public int? InsetFiberExtruder
        {
            get => _insetFiberExtruder;
            set => SetField(ref _insetFiberExtruder, value);
        }

        [JsonProperty]
        public int InfillSolidExtruder
        {
            get => _infillSolidExtruder;
            set => SetField(ref _infillSolidExtruder, value);
        }

        [JsonProperty]
        public int InfillPlasticCellularExtruder
        {
            get => _infillPlasticCellularExtruder;
            set => SetField(ref _infillPlasticCellularExtruder, value);
        }

        [JsonProperty]
        public int? InfillFiberExtruder
        {
            get => _infillFiberExtruder;
            set => SetField(ref _infillFiberExtruder, value);
        }

        [JsonProperty]
        public int BrimExtruder
        {
            get => _brimExtruder;
            set => SetField(ref _brimExtruder, value);
        }

        [JsonProperty]
        public int SkirtExtruder
        {
            get => _skirtExtruder;
            set => SetField(ref _skirtExtruder, value);
        }

        [JsonProperty]
        public int SupportExtruder
        {
            get => _supportExtruder;
            set => SetField(ref _supportExtruder, value);
        }

        [JsonProperty]
        public int InterfaceSupportExtruder
        {
            get => _interfaceSupportExtruder;
            set => SetField(ref _interfaceSupportExtruder, value);
        }

        /// <summary>
        /// Name, Printer and Profile stay null here until something sets them.
        /// </summary>
        public SessionMemento() { }

        /// <summary>
        /// A new session with the factory's default printer and profile and no materials.
        /// </summary>
        public SessionMemento(ISettingsFactory factory)
        {
            // Assigning through the properties runs SetField, but no handler can be attached yet
            // during construction, so no event reaches anyone.
            Printer = factory.CreateItem<IPrinterMemento>();
            Profile = factory.CreateItem<IProfileMemento>();
        }

        /// <summary>
        /// Json.NET reads the printer and profile through these concrete parameter types.
        /// </summary>
        [JsonConstructor]
        public SessionMemento(string name, PrinterMemento printer, ProfileMemento profile,
            List<ExtruderPMaterial> extrudersPMaterials, List<ExtruderPFMaterial> extrudersPFMaterials)
        {
            Name = name;
            Printer = printer;
            Profile = profile;
            // JSON without the material arrays passes null here. Falling back to empty lists keeps
            // the same never-null rule as the property initialisers.
            ExtrudersPMaterials = extrudersPMaterials ?? new List<ExtruderPMaterial>();
            ExtrudersPFMaterials = extrudersPFMaterials ?? new List<ExtruderPFMaterial>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The default equality comparer decides what counts as a change: value equality for the
        /// ints, and for the printer and profile whatever Equals their types define. For example,
        /// setting BrimExtruder from 0 to 0 returns early and raises nothing. Setting it from 0 to
        /// 1 stores 1 and raises the event with "BrimExtruder", which CallerMemberName supplies.
        /// </summary>
        private void SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            // The field is written before the event fires, so handlers that read the property get
            // the new value.
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

/*
 * Holds one printer's geometry, motion, heating and G-code settings, plus two lists of extruder
 * mementos, as JSON-serialized properties. Scalar setters other than GUID's store through
 * SetField, which raises PropertyChanging and PropertyChanged only on a real change. The numeric
 * setters first pass through MementoValue.Valid against the SPrinter.Default limits, while
 * booleans and the kinematics enum only replace null. The extruder lists bypass SetField:
 * FillFromAnother swaps in freshly built lists, SetDefault leaves them as they are, and
 * EqualsWithoutNameVersionApproved compares them element by element. Equals adds the name, version
 * and approval flag to that content comparison, and the hash uses only the name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Settings.ValidValues;

namespace Settings.Memento
{
    /// <summary>
    /// Printer memento with its extruders, saved to and read from the settings files. Nullable setters pair with True getters that always return a value: null or a value
    /// outside the SPrinter range gives the default, not the nearest limit.
    /// </summary>
    public class PrinterMemento : IPrinterMemento
    {
        #region Properties
        /// <summary>
        /// Plain auto-property with no validation and no change events. SetDefault,
        /// FillFromAnother, both comparisons and the hash all ignore it; only the copy constructor
        /// or a direct assignment sets it.
        /// </summary>
        [JsonProperty]
        public Guid? GUID { get; set; }

        /// <summary>
        /// Backing fields start from SPrinter.Default. When a JSON file lacks a property, the
        /// deserializer never calls its setter, so that default stays in place.
        /// </summary>
        private string _name = SPrinter.Default.Name;
        [JsonProperty]
        public string Name
        {
            get => _name;
            set => SetField(ref _name, value);
        }

        private string _description = SPrinter.Default.Description;
        [JsonProperty]
        public string Description
        {
            get => _description;
            set => SetField(ref _description, value);
        }

        /// <summary>
        /// G-code text is stored verbatim, null included, and compared with ordinal string.Equals.
        /// A difference in whitespace or line endings alone makes two printers unequal.
        /// </summary>
        private string _startGCode = SPrinter.Default.StartGCode;
        [JsonProperty]
        public string StartGCode
        {
            get => _startGCode;
            set => SetField(ref _startGCode, value);
        }

        private string _endGCode = SPrinter.Default.EndGCode;
        [JsonProperty]
        public string EndGCode
        {
            get => _endGCode;
            set => SetField(ref _endGCode, value);
        }

        private int _travelSpeedXY = SPrinter.Default.TravelSpeedXY;
        [JsonProperty]
        public int? TravelSpeedXY
        {
            // The getter lifts the int field to int?, so it returns a number even after null was
            // assigned, and the saved JSON always holds one.
            get => _travelSpeedXY;
            // Valid runs before SetField's change check. With a hypothetical range [100, 200] and
            // default 150, assigning 250 stores 150, not 200, and if 150 was already stored no
            // event fires.
            set => SetField(ref _travelSpeedXY, MementoValue.Valid(value, SPrinter.Default.TravelSpeedXY, SPrinter.Default.TravelSpeedXYMin, SPrinter.Default.TravelSpeedXYMax));
        }
        /// <summary>
        /// JsonIgnore keeps this non-nullable view out of the file. The comparisons read it so they
        /// need no null handling.
        /// </summary>
        [JsonIgnore]
        public int TrueTravelSpeedXY => _travelSpeedXY;

        private int _travelSpeedZ = SPrinter.Default.TravelSpeedZ;
        [JsonProperty]
        public int? TravelSpeedZ
        {
            get => _travelSpeedZ;
            set => SetField(ref _travelSpeedZ, MementoValue.Valid(value, SPrinter.Default.TravelSpeedZ, SPrinter.Default.TravelSpeedZMin, SPrinter.Default.TravelSpeedZMax));
        }
        [JsonIgnore]
        public int TrueTravelSpeedZ => _travelSpeedZ;

        private double _width = SPrinter.Default.Width;
        [JsonProperty]
        public double? Width
        {
            get => _width;
            // Doubles use the same generic Valid<double>. Positive infinity compares above any
            // finite max and so becomes the default rather than being clamped.
            set => SetField(ref _width, MementoValue.Valid(value, SPrinter.Default.Width, SPrinter.Default.WidthMin, SPrinter.Default.WidthMax));
        }
        [JsonIgnore]
        public double TrueWidth => _width;

        private double _length = SPrinter.Default.Length;
        [JsonProperty]
        public double? Length
        {
            get => _length;
            set => SetField(ref _length, MementoValue.Valid(value, SPrinter.Default.Length, SPrinter.Default.LengthMin, SPrinter.Default.LengthMax));
        }
        [JsonIgnore]
        public double TrueLength => _length;

        private double _height = SPrinter.Default.Height;
        [JsonProperty]
        public double? Height
        {
            get => _height;
            set => SetField(ref _height, MementoValue.Valid(value, SPrinter.Default.Height, SPrinter.Default.HeightMin, SPrinter.Default.HeightMax));
        }
        [JsonIgnore]
        public double TrueHeight => _height;

        private double _homeXPosition = SPrinter.Default.HomeXPosition;
        [JsonProperty]
        public double? HomeXPosition
        {
            get => _homeXPosition;
            set => SetField(ref _homeXPosition, MementoValue.Valid(value, SPrinter.Default.HomeXPosition, SPrinter.Default.HomeXPositionMin, SPrinter.Default.HomeXPositionMax));
        }
        [JsonIgnore]
        public double TrueHomeXPosition => _homeXPosition;

        private double _homeYPosition = SPrinter.Default.HomeYPosition;
        [JsonProperty]
        public double? HomeYPosition
        {
            get => _homeYPosition;
            set => SetField(ref _homeYPosition, MementoValue.Valid(value, SPrinter.Default.HomeYPosition, SPrinter.Default.HomeYPositionMin, SPrinter.Default.HomeYPositionMax));
        }
        [JsonIgnore]
        public double TrueHomeYPosition => _homeYPosition;

        private double _homeZPosition = SPrinter.Default.HomeZPosition;
        [JsonProperty]
        public double? HomeZPosition
        {
            get => _homeZPosition;
            set => SetField(ref _homeZPosition, MementoValue.Valid(value, SPrinter.Default.HomeZPosition, SPrinter.Default.HomeZPositionMin, SPrinter.Default.HomeZPositionMax));
        }
        [JsonIgnore]
        public double TrueHomeZPosition => _homeZPosition;

        private bool _hasHeatedTable = SPrinter.Default.HasHeatedTable;
        [JsonProperty]
        public bool? HasHeatedTable
        {
            get => _hasHeatedTable;
            // Booleans have no range, so only null turns into the default and any non-null value
            // is stored.
            set => SetField(ref _hasHeatedTable, value ?? SPrinter.Default.HasHeatedTable);
        }
        [JsonIgnore]
        public bool TrueHasHeatedTable => _hasHeatedTable;

        private double _tableHeatupSpeed = SPrinter.Default.TableHeatupSpeed;
        [JsonProperty]
        public double? TableHeatupSpeed
        {
            get => _tableHeatupSpeed;
            set => SetField(ref _tableHeatupSpeed, MementoValue.Valid(value, SPrinter.Default.TableHeatupSpeed, SPrinter.Default.TableHeatupSpeedMin, SPrinter.Default.TableHeatupSpeedMax));
        }
        [JsonIgnore]
        public double TrueTableHeatupSpeed => _tableHeatupSpeed;

        private double _additionalRetractMM = SPrinter.Default.AdditionalRetractMM;
        [JsonProperty]
        public double? AdditionalRetractMM
        {
            get => _additionalRetractMM;
            set => SetField(ref _additionalRetractMM, MementoValue.Valid(value, SPrinter.Default.AdditionalRetractMM, SPrinter.Default.AdditionalRetractMMMin, SPrinter.Default.AdditionalRetractMMMax));
        }
        [JsonIgnore]
        public double TrueAdditionalRetractMM => _additionalRetractMM;

        private bool _doUnretractBeforeToolChange = SPrinter.Default.DoUnretractBeforeToolChange;
        [JsonProperty]
        public bool? DoUnretractBeforeToolChange
        {
            get => _doUnretractBeforeToolChange;
            set => SetField(ref _doUnretractBeforeToolChange, value ?? SPrinter.Default.DoUnretractBeforeToolChange);
        }
        [JsonIgnore]
        public bool TrueDoUnretractBeforeToolChange => _doUnretractBeforeToolChange;

        private double _onChangeExtruderUpMM = SPrinter.Default.OnChangeExtruderUpMM;
        [JsonProperty]
        public double? OnChangeExtruderUpMM
        {
            get => _onChangeExtruderUpMM;
            set => SetField(ref _onChangeExtruderUpMM, MementoValue.Valid(value, SPrinter.Default.OnChangeExtruderUpMM, SPrinter.Default.OnChangeExtruderUpMMMin, SPrinter.Default.OnChangeExtruderUpMMMax));
        }
        [JsonIgnore]
        public double TrueOnChangeExtruderUpMM => _onChangeExtruderUpMM;

        private bool _useAccelerations = SPrinter.Default.UseAccelerations;
        [JsonProperty]
        public bool? UseAccelerations
        {
            get => _useAccelerations;
            set => SetField(ref _useAccelerations, value ?? SPrinter.Default.UseAccelerations);
        }
        [JsonIgnore]
        public bool TrueUseAccelerations => _useAccelerations;

        private int _inset0Acceleration = SPrinter.Default.Inset0Acceleration;
        [JsonProperty]
        public int? Inset0Acceleration
        {
            get => _inset0Acceleration;
            set => SetField(ref _inset0Acceleration, MementoValue.Valid(value, SPrinter.Default.Inset0Acceleration, SPrinter.Default.Inset0AccelerationMin, SPrinter.Default.Inset0AccelerationMax));
        }
        [JsonIgnore]
        public int TrueInset0Acceleration => _inset0Acceleration;

        private int _othersAcceleration = SPrinter.Default.OthersAcceleration;
        [JsonProperty]
        public int? OthersAcceleration
        {
            get => _othersAcceleration;
            set => SetField(ref _othersAcceleration, MementoValue.Valid(value, SPrinter.Default.OthersAcceleration, SPrinter.Default.OthersAccelerationMin, SPrinter.Default.OthersAccelerationMax));
        }
        [JsonIgnore]
        public int TrueOthersAcceleration => _othersAcceleration;

        private bool _useJerks = SPrinter.Default.UseJerks;
        [JsonProperty]
        public bool? UseJerks
        {
            get => _useJerks;
            set => SetField(ref _useJerks, value ?? SPrinter.Default.UseJerks);
        }
        [JsonIgnore]
        public bool TrueUseJerks => _useJerks;

        private int _inset0Jerk = SPrinter.Default.Inset0Jerk;
        [JsonProperty]
        public int? Inset0Jerk
        {
            get => _inset0Jerk;
            set => SetField(ref _inset0Jerk, MementoValue.Valid(value, SPrinter.Default.Inset0Jerk, SPrinter.Default.Inset0JerkMin, SPrinter.Default.Inset0JerkMax));
        }
        [JsonIgnore]
        public int TrueInset0Jerk => _inset0Jerk;

        private int _othersJerk = SPrinter.Default.OthersJerk;
        [JsonProperty]
        public int? OthersJerk
        {
            get => _othersJerk;
            set => SetField(ref _othersJerk, MementoValue.Valid(value, SPrinter.Default.OthersJerk, SPrinter.Default.OthersJerkMin, SPrinter.Default.OthersJerkMax));
        }
        [JsonIgnore]
        public int TrueOthersJerk => _othersJerk;

        private global::Aura.Models.Enums.KinematicsType _kinematicsType = SPrinter.Default.KinematicsType;
        [JsonProperty]
        public global::Aura.Models.Enums.KinematicsType? KinematicsType
        {
            get => _kinematicsType;
            // The enum gets no range check. Only null falls back to the default; any other value
            // is stored as given and later compared with ==.
            set => SetField(ref _kinematicsType, value ?? SPrinter.Default.KinematicsType);
        }
        [JsonIgnore]
        public global::Aura.Models.Enums.KinematicsType TrueKinematicsType => _kinematicsType;

        private int _blocksBufferSize = SPrinter.Default.BlocksBufferSize;
        [JsonProperty]
        public int? BlocksBufferSize
        {
            get => _blocksBufferSize;
            set => SetField(ref _blocksBufferSize, MementoValue.Valid(value, SPrinter.Default.BlocksBufferSize, SPrinter.Default.BlocksBufferSizeMin, SPrinter.Default.BlocksBufferSizeMax));
        }
        [JsonIgnore]
        public int TrueBlocksBufferSize => _blocksBufferSize;

        private double _defaultAccelerationRetract = SPrinter.Default.DefaultAccelerationRetract;
        [JsonProperty]
        public double? DefaultAccelerationRetract
        {
            get => _defaultAccelerationRetract;
            set => SetField(ref _defaultAccelerationRetract, MementoValue.Valid(value, SPrinter.Default.DefaultAccelerationRetract, SPrinter.Default.DefaultAccelerationRetractMin, SPrinter.Default.DefaultAccelerationRetractMax));
        }
        [JsonIgnore]
        public double TrueDefaultAccelerationRetract => _defaultAccelerationRetract;

        private double _defaultAccelerationX = SPrinter.Default.DefaultAccelerationX;
        [JsonProperty]
        public double? DefaultAccelerationX
        {
            get => _defaultAccelerationX;
            set => SetField(ref _defaultAccelerationX, MementoValue.Valid(value, SPrinter.Default.DefaultAccelerationX, SPrinter.Default.DefaultAccelerationXMin, SPrinter.Default.DefaultAccelerationXMax));
        }
        [JsonIgnore]
        public double TrueDefaultAccelerationX => _defaultAccelerationX;

        private double _defaultAccelerationY = SPrinter.Default.DefaultAccelerationY;
        [JsonProperty]
        public double? DefaultAccelerationY
        {
            get => _defaultAccelerationY;
            set => SetField(ref _defaultAccelerationY, MementoValue.Valid(value, SPrinter.Default.DefaultAccelerationY, SPrinter.Default.DefaultAccelerationYMin, SPrinter.Default.DefaultAccelerationYMax));
        }
        [JsonIgnore]
        public double TrueDefaultAccelerationY => _defaultAccelerationY;

        private double _defaultAccelerationZ = SPrinter.Default.DefaultAccelerationZ;
        [JsonProperty]
        public double? DefaultAccelerationZ
        {
            get => _defaultAccelerationZ;
            set => SetField(ref _defaultAccelerationZ, MementoValue.Valid(value, SPrinter.Default.DefaultAccelerationZ, SPrinter.Default.DefaultAccelerationZMin, SPrinter.Default.DefaultAccelerationZMax));
        }
        [JsonIgnore]
        public double TrueDefaultAccelerationZ => _defaultAccelerationZ;

        private double _defaultAccelerationE = SPrinter.Default.DefaultAccelerationE;
        [JsonProperty]
        public double? DefaultAccelerationE
        {
            get => _defaultAccelerationE;
            set => SetField(ref _defaultAccelerationE, MementoValue.Valid(value, SPrinter.Default.DefaultAccelerationE, SPrinter.Default.DefaultAccelerationEMin, SPrinter.Default.DefaultAccelerationEMax));
        }
        [JsonIgnore]
        public double TrueDefaultAccelerationE => _defaultAccelerationE;

        private double _defaultJerkX = SPrinter.Default.DefaultJerkX;
        [JsonProperty]
        public double? DefaultJerkX
        {
            get => _defaultJerkX;
            set => SetField(ref _defaultJerkX, MementoValue.Valid(value, SPrinter.Default.DefaultJerkX, SPrinter.Default.DefaultJerkXMin, SPrinter.Default.DefaultJerkXMax));
        }
        [JsonIgnore]
        public double TrueDefaultJerkX => _defaultJerkX;

        private double _defaultJerkY = SPrinter.Default.DefaultJerkY;
        [JsonProperty]
        public double? DefaultJerkY
        {
            get => _defaultJerkY;
            set => SetField(ref _defaultJerkY, MementoValue.Valid(value, SPrinter.Default.DefaultJerkY, SPrinter.Default.DefaultJerkYMin, SPrinter.Default.DefaultJerkYMax));
        }
        [JsonIgnore]
        public double TrueDefaultJerkY => _defaultJerkY;

        private double _defaultJerkZ = SPrinter.Default.DefaultJerkZ;
        [JsonProperty]
        public double? DefaultJerkZ
        {
            get => _defaultJerkZ;
            set => SetField(ref _defaultJerkZ, MementoValue.Valid(value, SPrinter.Default.DefaultJerkZ, SPrinter.Default.DefaultJerkZMin, SPrinter.Default.DefaultJerkZMax));
        }
        [JsonIgnore]
        public double TrueDefaultJerkZ => _defaultJerkZ;

        private double _defaultJerkE = SPrinter.Default.DefaultJerkE;
        [JsonProperty]
        public double? DefaultJerkE
        {
            get => _defaultJerkE;
            set => SetField(ref _defaultJerkE, MementoValue.Valid(value, SPrinter.Default.DefaultJerkE, SPrinter.Default.DefaultJerkEMin, SPrinter.Default.DefaultJerkEMax));
        }
        [JsonIgnore]
        public double TrueDefaultJerkE => _defaultJerkE;

        private int _version = SPrinter.Default.Version;
        [JsonProperty]
        public int? Version
        {
            get => _version;
            // Version passes the same range check, but only Equals compares it;
            // EqualsWithoutNameVersionApproved does not.
            set => SetField(ref _version, MementoValue.Valid(value, SPrinter.Default.Version, SPrinter.Default.VersionMin, SPrinter.Default.VersionMax));
        }
        [JsonIgnore]
        public int TrueVersion => _version;

        private bool _isBelmetoApproved = SPrinter.Default.IsBelmetoApproved;
        [JsonProperty]
        public bool? IsBelmetoApproved
        {
            get => _isBelmetoApproved;
            // Null yields the default. Like Version, this flag takes part in Equals only.
            set => SetField(ref _isBelmetoApproved, value ?? SPrinter.Default.IsBelmetoApproved);
        }
        [JsonIgnore]
        public bool TrueIsBelmetoApproved => _isBelmetoApproved;

        /// <summary>
        /// The printer's extruders: plastic ones and plastic-fiber (composite) ones.
        /// </summary>
        [JsonProperty]
        public List<ExtruderPMemento> ExtrudersP { get; set; } = new List<ExtruderPMemento>();
        /// <summary>
        /// Both lists start empty, so they are non-null after default construction. They are plain
        /// auto-properties, so replacing or editing them raises no change events.
        /// </summary>
        [JsonProperty]
        public List<ExtruderPFMemento> ExtrudersPF { get; set; } = new List<ExtruderPFMemento>();

        #endregion // Properties

        #region Constructors
        /// <summary>
        /// Newtonsoft.Json creates instances through this constructor when reading a file. GUID
        /// stays null and both lists stay empty until values are assigned.
        /// </summary>
        public PrinterMemento() { }

        /// <summary>
        /// Copy constructor: takes the name and GUID too, and copies the values through the
        /// validating setters.
        /// </summary>
        public PrinterMemento(IPrinterMemento memento)
        {
            // A null argument throws here, before anything is set. The GUID value is copied, so
            // both mementos carry the same identifier.
            GUID = memento.GUID;
            // Set separately because FillFromAnother skips the name. No handler can be attached
            // yet, so the events raised during construction reach no one.
            Name = memento.Name;
            // Besides the scalars, this builds the extruder lists from the source's lists,
            // replacing the empty ones from the initializers.
            FillFromAnother(memento);
        }
        #endregion // Constructors

        #region Methods
        /// <summary>
        /// Sets every value, the name included, to its default; the GUID is kept.
        /// </summary>
        public void SetDefault()
        {
            // Each scalar goes through its setter, so only properties that held a non-default
            // value raise events. ExtrudersP and ExtrudersPF are not touched and keep their
            // contents.
            Name = SPrinter.Default.Name;
            Description = SPrinter.Default.Description;
            StartGCode = SPrinter.Default.StartGCode;
            EndGCode = SPrinter.Default.EndGCode;
            TravelSpeedXY = SPrinter.Default.TravelSpeedXY;
            TravelSpeedZ = SPrinter.Default.TravelSpeedZ;
            Width = SPrinter.Default.Width;
            Length = SPrinter.Default.Length;
            Height = SPrinter.Default.Height;
            HomeXPosition = SPrinter.Default.HomeXPosition;
            HomeYPosition = SPrinter.Default.HomeYPosition;
            HomeZPosition = SPrinter.Default.HomeZPosition;
            HasHeatedTable = SPrinter.Default.HasHeatedTable;
            TableHeatupSpeed = SPrinter.Default.TableHeatupSpeed;
            AdditionalRetractMM = SPrinter.Default.AdditionalRetractMM;
            DoUnretractBeforeToolChange = SPrinter.Default.DoUnretractBeforeToolChange;
            OnChangeExtruderUpMM = SPrinter.Default.OnChangeExtruderUpMM;
            UseAccelerations = SPrinter.Default.UseAccelerations;
            Inset0Acceleration = SPrinter.Default.Inset0Acceleration;
            OthersAcceleration = SPrinter.Default.OthersAcceleration;
            UseJerks = SPrinter.Default.UseJerks;
            Inset0Jerk = SPrinter.Default.Inset0Jerk;
            OthersJerk = SPrinter.Default.OthersJerk;
            KinematicsType = SPrinter.Default.KinematicsType;
            BlocksBufferSize = SPrinter.Default.BlocksBufferSize;
            DefaultAccelerationRetract = SPrinter.Default.DefaultAccelerationRetract;
            DefaultAccelerationX = SPrinter.Default.DefaultAccelerationX;
            DefaultAccelerationY = SPrinter.Default.DefaultAccelerationY;
            DefaultAccelerationZ = SPrinter.Default.DefaultAccelerationZ;
            DefaultAccelerationE = SPrinter.Default.DefaultAccelerationE;
            DefaultJerkX = SPrinter.Default.DefaultJerkX;
            DefaultJerkY = SPrinter.Default.DefaultJerkY;
            DefaultJerkZ = SPrinter.Default.DefaultJerkZ;
            DefaultJerkE = SPrinter.Default.DefaultJerkE;
            Version = SPrinter.Default.Version;
            IsBelmetoApproved = SPrinter.Default.IsBelmetoApproved;
        }

        /// <summary>
        /// Copies every value except the name and the GUID; another kind of memento is ignored.
        /// </summary>
        public void FillFromAnother(ISettingsMemento other)
        {
            // Null or a memento of another kind returns early and leaves this object unchanged.
            if (!(other is IPrinterMemento memento)) return;
            Description = memento.Description;
            StartGCode = memento.StartGCode;
            EndGCode = memento.EndGCode;
            // Reads the source's nullable getters and validates again against SPrinter's limits,
            // so an out-of-range value from another implementation becomes the default here.
            TravelSpeedXY = memento.TravelSpeedXY;
            TravelSpeedZ = memento.TravelSpeedZ;
            Width = memento.Width;
            Length = memento.Length;
            Height = memento.Height;
            HomeXPosition = memento.HomeXPosition;
            HomeYPosition = memento.HomeYPosition;
            HomeZPosition = memento.HomeZPosition;
            HasHeatedTable = memento.HasHeatedTable;
            TableHeatupSpeed = memento.TableHeatupSpeed;
            AdditionalRetractMM = memento.AdditionalRetractMM;
            DoUnretractBeforeToolChange = memento.DoUnretractBeforeToolChange;
            OnChangeExtruderUpMM = memento.OnChangeExtruderUpMM;
            UseAccelerations = memento.UseAccelerations;
            Inset0Acceleration = memento.Inset0Acceleration;
            OthersAcceleration = memento.OthersAcceleration;
            UseJerks = memento.UseJerks;
            Inset0Jerk = memento.Inset0Jerk;
            OthersJerk = memento.OthersJerk;
            KinematicsType = memento.KinematicsType;
            BlocksBufferSize = memento.BlocksBufferSize;
            DefaultAccelerationRetract = memento.DefaultAccelerationRetract;
            DefaultAccelerationX = memento.DefaultAccelerationX;
            DefaultAccelerationY = memento.DefaultAccelerationY;
            DefaultAccelerationZ = memento.DefaultAccelerationZ;
            DefaultAccelerationE = memento.DefaultAccelerationE;
            DefaultJerkX = memento.DefaultJerkX;
            DefaultJerkY = memento.DefaultJerkY;
            DefaultJerkZ = memento.DefaultJerkZ;
            DefaultJerkE = memento.DefaultJerkE;
            Version = memento.Version;
            IsBelmetoApproved = memento.IsBelmetoApproved;
            // ConvertAll builds a new list holding a new ExtruderPMemento for each source element,
            // so neither the list nor its element objects are shared with the source. The source
            // list must be non-null. The assignment bypasses SetField and raises no events.
            ExtrudersP = memento.ExtrudersP.ConvertAll(x => new ExtruderPMemento(x));
            // Same for the composite extruders. List order is kept, which matters because the
            // comparison below is order-sensitive.
            ExtrudersPF = memento.ExtrudersPF.ConvertAll(x => new ExtruderPFMemento(x));
        }

        /// <summary>
        /// Compares the values, doubles within 0.0001; name, version, approval and GUID are left out.
        /// </summary>
        public bool EqualsWithoutNameVersionApproved(ISettingsMemento other)
        {
            // A null or other-kind argument is unequal rather than an error.
            if (!(other is IPrinterMemento memento)) return false;
            // Scalars compare as in the material memento: ordinal strings, exact ints, booleans
            // and enum, and doubles within an absolute 0.0001. The last two terms use
            // SequenceEqual, which needs both lists non-null and matches them pair by pair, in
            // order, with the elements' default equality. The same extruders in a different order
            // therefore compare unequal.
            return
                string.Equals(Description, memento.Description) &&
                string.Equals(StartGCode, memento.StartGCode) &&
                string.Equals(EndGCode, memento.EndGCode) &&
                TrueTravelSpeedXY == memento.TrueTravelSpeedXY &&
                TrueTravelSpeedZ == memento.TrueTravelSpeedZ &&
                Math.Abs(TrueWidth - memento.TrueWidth) < 0.0001 &&
                Math.Abs(TrueLength - memento.TrueLength) < 0.0001 &&
                Math.Abs(TrueHeight - memento.TrueHeight) < 0.0001 &&
                Math.Abs(TrueHomeXPosition - memento.TrueHomeXPosition) < 0.0001 &&
                Math.Abs(TrueHomeYPosition - memento.TrueHomeYPosition) < 0.0001 &&
                Math.Abs(TrueHomeZPosition - memento.TrueHomeZPosition) < 0.0001 &&
                TrueHasHeatedTable == memento.TrueHasHeatedTable &&
                Math.Abs(TrueTableHeatupSpeed - memento.TrueTableHeatupSpeed) < 0.0001 &&
                Math.Abs(TrueAdditionalRetractMM - memento.TrueAdditionalRetractMM) < 0.0001 &&
                TrueDoUnretractBeforeToolChange == memento.TrueDoUnretractBeforeToolChange &&
                Math.Abs(TrueOnChangeExtruderUpMM - memento.TrueOnChangeExtruderUpMM) < 0.0001 &&
                TrueUseAccelerations == memento.TrueUseAccelerations &&
                TrueInset0Acceleration == memento.TrueInset0Acceleration &&
                TrueOthersAcceleration == memento.TrueOthersAcceleration &&
                TrueUseJerks == memento.TrueUseJerks &&
                TrueInset0Jerk == memento.TrueInset0Jerk &&
                TrueOthersJerk == memento.TrueOthersJerk &&
                TrueKinematicsType == memento.TrueKinematicsType &&
                TrueBlocksBufferSize == memento.TrueBlocksBufferSize &&
                Math.Abs(TrueDefaultAccelerationRetract - memento.TrueDefaultAccelerationRetract) < 0.0001 &&
                Math.Abs(TrueDefaultAccelerationX - memento.TrueDefaultAccelerationX) < 0.0001 &&
                Math.Abs(TrueDefaultAccelerationY - memento.TrueDefaultAccelerationY) < 0.0001 &&
                Math.Abs(TrueDefaultAccelerationZ - memento.TrueDefaultAccelerationZ) < 0.0001 &&
                Math.Abs(TrueDefaultAccelerationE - memento.TrueDefaultAccelerationE) < 0.0001 &&
                Math.Abs(TrueDefaultJerkX - memento.TrueDefaultJerkX) < 0.0001 &&
                Math.Abs(TrueDefaultJerkY - memento.TrueDefaultJerkY) < 0.0001 &&
                Math.Abs(TrueDefaultJerkZ - memento.TrueDefaultJerkZ) < 0.0001 &&
                Math.Abs(TrueDefaultJerkE - memento.TrueDefaultJerkE) < 0.0001 &&
                System.Linq.Enumerable.SequenceEqual(ExtrudersP, memento.ExtrudersP) && System.Linq.Enumerable.SequenceEqual(ExtrudersPF, memento.ExtrudersPF);
        }

        /// <summary>
        /// Requires the exact runtime type, then compares name, version and approval before the
        /// full content, extruder lists included.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Null is rejected before obj.GetType() could throw, and a same-reference call returns
            // true at once.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            var other = (PrinterMemento)obj;
            // The extruder comparison sits at the end of the chain, so it runs only when every
            // scalar already matched.
            return string.Equals(Name, other.Name) && TrueVersion == other.TrueVersion &&
                   TrueIsBelmetoApproved == other.TrueIsBelmetoApproved && EqualsWithoutNameVersionApproved(other);
        }

        /// <summary>
        /// Name alone feeds the hash, which stays consistent with Equals because equal printers
        /// must have equal names. The tolerance-compared doubles and the lists stay out of it.
        /// </summary>
        public override int GetHashCode()
        {
            // A null name hashes to 0.
            return Name != null ? Name.GetHashCode() : 0;
        }

        /// <summary>
        /// Only SetField raises these events; GUID and the extruder list assignments never do.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Stores the value and raises PropertyChanging before and PropertyChanged after; an
        /// unchanged value raises nothing.
        /// </summary>
        private void SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // EqualityComparer<T>.Default checks exact equality. For doubles, any change notifies,
            // even one far under the 0.0001 comparison tolerance, and reassigning the same value
            // is silent.
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            // Fires while the field still holds the old value. CallerMemberName fills propertyName
            // with the calling property's name.
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
            field = value;
            // Fires after the store, so handlers read the new value.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion // Methods
    }
}

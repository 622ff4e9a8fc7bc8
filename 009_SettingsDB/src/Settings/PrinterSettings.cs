/*
 * Declares the persisted settings record for a 3D printer: build volume, home position, motion
 * limits, heating, tool-change behaviour, G-code snippets and descriptive fields. Each setting is
 * a wrapped value property whose attributes give a data name, a separate "Over" data name, a
 * default, an edition mask and, for every ValueMaxMin property, a MinValue and MaxValue bound;
 * ValueSimple properties carry no bounds. Setters are protected, so values are assigned from
 * within the class hierarchy. The constructors only forward to the base class, except the Guid
 * overload, which also assigns the identifier.
 */
using System;
using System.Data;
using Aura.Models.Enums;
using LM;
using LM.Enums;
using Newtonsoft.Json;
using SettingsDB.Attributes;
using SettingsDB.Enums;
using SettingsDB.ValueGeneric;
using Edition = LM.Enums.Edition;

namespace SettingsDB.Settings
{
    [TableName("Printer")]
    public class PrinterSettings : BaseSettings, IBelmetoApproved, IBaseSettingsWithName, ILicensedSettings
    {
        /// <summary>
        /// Carries no Over name or Edition attribute and is excluded from JSON, unlike the setting
        /// properties below. The setter returns early when the value is unchanged, so
        /// OnPropertyChanged fires only on a real change.
        /// </summary>
        [JsonIgnore]
        [DataName("EditionPackage")]
        [Default(Edition.OPEN)]
        public EditionPackage EditionPackage
        {
            get { return _editionPackage; }
            protected set
            {
                if (_editionPackage == value)
                    return;
                _editionPackage = value;
                OnPropertyChanged("EditionPackage");
            }
        }

        /// <summary>
        /// Name, Description and Version are the only settings marked for all three editions (NEAT,
        /// EXT and OPEN). Most others are OPEN only.
        /// </summary>
        [DataName("Name")]
        [DataNameOver("NameOver")]
        [Default("3D Printer")]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> Name { get; protected set; }

        /// <summary>
        /// Both travel speeds share the 1..1000 integer range. The default 100 for XY is five times
        /// the Z default of 20.
        /// </summary>
        [DataName("TravelSpeedXY")]
        [DataNameOver("TravelSpeedXYOver")]
        [Default(100)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> TravelSpeedXY { get; protected set; }

        [DataName("TravelSpeedZ")]
        [DataNameOver("TravelSpeedZOver")]
        [Default(20)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> TravelSpeedZ { get; protected set; }

        /// <summary>
        /// The three build-volume axes share the same bounds, 10.0 to 1000000.0, with a default of
        /// 200.0. A default printer is therefore a 200 x 200 x 200 cube.
        /// </summary>
        [DataName("AreaSizeX")]
        [DataNameOver("AreaSizeXOver")]
        [Default(200.0)]
        [MinValue(10.0)]
        [MaxValue(1000000.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> AreaSizeX { get; protected set; }

        [DataName("AreaSizeY")]
        [DataNameOver("AreaSizeYOver")]
        [Default(200.0)]
        [MinValue(10.0)]
        [MaxValue(1000000.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> AreaSizeY { get; protected set; }

        [DataName("AreaSizeZ")]
        [DataNameOver("AreaSizeZOver")]
        [Default(200.0)]
        [MinValue(10.0)]
        [MaxValue(1000000.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> AreaSizeZ { get; protected set; }

        /// <summary>
        /// Home positions may go negative down to -1000.0, while the area sizes cannot go below
        /// 10.0. A home point can lie outside the positive build area.
        /// </summary>
        [DataName("HomeXPosition")]
        [DataNameOver("HomeXPositionOver")]
        [Default(0.0)]
        [MinValue(-1000.0)]
        [MaxValue(1000000.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> HomeXPosition { get; protected set; }

        [DataName("HomeYPosition")]
        [DataNameOver("HomeYPositionOver")]
        [Default(0.0)]
        [MinValue(-1000.0)]
        [MaxValue(1000000.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> HomeYPosition { get; protected set; }

        [DataName("HomeZPosition")]
        [DataNameOver("HomeZPositionOver")]
        [Default(0.0)]
        [MinValue(-1000.0)]
        [MaxValue(1000000.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> HomeZPosition { get; protected set; }

        /// <summary>
        /// This flag and HeatedChamberIndex (0..999) are separate settings. Nothing in this class
        /// ties the index to the flag, so an index can be stored while the flag is false.
        /// </summary>
        [DataName("HasHeatedChamber")]
        [DataNameOver("HasHeatedChamberOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> HasHeatedChamber { get; protected set; }

        [DataName("HeatedChamberIndex")]
        [DataNameOver("HeatedChamberIndexOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(999)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> HeatedChamberIndex { get; protected set; }

        /// <summary>
        /// Chamber and table heat-up speeds share the 0.1..100.0 range but differ in default: 1.0
        /// here and 0.68 for the table.
        /// </summary>
        [DataName("ChamberHeatupSpeed")]
        [DataNameOver("ChamberHeatupSpeedOver")]
        [Default(1.0)]
        [MinValue(0.1)]
        [MaxValue(100.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ChamberHeatupSpeed { get; protected set; }

        [DataName("HasHeatedTable")]
        [DataNameOver("HasHeatedTableOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> HasHeatedTable { get; protected set; }

        [DataName("TableHeatupSpeed")]
        [DataNameOver("TableHeatupSpeedOver")]
        [Default(0.68)]
        [MinValue(0.1)]
        [MaxValue(100.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> TableHeatupSpeed { get; protected set; }

        /// <summary>
        /// The extra retract length is bounded 0.0..1000.0 and defaults to 0.0.
        /// </summary>
        [DataName("AdditionalRetract")]
        [DataNameOver("AdditionalRetractOver")]
        [Default(0.0)]
        [MinValue(0.0)]
        [MaxValue(1000.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> AdditionalRetract { get; protected set; }

        /// <summary>
        /// Tool-change behaviour is split across this flag, defaulting to false, and the Z lift
        /// below, defaulting to 10.0 within 0.0..1000.0.
        /// </summary>
        [DataName("DoUnretractBeforeToolChange")]
        [DataNameOver("DoUnretractBeforeToolChangeOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> DoUnretractBeforeToolChange { get; protected set; }

        [DataName("ZLiftOnToolchange")]
        [DataNameOver("ZLiftOnToolchangeOver")]
        [Default(10.0)]
        [MinValue(0.0)]
        [MaxValue(1000.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ZLiftOnToolchange { get; protected set; }

        /// <summary>
        /// Accelerations are enabled by default, while the jerk flag further down defaults to
        /// false, even though both groups carry their own defaults.
        /// </summary>
        [DataName("UseAccelerations")]
        [DataNameOver("UseAccelerationsOver")]
        [Default(true)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> UseAccelerations { get; protected set; }

        /// <summary>
        /// The two acceleration limits differ in range: Inset0Acceleration is capped at 10000,
        /// RegularAcceleration at 100000, and both have a minimum of 50. The defaults are 5000 and
        /// 3000.
        /// </summary>
        [DataName("Inset0Acceleration")]
        [DataNameOver("Inset0AccelerationOver")]
        [Default(5000)]
        [MinValue(50)]
        [MaxValue(10000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> Inset0Acceleration { get; protected set; }

        [DataName("RegularAcceleration")]
        [DataNameOver("RegularAccelerationOver")]
        [Default(3000)]
        [MinValue(50)]
        [MaxValue(100000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> RegularAcceleration { get; protected set; }

        [DataName("UseJerks")]
        [DataNameOver("UseJerksOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> UseJerks { get; protected set; }

        /// <summary>
        /// Both jerk values use the 1..100 integer range, with defaults of 5 for Inset0 and 20 for
        /// regular moves.
        /// </summary>
        [DataName("Inset0Jerk")]
        [DataNameOver("Inset0JerkOver")]
        [Default(5)]
        [MinValue(1)]
        [MaxValue(100)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> Inset0Jerk { get; protected set; }

        [DataName("RegularJerk")]
        [DataNameOver("RegularJerkOver")]
        [Default(20)]
        [MinValue(1)]
        [MaxValue(100)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> RegularJerk { get; protected set; }

        /// <summary>
        /// Enum-valued settings such as this one and PostprocessorType use ValueSimple, so they
        /// carry no Min or Max bounds.
        /// </summary>
        [DataName("KinematicsType")]
        [DataNameOver("KinematicsTypeOver")]
        [Default(Aura.Models.Enums.KinematicsType.CoreXY)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<KinematicsType> KinematicsType { get; protected set; }

        /// <summary>
        /// The buffer size is bounded 1..50000 and defaults to 16.
        /// </summary>
        [DataName("BlocksBufferSize")]
        [DataNameOver("BlocksBufferSizeOver")]
        [Default(16)]
        [MinValue(1)]
        [MaxValue(50000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> BlocksBufferSize { get; protected set; }

        /// <summary>
        /// All per-axis default accelerations share the 1.0..500000.0 range. Their defaults differ:
        /// retract 10000.0, X and Y 1000.0, Z 45.0, E 800.0.
        /// </summary>
        [DataName("DefaultAccelerationRetract")]
        [DataNameOver("DefaultAccelerationRetractOver")]
        [Default(10000.0)]
        [MinValue(1.0)]
        [MaxValue(500000.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> DefaultAccelerationRetract { get; protected set; }

        [DataName("DefaultAccelerationX")]
        [DataNameOver("DefaultAccelerationXOver")]
        [Default(1000.0)]
        [MinValue(1.0)]
        [MaxValue(500000.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> DefaultAccelerationX { get; protected set; }

        [DataName("DefaultAccelerationY")]
        [DataNameOver("DefaultAccelerationYOver")]
        [Default(1000.0)]
        [MinValue(1.0)]
        [MaxValue(500000.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> DefaultAccelerationY { get; protected set; }

        [DataName("DefaultAccelerationZ")]
        [DataNameOver("DefaultAccelerationZOver")]
        [Default(45.0)]
        [MinValue(1.0)]
        [MaxValue(500000.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> DefaultAccelerationZ { get; protected set; }

        [DataName("DefaultAccelerationE")]
        [DataNameOver("DefaultAccelerationEOver")]
        [Default(800.0)]
        [MinValue(1.0)]
        [MaxValue(500000.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> DefaultAccelerationE { get; protected set; }

        /// <summary>
        /// The X, Y and Z default jerks allow values down to 0.01, but DefaultJerkE has a minimum
        /// of 1.0. A value like 0.5 is inside the range for Z but outside it for E.
        /// </summary>
        [DataName("DefaultJerkX")]
        [DataNameOver("DefaultJerkXOver")]
        [Default(10.0)]
        [MinValue(0.01)]
        [MaxValue(5000.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> DefaultJerkX { get; protected set; }

        [DataName("DefaultJerkY")]
        [DataNameOver("DefaultJerkYOver")]
        [Default(10.0)]
        [MinValue(0.01)]
        [MaxValue(5000.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> DefaultJerkY { get; protected set; }

        [DataName("DefaultJerkZ")]
        [DataNameOver("DefaultJerkZOver")]
        [Default(0.4)]
        [MinValue(0.01)]
        [MaxValue(5000.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> DefaultJerkZ { get; protected set; }

        [DataName("DefaultJerkE")]
        [DataNameOver("DefaultJerkEOver")]
        [Default(5.0)]
        [MinValue(1.0)]
        [MaxValue(5000.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> DefaultJerkE { get; protected set; }

        [DataName("PostprocessorType")]
        [DataNameOver("PostprocessorTypeOver")]
        [Default(Aura.Models.Enums.PostprocessorType.MARLIN)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<PostprocessorType> PostprocessorType { get; protected set; }

        /// <summary>
        /// This is a plain boolean defaulting to false.
        /// </summary>
        [DataName("UseRelativeExtrusionDistances")]
        [DataNameOver("UseRelativeExtrusionDistancesOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> UseRelativeExtrusionDistances { get; protected set; }

        /// <summary>
        /// The default start script is a single G1 move to Z10 at feed rate 900, ending with a
        /// newline. The start, end and extruder-change scripts are enabled for the EXT and OPEN
        /// editions only.
        /// </summary>
        [DataName("StartGCode")]
        [DataNameOver("StartGCodeOver")]
        [Default("G1 Z10 F900\n")]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> StartGCode { get; protected set; }

        /// <summary>
        /// In standard G-code, G91 makes the following G1 Z10 a relative 10-unit lift from the
        /// current height. G90 then restores absolute positioning before G28 homes the axes.
        /// </summary>
        [DataName("EndGCode")]
        [DataNameOver("EndGCodeOver")]
        [Default("G91\nG1 Z10 F900\nG90\nG28\n")]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> EndGCode { get; protected set; }

        /// <summary>
        /// Description defaults to an empty string.
        /// </summary>
        [DataName("Description")]
        [DataNameOver("DescriptionOver")]
        [Default("")]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> Description { get; protected set; }

        /// <summary>
        /// This approval flag is the only setting here with CantBeFilledFrom and without an Edition
        /// attribute. It defaults to false.
        /// </summary>
        [DataName("IsBelmetoApproved")]
        [DataNameOver("IsBelmetoApprovedOver")]
        [Default(false)]
        [CantBeFilledFrom()]
        [JsonProperty]
        public ValueSimple<bool> IsBelmetoApproved { get; protected set; }

        /// <summary>
        /// Version is bounded 0..214748364 and defaults to 1.
        /// </summary>
        [DataName("Version")]
        [DataNameOver("VersionOver")]
        [Default(1)]
        [MinValue(0)]
        [MaxValue(214748364)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> Version { get; protected set; }

        /// <summary>
        /// Returns the Total of the Version setting as this record's version number.
        /// </summary>
        public override int GetVersion()
        {
            return Version.Total;
        }

        /// <summary>
        /// The before- and after-extruder-change scripts both default to empty strings.
        /// </summary>
        [DataName("GCodeBeforeExtruderChange")]
        [DataNameOver("GCodeBeforeExtruderChangeOver")]
        [Default("")]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> GCodeBeforeExtruderChange { get; protected set; }

        [DataName("GCodeAfterExtruderChange")]
        [DataNameOver("GCodeAfterExtruderChangeOver")]
        [Default("")]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> GCodeAfterExtruderChange { get; protected set; }

        /// <summary>
        /// Backing store for EditionPackage. Being protected, derived classes can write it
        /// directly, which skips the change check and OnPropertyChanged call in the property
        /// setter.
        /// </summary>
        protected EditionPackage _editionPackage;

        /// <summary>
        /// The isTemp, DataRow and copy constructors forward their argument to the matching base
        /// constructor and add nothing of their own.
        /// </summary>
        public PrinterSettings(bool isTemp) : base(isTemp)
        {
        }

        public PrinterSettings(DataRow row) : base(row)
        {
        }

        public PrinterSettings(PrinterSettings settings) : base(settings)
        {
        }

        /// <summary>
        /// The base constructor runs before this body, so the guid passed in replaces whatever GUID
        /// value base(isTemp) leaves.
        /// </summary>
        public PrinterSettings(Guid guid, bool isTemp) : base(isTemp)
        {
            GUID = guid;
        }

        /// <summary>
        /// Implicitly calls the base class's parameterless constructor, with no isTemp argument.
        /// </summary>
        public PrinterSettings()
        {
        }
    }
}

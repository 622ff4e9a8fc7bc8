using System;
using System.Collections.Generic;
using Aura.Models.Limits;

namespace Aura.Models.Entities {
    /// <summary>
    /// Printer extruder setting type.
    /// </summary>
    public class ExtruderP : ISetting {
        /// <summary>
        /// Gets the names of the values that can be overridden.
        /// </summary>
        public static readonly List<string> OverPropertyNames = new List<string> {
            nameof(NameOver),
            nameof(OffsetXOver),
            nameof(OffsetYOver),
            nameof(OffsetZOver),
            nameof(NozzleDiameterOver),
            nameof(HeatupSpeedOver),
            nameof(HasFanOver),
            nameof(FanIndexOver)
        };

        #region Properties

        #region Keys

        /// <summary>
        /// Settings unique identifier.
        /// </summary>
        private readonly Guid _id;

        /// <summary>
        /// Setting printer id.
        /// </summary>
        private readonly Guid _printerId;

        #endregion

        #region Values

        /// <summary>
        /// Setting name.
        /// </summary>
        private string _name;

        /// <summary>
        /// Setting name.
        /// </summary>
        private string _nameOver;

        /// <summary>
        /// Offset to nozzle's 'X' dimension.
        /// </summary>
        private double _offsetX;

        /// <summary>
        /// Offset to nozzle's 'X' dimension.
        /// </summary>
        private double? _offsetXOver;

        /// <summary>
        /// Offset to nozzle's 'Y' dimension.
        /// </summary>
        private double _offsetY;

        /// <summary>
        /// Offset to nozzle's 'Y' dimension.
        /// </summary>
        private double? _offsetYOver;

        /// <summary>
        /// Offset to nozzle's 'Z' dimension.
        /// </summary>
        private double _offsetZ;

        /// <summary>
        /// Offset to nozzle's 'Z' dimension.
        /// </summary>
        private double? _offsetZOver;

        /// <summary>
        /// Nozzle Diameter.
        /// </summary>
        private double _nozzleDiameter;

        /// <summary>
        /// Nozzle Diameter.
        /// </summary>
        private double? _nozzleDiameterOver;

        /// <summary>
        /// Heatup Speed.
        /// </summary>
        private double _heatupSpeed;

        /// <summary>
        /// Heatup Speed.
        /// </summary>
        private double? _heatupSpeedOver;

        /// <summary>
        /// If the extruder has a fan.
        /// </summary>
        private bool _hasFan;

        /// <summary>
        /// If the extruder has a fan.
        /// </summary>
        private bool? _hasFanOver;

        /// <summary>
        /// Fan Index on Printer.
        /// </summary>
        private int _fanIndex;

        /// <summary>
        /// Fan Index on Printer.
        /// </summary>
        private int? _fanIndexOver;

        #endregion

        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtruderP"/> class.
        /// </summary>
        protected ExtruderP() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtruderP"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        private ExtruderP(Guid id) => _id = id;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtruderP"/> class.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="printerId"></param>
        /// <param name="name"></param>
        /// <param name="nameOver"></param>
        /// <param name="offsetX"></param>
        /// <param name="offsetXOver"></param>
        /// <param name="offsetY"></param>
        /// <param name="offsetYOver"></param>
        /// <param name="offsetZ"></param>
        /// <param name="offsetZOver"></param>
        /// <param name="nozzleDiameter"></param>
        /// <param name="nozzleDiameterOver"></param>
        /// <param name="heatupSpeed"></param>
        /// <param name="heatupSpeedOver"></param>
        /// <param name="hasFan"></param>
        /// <param name="hasFanOver"></param>
        /// <param name="fanIndex"></param>
        /// <param name="fanIndexOver"></param>
        public ExtruderP(
            Guid id,
            Guid printerId,
            string name,
            string nameOver,
            double offsetX,
            double? offsetXOver,
            double offsetY,
            double? offsetYOver,
            double offsetZ,
            double? offsetZOver,
            double nozzleDiameter,
            double? nozzleDiameterOver,
            double heatupSpeed,
            double? heatupSpeedOver,
            bool hasFan,
            bool? hasFanOver,
            int fanIndex,
            int? fanIndexOver) {
            // Only the Guid is assigned to the backing field directly because Id has no setter;
            // every other value goes through its virtual property, so an override in a derived
            // type also runs during construction.
            _id = id;
            // PrinterId has an init accessor, which a constructor body may still call; after
            // construction the printer link cannot be changed.
            PrinterId = printerId;
            Name = name;
            NameOver = nameOver;
            OffsetX = offsetX;
            OffsetXOver = offsetXOver;
            OffsetY = offsetY;
            OffsetYOver = offsetYOver;
            OffsetZ = offsetZ;
            OffsetZOver = offsetZOver;
            NozzleDiameter = nozzleDiameter;
            NozzleDiameterOver = nozzleDiameterOver;
            HeatupSpeed = heatupSpeed;
            HeatupSpeedOver = heatupSpeedOver;
            HasFan = hasFan;
            HasFanOver = hasFanOver;
            FanIndex = fanIndex;
            FanIndexOver = fanIndexOver;
        }

        #endregion

        #region Read-only Properties

        /// <summary>
        /// Gets the Settings unique identifier.
        /// </summary>
        public virtual Guid Id => _id;

        /// <summary>
        /// Gets the Setting printer id.
        /// </summary>
        public Guid PrinterId { get => _printerId; init => _printerId = value; }

        #endregion
        #region Virtual Properties
        
        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public virtual string Name { get => _name; set => _name = value; }

        /// <summary>
        /// Gets or sets the NameOver.
        /// </summary>
        public virtual string NameOver { get => _nameOver; set => _nameOver = value; }

        /// <summary>
        /// Gets or sets the OffsetX.
        /// </summary>
        public virtual double OffsetX { get => _offsetX; set => _offsetX = value; }

        /// <summary>
        /// Gets or sets the OffsetXOver.
        /// </summary>
        public virtual double? OffsetXOver { get => _offsetXOver; set => _offsetXOver = value; }

        /// <summary>
        /// Gets or sets the OffsetY.
        /// </summary>
        public virtual double OffsetY { get => _offsetY; set => _offsetY = value; }

        /// <summary>
        /// Gets or sets the OffsetYOver.
        /// </summary>
        public virtual double? OffsetYOver { get => _offsetYOver; set => _offsetYOver = value; }

        /// <summary>
        /// Gets or sets the OffsetZ.
        /// </summary>
        public virtual double OffsetZ { get => _offsetZ; set => _offsetZ = value; }

        /// <summary>
        /// Gets or sets the OffsetZOver.
        /// </summary>
        public virtual double? OffsetZOver { get => _offsetZOver; set => _offsetZOver = value; }

        /// <summary>
        /// Gets or sets the NozzleDiameter.
        /// </summary>
        public virtual double NozzleDiameter { get => _nozzleDiameter; set => _nozzleDiameter = value; }

        /// <summary>
        /// Gets or sets the NozzleDiameterOver.
        /// </summary>
        public virtual double? NozzleDiameterOver { get => _nozzleDiameterOver; set => _nozzleDiameterOver = value; }

        /// <summary>
        /// Gets or sets the HeatupSpeed.
        /// </summary>
        public virtual double HeatupSpeed { get => _heatupSpeed; set => _heatupSpeed = value; }

        /// <summary>
        /// Gets or sets the HeatupSpeedOver.
        /// </summary>
        public virtual double? HeatupSpeedOver { get => _heatupSpeedOver; set => _heatupSpeedOver = value; }

        /// <summary>
        /// Gets or sets the HasFan.
        /// </summary>
        public virtual bool HasFan { get => _hasFan; set => _hasFan = value; }

        /// <summary>
        /// Gets or sets the HasFanOver.
        /// </summary>
        public virtual bool? HasFanOver { get => _hasFanOver; set => _hasFanOver = value; }

        /// <summary>
        /// Gets or sets the FanIndex.
        /// </summary>
        public virtual int FanIndex { get => _fanIndex; set => _fanIndex = value; }

        /// <summary>
        /// Gets or sets the FanIndexOver.
        /// </summary>
        public virtual int? FanIndexOver { get => _fanIndexOver; set => _fanIndexOver = value; }
        #endregion

        /// <summary>
        /// Apply changes by setting original proprties to the overriden ones.
        /// </summary>
        public virtual void FixChanges() {
            // Name is the one override tested against null rather than HasValue, so an empty
            // string counts as a pending override and replaces the name.
            if (NameOver != null)
                Name = NameOver;

            // Each value is copied only when an override is pending; a null override leaves the
            // base value untouched, so applying with nothing pending changes nothing but clears
            // the overrides.
            if (OffsetXOver.HasValue)
                OffsetX = OffsetXOver.Value;

            if (OffsetYOver.HasValue)
                OffsetY = OffsetYOver.Value;

            if (OffsetZOver.HasValue)
                OffsetZ = OffsetZOver.Value;

            if (NozzleDiameterOver.HasValue)
                NozzleDiameter = NozzleDiameterOver.Value;

            if (HeatupSpeedOver.HasValue)
                HeatupSpeed = HeatupSpeedOver.Value;

            // HasFan and FanIndex are applied independently, so an override of one never changes
            // the other; a pending FanIndex is copied even when HasFan ends up false.
            if (HasFanOver.HasValue)
                HasFan = HasFanOver.Value;

            if (FanIndexOver.HasValue)
                FanIndex = FanIndexOver.Value;

            // Clearing must come after the copies, since ResetChanges nulls the very overrides the
            // copies read; calling it first would make applying a no-op.
            ResetChanges();
        }

        /// <summary>
        /// Resets changes by setting all overriden proprites to null values.
        /// </summary>
        public virtual void ResetChanges() {
            // Every entry in OverPropertyNames is nulled here and tested in FixChanges; a new
            // override property has to be added to all three places or it will be neither applied
            // nor discarded.
            NameOver = null;
            OffsetXOver = null;
            OffsetYOver = null;
            OffsetZOver = null;
            NozzleDiameterOver = null;
            HeatupSpeedOver = null;
            HasFanOver = null;
            FanIndexOver = null;
        }

        /// <summary>
        /// Create a setting object for the given printer
        /// and with the default values.
        /// </summary>
        /// <param name="printerId"></param>
        /// <returns></returns>
        public static ExtruderP Create(Guid printerId) {
            // Defaults come from a fresh ExtruderPLimits instance, so the starting values are
            // whatever DefaultValue each limit reports at creation time.
            ExtruderPLimits defaults = new();
            // Only base values are set from the defaults; every override starts null, so a new
            // setting has no pending changes, and each call gets a new random Id.
            return new ExtruderP(Guid.NewGuid()) {
                PrinterId = printerId,
                Name = defaults.Name.DefaultValue,
                OffsetX = defaults.OffsetX.DefaultValue,
                OffsetY = defaults.OffsetY.DefaultValue,
                OffsetZ = defaults.OffsetZ.DefaultValue,
                NozzleDiameter = defaults.NozzleDiameter.DefaultValue,
                HeatupSpeed = defaults.HeatupSpeed.DefaultValue,
                HasFan = defaults.HasFan.DefaultValue,
                FanIndex = defaults.FanIndex.DefaultValue
            };
        }
        
    }

    /// <summary>
    /// Creation data for <see cref="ExtruderP">Extruder Setting</see>
    /// objects.
    /// </summary>
    public record ExtruderPCreateData(Guid PrinterId);
}

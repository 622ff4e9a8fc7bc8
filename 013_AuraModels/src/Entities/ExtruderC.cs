/*
 * Stores one extruder's settings for a printer as pairs of a committed value and a nullable
 * pending value with the same name plus "Over". FixChanges copies each pending value that is set
 * onto its committed value and then calls ResetChanges to clear all pending values. ResetChanges
 * used alone throws the pending values away and leaves committed values as they are. Create builds
 * a new instance with a fresh id, defaults taken from ExtruderCLimits and no pending changes.
 * OverPropertyNames lists the names of the pending properties.
 */
namespace Aura.Models.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Aura.Models.Limits;
    using Newtonsoft.Json;

    public class ExtruderC : ISetting
    {
        /// <summary>
        /// Readonly and set only by the id-taking constructors, so it cannot change after
        /// construction; the parameterless constructor leaves it as Guid.Empty.
        /// </summary>
        private readonly Guid _id;

        /// <summary>
        /// Sets nothing, so Id is Guid.Empty and every property keeps its type default; derived
        /// types can still reach it.
        /// </summary>
        protected ExtruderC()
        {
        }

        /// <summary>
        /// Sets only the id, so that Create's object initializer can fill in every other value.
        /// </summary>
        private ExtruderC(Guid id)
        {
            _id = id;
        }

        /// <summary>
        /// Copies each argument unchanged, with no check against ExtruderCLimits, so values outside
        /// any limit are stored as given.
        /// </summary>
        public ExtruderC(
            Guid id,
            Guid printerId,
            string? name,
            string? nameOver,
            double offsetX,
            double? offsetXOver,
            double offsetY,
            double? offsetYOver,
            double offsetZ,
            double? offsetZOver,
            double cutDistance,
            double? cutDistanceOver,
            double fiberRestartLength,
            double? fiberRestartLengthOver,
            double heatupSpeed,
            double? heatupSpeedOver,
            int fanIndex,
            int? fanIndexOver,
            bool hasFan,
            bool? hasFanOver,
            string? cutCode,
            string? cutCodeOver,
            double nozzleContactRadius,
            double? nozzleContactRadiusOver,
            double nozzleContactRadiusExtended,
            double? nozzleContactRadiusExtendedOver)
        {
            this._id = id;
            this.PrinterId = printerId;
            this.Name = name;
            this.NameOver = nameOver;
            this.OffsetX = offsetX;
            this.OffsetXOver = offsetXOver;
            this.OffsetY = offsetY;
            this.OffsetYOver = offsetYOver;
            this.OffsetZ = offsetZ;
            this.OffsetZOver = offsetZOver;
            this.CutDistance = cutDistance;
            this.CutDistanceOver = cutDistanceOver;
            this.FiberRestartLength = fiberRestartLength;
            this.FiberRestartLengthOver = fiberRestartLengthOver;
            this.HeatupSpeed = heatupSpeed;
            this.HeatupSpeedOver = heatupSpeedOver;
            this.FanIndex = fanIndex;
            this.FanIndexOver = fanIndexOver;
            this.HasFan = hasFan;
            this.HasFanOver = hasFanOver;
            this.CutCode = cutCode;
            this.CutCodeOver = cutCodeOver;
            this.NozzleContactRadius = nozzleContactRadius;
            this.NozzleContactRadiusOver = nozzleContactRadiusOver;
            this.NozzleContactRadiusExtended = nozzleContactRadiusExtended;
            this.NozzleContactRadiusExtendedOver = nozzleContactRadiusExtendedOver;
        }

        /// <summary>
        /// Has no setter, so the id can only come from a constructor.
        /// </summary>
        public virtual Guid Id => this._id;

        /// <summary>
        /// Init-only, so it can be set only in a constructor or an object initializer, as Create
        /// does.
        /// </summary>
        public Guid PrinterId { get; init; }

        public virtual string? Name { get; set; }

        /// <summary>
        /// Null means no pending change for Name; the other "Over" properties follow the same rule.
        /// </summary>
        public virtual string? NameOver { get; set; }

        public virtual double OffsetX { get; set; }

        public virtual double? OffsetXOver { get; set; }

        public virtual double OffsetY { get; set; }

        public virtual double? OffsetYOver { get; set; }

        public virtual double OffsetZ { get; set; }

        public virtual double? OffsetZOver { get; set; }

        public virtual double CutDistance { get; set; }

        public virtual double? CutDistanceOver { get; set; }

        public virtual double FiberRestartLength { get; set; }

        public virtual double? FiberRestartLengthOver { get; set; }

        public virtual double HeatupSpeed { get; set; }

        public virtual double? HeatupSpeedOver { get; set; }

        public virtual int FanIndex { get; set; }

        public virtual int? FanIndexOver { get; set; }

        public virtual bool HasFan { get; set; }

        public virtual bool? HasFanOver { get; set; }

        public virtual string? CutCode { get; set; }

        public virtual string? CutCodeOver { get; set; }

        public virtual double NozzleContactRadius { get; set; }

        public virtual double? NozzleContactRadiusOver { get; set; }

        public virtual double NozzleContactRadiusExtended { get; set; }

        public virtual double? NozzleContactRadiusExtendedOver { get; set; }

        /// <summary>
        /// Applies each pending value that is set and leaves the committed value alone where it is
        /// null. For example, OffsetX 0 with OffsetXOver 2.5 ends as OffsetX 2.5 and OffsetXOver
        /// null. The string pairs are tested only for null, so an empty pending string still
        /// overwrites Name or CutCode.
        /// </summary>
        public virtual void FixChanges()
        {
            if ((this.NameOver is not null))
            {
                this.Name = this.NameOver;
            }

            if (this.OffsetXOver.HasValue)
            {
                this.OffsetX = this.OffsetXOver.Value;
            }

            if (this.OffsetYOver.HasValue)
            {
                this.OffsetY = this.OffsetYOver.Value;
            }

            if (this.OffsetZOver.HasValue)
            {
                this.OffsetZ = this.OffsetZOver.Value;
            }

            if (this.CutDistanceOver.HasValue)
            {
                this.CutDistance = this.CutDistanceOver.Value;
            }

            if (this.FiberRestartLengthOver.HasValue)
            {
                this.FiberRestartLength = this.FiberRestartLengthOver.Value;
            }

            if (this.HeatupSpeedOver.HasValue)
            {
                this.HeatupSpeed = this.HeatupSpeedOver.Value;
            }

            if (this.FanIndexOver.HasValue)
            {
                this.FanIndex = this.FanIndexOver.Value;
            }

            if (this.HasFanOver.HasValue)
            {
                this.HasFan = this.HasFanOver.Value;
            }

            if (this.CutCodeOver is not null)
            {
                this.CutCode = this.CutCodeOver;
            }

            if (this.NozzleContactRadiusOver.HasValue)
            {
                this.NozzleContactRadius = this.NozzleContactRadiusOver.Value;
            }

            if (this.NozzleContactRadiusExtendedOver.HasValue)
            {
                this.NozzleContactRadiusExtended = this.NozzleContactRadiusExtendedOver.Value;
            }

            // Must run after the copies; calling it first would null every pending value, and
            // nothing would be applied.
            this.ResetChanges();
        }

        /// <summary>
        /// Nulls all twelve pending values and never touches the committed ones.
        /// </summary>
        public virtual void ResetChanges()
        {
            this.NameOver = null;
            this.OffsetXOver = null;
            this.OffsetYOver = null;
            this.OffsetZOver = null;
            this.CutDistanceOver = null;
            this.FiberRestartLengthOver = null;
            this.HeatupSpeedOver = null;
            this.FanIndexOver = null;
            this.HasFanOver = null;
            this.CutCodeOver = null;
            this.NozzleContactRadiusOver = null;
            this.NozzleContactRadiusExtendedOver = null;
        }

        [ExcludeFromCodeCoverage]
        public static ExtruderC Create(Guid printerId)
        {
            // A new limits object is built on each call, and only the DefaultValue of each entry
            // is read.
            ExtruderCLimits settings = new ExtruderCLimits();

            // No "Over" property is set here, so the new extruder starts with no pending changes.
            return new(Guid.NewGuid())
            {
                PrinterId = printerId,
                Name = settings.Name.DefaultValue,
                OffsetX = settings.OffsetX.DefaultValue,
                OffsetY = settings.OffsetY.DefaultValue,
                OffsetZ = settings.OffsetZ.DefaultValue,
                CutDistance = settings.CutDistance.DefaultValue,
                FiberRestartLength = settings.FiberRestartLength.DefaultValue,
                HeatupSpeed = settings.HeatupSpeed.DefaultValue,
                FanIndex = settings.FanIndex.DefaultValue,
                HasFan = settings.HasFan.DefaultValue,
                CutCode = settings.CutCode.DefaultValue,
                NozzleContactRadius = settings.NozzleContactRadius.DefaultValue,
                NozzleContactRadiusExtended =
                    settings.NozzleContactRadiusExtended.DefaultValue
            };
        }

        /// <summary>
        /// Uses nameof so that renaming a property also updates this list. It names the same twelve
        /// pending properties that ResetChanges clears, in the same order, so a new setting pair
        /// must be added to both.
        /// </summary>
        public static readonly List<string> OverPropertyNames = new()
        {
            nameof(NameOver),
            nameof(OffsetXOver),
            nameof(OffsetYOver),
            nameof(OffsetZOver),
            nameof(CutDistanceOver),
            nameof(FiberRestartLengthOver),
            nameof(HeatupSpeedOver),
            nameof(FanIndexOver),
            nameof(HasFanOver),
            nameof(CutCodeOver),
            nameof(NozzleContactRadiusOver),
            nameof(NozzleContactRadiusExtendedOver)
        };
    }
}

/*
 * Keeps running totals of plastic and fiber used, split by printed entity type. The two public Add
 * methods pass the amount to the base class's single-argument overload and then to a routing
 * method, which adds it to exactly one protected accumulator. The two getters read those
 * accumulators back using the same flag checks in the same order. The two "WithoutHelpers" methods
 * subtract selected accumulators from the base totals. The priority order of the flag checks must
 * stay the same across the routing method and the getter for each material, or amounts will be
 * read back from a bucket other than the one they were written to.
 */
using Aura.Models.Enums;

namespace Aura.Models.Entities.PrintData
{
    public class EntityConsumption : Consumption
    {
        /// <summary>
        /// Per-entity accumulators, all starting at zero. Each one is incremented by exactly one
        /// branch of a routing method and returned by the matching branch of a getter. Being
        /// protected and virtual lets a subclass change how they are stored.
        /// </summary>
        protected virtual double IdlePlasticConsumption { get; set; }

        /// <summary>
        /// Fallback fiber bucket for any entity type that carries none of the fiber flags INSET_XF,
        /// INFILL_FIBER or FIBER_PREPARATION.
        /// </summary>
        protected virtual double IdleFiberConsumption { get; set; }

        protected virtual double Inset0Consumption { get; set; }

        protected virtual double MicroInfillConsumption { get; set; }

        protected virtual double InsetXPConsumption { get; set; }

        protected virtual double InfillSolidPlasticConsumption { get; set; }

        protected virtual double InfillCellularPlasticConsumption { get; set; }

        /// <summary>
        /// INSET_XF, INFILL_FIBER and FIBER_PREPARATION each have a plastic accumulator and a fiber
        /// accumulator, because a composite extrusion feeds both materials.
        /// </summary>
        protected virtual double InsetXFPlasticConsumption { get; set; }

        protected virtual double InsetXFFiberConsumption { get; set; }

        protected virtual double InfillCompositeFiberConsumption { get; set; }

        protected virtual double InfillCompositePlasticConsumption { get; set; }

        protected virtual double SupportThinConsumption { get; set; }

        protected virtual double SupportThickConsumption { get; set; }

        protected virtual double SupportInterfaceConsumption { get; set; }

        protected virtual double SkirtConsumption { get; set; }

        protected virtual double BrimConsumption { get; set; }

        protected virtual double WipeTowerConsumption { get; set; }

        protected virtual double OverhangMicroInfillConsumption { get; set; }

        protected virtual double OverhangSolidInfillConsumption { get; set; }

        protected virtual double FiberPreparationPlasticConsumption { get; set; }

        protected virtual double FiberPreparationFiberConsumption { get; set; }

        /// <summary>
        /// Holds the names of the protected accumulators and the two routing methods as string
        /// properties. nameof makes each value equal to its property name, for example
        /// "SkirtConsumption", so the strings follow the members if they are renamed.
        /// </summary>
        public static class PrivateClass
        {
            public static string AddPlasticToEntity { get; } = nameof(AddPlasticToEntity);

            public static string AddCompositeToEntity { get; } = nameof(AddCompositeToEntity);

            public static string IdlePlasticConsumption { get; } = nameof(IdlePlasticConsumption);

            public static string IdleFiberConsumption { get; } = nameof(IdleFiberConsumption);

            public static string Inset0Consumption { get; } = nameof(Inset0Consumption);

            public static string MicroInfillConsumption { get; } = nameof(MicroInfillConsumption);

            public static string InsetXPConsumption { get; } = nameof(InsetXPConsumption);

            public static string InfillSolidPlasticConsumption { get; } = nameof(InfillSolidPlasticConsumption);

            public static string InfillCellularPlasticConsumption { get; } = nameof(InfillCellularPlasticConsumption);

            public static string InsetXFPlasticConsumption { get; } = nameof(InsetXFPlasticConsumption);

            public static string InsetXFFiberConsumption { get; } = nameof(InsetXFFiberConsumption);

            public static string InfillCompositeFiberConsumption { get; } = nameof(InfillCompositeFiberConsumption);

            public static string InfillCompositePlasticConsumption { get; } =
                nameof(InfillCompositePlasticConsumption);

            public static string SupportThinConsumption { get; } = nameof(SupportThinConsumption);

            public static string SupportThickConsumption { get; } = nameof(SupportThickConsumption);

            public static string SupportInterfaceConsumption { get; } = nameof(SupportInterfaceConsumption);

            public static string SkirtConsumption { get; } = nameof(SkirtConsumption);

            public static string BrimConsumption { get; } = nameof(BrimConsumption);

            public static string WipeTowerConsumption { get; } = nameof(WipeTowerConsumption);

            public static string OverhangMicroInfillConsumption { get; } = nameof(OverhangMicroInfillConsumption);

            public static string OverhangSolidInfillConsumption { get; } = nameof(OverhangSolidInfillConsumption);

            public static string FiberPreparationPlasticConsumption { get; } = nameof(FiberPreparationPlasticConsumption);

            public static string FiberPreparationFiberConsumption { get; } = nameof(FiberPreparationFiberConsumption);
        }

        /// <summary>
        /// Add plastic and update the consumption amount for a particular entity
        /// </summary>
        /// <param name="delta">Amount of plastic</param>
        /// <param name="entityType">Printed entity</param>
        public virtual void AddExtrusionAmountPlastic(double delta, EntityType entityType)
        {
            // Calls the one-argument base overload first, so the overall count is updated before
            // the per-entity split.
            AddExtrusionAmountPlastic(delta);
            AddPlasticToEntity(delta, entityType);
        }

        /// <summary>
        /// Add fiber and update the consumption amount for a particular entity
        /// </summary>
        /// <param name="delta">Amount of fiber</param>
        /// <param name="entityType">Printed entity</param>
        public virtual void AddExtrusionAmountFiber(double delta, EntityType entityType)
        {
            // Same two-step update as for plastic, but the amount goes to the fiber accumulators.
            AddExtrusionAmountFiber(delta);
            AddCompositeToEntity(delta, entityType);
        }

        /// <summary>
        /// Adds plastic to concrete entity type property
        /// </summary>
        /// <param name="delta">Amount of plastic</param>
        /// <param name="entityType">Printed entity</param>
        protected virtual void AddPlasticToEntity(double delta, EntityType entityType)
        {
            // Checks run in a fixed priority order, and the first flag found wins. For example,
            // INSET0 | SKIRT adds only to Inset0Consumption, and SkirtConsumption is left
            // unchanged. Each early return makes sure a delta is never counted twice.
            if (entityType.HasFlag(EntityType.INSET0))
            {
                Inset0Consumption += delta;

                return;
            }

            if (entityType.HasFlag(EntityType.MICRO_INFILL_P))
            {
                MicroInfillConsumption += delta;

                return;
            }

            if (entityType.HasFlag(EntityType.INSET_XP))
            {
                InsetXPConsumption += delta;

                return;
            }

            if (entityType.HasFlag(EntityType.INFILL_SOLID_P))
            {
                InfillSolidPlasticConsumption += delta;

                return;
            }

            if (entityType.HasFlag(EntityType.INFILL_CELLULAR_P))
            {
                InfillCellularPlasticConsumption += delta;

                return;
            }

            if (entityType.HasFlag(EntityType.INSET_XF))
            {
                InsetXFPlasticConsumption += delta;

                return;
            }

            // INFILL_FIBER goes to the composite plastic bucket here, while AddCompositeToEntity
            // sends the fiber part of the same extrusion to InfillCompositeFiberConsumption.
            if (entityType.HasFlag(EntityType.INFILL_FIBER))
            {
                InfillCompositePlasticConsumption += delta;

                return;
            }

            if (entityType.HasFlag(EntityType.SUPPORT_THIN))
            {
                SupportThinConsumption += delta;

                return;
            }

            if (entityType.HasFlag(EntityType.SUPPORT_THICK))
            {
                SupportThickConsumption += delta;

                return;
            }

            if (entityType.HasFlag(EntityType.SUPPORT_INTERFACE))
            {
                SupportInterfaceConsumption += delta;

                return;
            }

            if (entityType.HasFlag(EntityType.SKIRT))
            {
                SkirtConsumption += delta;

                return;
            }

            if (entityType.HasFlag(EntityType.BRIM))
            {
                BrimConsumption += delta;

                return;
            }

            if (entityType.HasFlag(EntityType.WIPE_TOWER))
            {
                WipeTowerConsumption += delta;

                return;
            }

            if (entityType.HasFlag(EntityType.OVERHANG_MICRO_INFILL))
            {
                OverhangMicroInfillConsumption += delta;

                return;
            }

            if (entityType.HasFlag(EntityType.OVERHANG_SOLID_INFILL))
            {
                OverhangSolidInfillConsumption += delta;

                return;
            }

            if (entityType.HasFlag(EntityType.FIBER_PREPARATION))
            {
                FiberPreparationPlasticConsumption += delta;

                return;
            }

            // Reached only when none of the sixteen listed flags is set, so an unrecognised or
            // empty entity type still has its plastic counted.
            IdlePlasticConsumption += delta;
        }

        /// <summary>
        /// Add fiber to specific entity type property
        /// </summary>
        /// <param name="delta">Amount of fiber</param>
        /// <param name="entityType">Printed entity</param>
        protected virtual void AddCompositeToEntity(double delta, EntityType entityType)
        {
            // Only three fiber-bearing flags are checked. Any other entity type, support or skirt
            // for example, falls through to IdleFiberConsumption.
            if (entityType.HasFlag(EntityType.INSET_XF))
            {
                InsetXFFiberConsumption += delta;

                return;
            }

            if (entityType.HasFlag(EntityType.INFILL_FIBER))
            {
                InfillCompositeFiberConsumption += delta;

                return;
            }

            if (entityType.HasFlag(EntityType.FIBER_PREPARATION))
            {
                FiberPreparationFiberConsumption += delta;

                return;
            }

            // Fallback for fiber added under an entity type without a fiber flag.
            IdleFiberConsumption += delta;
        }

        /// <summary>
        /// Gets the consumption of plastic for a concrete entity type
        /// </summary>
        /// <param name="entityType">Printed entity</param>
        /// <returns>Amount of plastic</returns>
        public virtual double GetPlasticConsumptionByEntity(EntityType entityType)
        {
            // Uses the same order as AddPlasticToEntity. A combined flag value therefore reads the
            // bucket it was written to: INSET0 | SKIRT returns Inset0Consumption.
            if (entityType.HasFlag(EntityType.INSET0))
                return Inset0Consumption;

            if (entityType.HasFlag(EntityType.MICRO_INFILL_P))
                return MicroInfillConsumption;

            if (entityType.HasFlag(EntityType.INSET_XP))
                return InsetXPConsumption;

            if (entityType.HasFlag(EntityType.INFILL_SOLID_P))
                return InfillSolidPlasticConsumption;

            if (entityType.HasFlag(EntityType.INFILL_CELLULAR_P))
                return InfillCellularPlasticConsumption;

            if (entityType.HasFlag(EntityType.INSET_XF))
                return InsetXFPlasticConsumption;

            if (entityType.HasFlag(EntityType.INFILL_FIBER))
                return InfillCompositePlasticConsumption;

            if (entityType.HasFlag(EntityType.SUPPORT_THIN))
                return SupportThinConsumption;

            if (entityType.HasFlag(EntityType.SUPPORT_THICK))
                return SupportThickConsumption;

            if (entityType.HasFlag(EntityType.SUPPORT_INTERFACE))
                return SupportInterfaceConsumption;

            if (entityType.HasFlag(EntityType.SKIRT))
                return SkirtConsumption;

            if (entityType.HasFlag(EntityType.BRIM))
                return BrimConsumption;

            if (entityType.HasFlag(EntityType.WIPE_TOWER))
                return WipeTowerConsumption;

            if (entityType.HasFlag(EntityType.OVERHANG_MICRO_INFILL))
                return OverhangMicroInfillConsumption;

            if (entityType.HasFlag(EntityType.OVERHANG_SOLID_INFILL))
                return OverhangSolidInfillConsumption;

            if (entityType.HasFlag(EntityType.FIBER_PREPARATION))
                return FiberPreparationPlasticConsumption;

            // The default bucket shared by every unmatched type, so two different unmatched flag
            // values return the same total.
            return IdlePlasticConsumption;
        }

        /// <summary>
        /// Gets the consumption of fiber for a concrete entity type
        /// </summary>
        /// <param name="entityType">Printed entity</param>
        /// <returns>Amount of fiber</returns>
        public virtual double GetFiberConsumptionByEntity(EntityType entityType)
        {
            // Uses the same three checks, in the same order, as AddCompositeToEntity.
            if (entityType.HasFlag(EntityType.INSET_XF))
                return InsetXFFiberConsumption;

            if (entityType.HasFlag(EntityType.INFILL_FIBER))
                return InfillCompositeFiberConsumption;

            if (entityType.HasFlag(EntityType.FIBER_PREPARATION))
                return FiberPreparationFiberConsumption;

            return IdleFiberConsumption;
        }

        /// <summary>
        /// Gets the total consumption of plastic without the plastic used for supports, skirt, brim,
        /// wipe tower and the fiber preparation module
        /// </summary>
        /// <returns>Plastic amount</returns>
        public virtual double GetComsumptionPlasticWithoutHelpers()
        {
            // Subtracts the helper buckets from the base total. For example, a total of 100 with
            // thin support 5, skirt 2, brim 3 and all other helpers 0 gives 90. Overhang, idle and
            // model buckets are not subtracted, so they stay in the result.
            return TotalAmountPlastic - SupportThinConsumption - SupportThickConsumption -
                   SupportInterfaceConsumption - SkirtConsumption - BrimConsumption - WipeTowerConsumption -
                   FiberPreparationPlasticConsumption;
        }

        /// <summary>
        /// Gets the total comnsumtion of fiber without the fiber used the fiber preparation module
        /// </summary>
        /// <returns>Fiber amount</returns>
        public virtual double GetComsumptionFiberWithoutHelpers()
        {
            // Only the fiber preparation bucket is removed. For example, a total of 40 with 6 of
            // preparation fiber gives 34, and idle fiber stays in the result.
            return TotalAmountFiber - FiberPreparationFiberConsumption;
        }
    };
}

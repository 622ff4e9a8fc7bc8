/*
 * Adds a Compat extension that turns a CompositeSettings into a CompositeTotal. It reads the Total
 * of five plastic and five fiber settings into a fresh Composite entity. The other settings, such
 * as temperatures and speeds, are not carried over.
 */
using Aura.Models.Entities;
using Aura.Models.Entities.Total;

namespace SlicingEngine.Compat
{
    public static class CompositeTotalCompat
    {
        public static CompositeTotal Compat(this SettingsDB.Settings.CompositeSettings composite)
        {
            var c = Aura.Models.Entities.Composite.Create();

            c.PlasticName = composite.PlasticName.Total;
            c.PlasticDiameter = composite.PlasticDiameter.Total;
            c.PlasticDensity = composite.PlasticDensity.Total;
            c.PlasticSpoolWeight = composite.PlasticSpoolWeight.Total;
            c.PlasticCostPerSpool = composite.PlasticCostPerSpool.Total;

            c.FiberName = composite.FiberName.Total;
            c.FiberDiameter = composite.FiberDiameter.Total;
            c.LinearDensity = composite.LinearDensity.Total;
            c.FiberSpoolLength = composite.FiberSpoolLength.Total;
            c.CostPerSpool = composite.CostPerSpool.Total;

            // The entity is handed to CompositeTotal only after all ten values have been set.
            return new CompositeTotal(c);
        }
    }
}

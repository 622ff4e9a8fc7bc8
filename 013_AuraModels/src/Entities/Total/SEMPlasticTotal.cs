/*
 * Pairs one slot with a plastic extruder and a plastic material and presents them together as one
 * ISEMTotal, in the same way SEMCompositeTotal does for composites. Heat-up speed and fan data
 * come from the extruder. Temperatures, preheat, first-layer height, retraction, tool-change
 * length, cooling and chamber temperature come from the material. Nothing is cached; each getter
 * reads the wrapped object when called.
 */
using System.Diagnostics.CodeAnalysis;
using Aura.Models.DTO.Settings;
using Aura.Models.Entities.Project;
using Newtonsoft.Json;

namespace Aura.Models.Entities.Total
{
    public class SEMPlasticTotal : ISEMTotal
    {
        #region Fields
        private readonly Slot _slot;
        private readonly ExtruderPTotal _extruder;
        private readonly PlasticTotal _material;
        #endregion Fields

        public virtual Slot Slot => _slot;
        public virtual ExtruderPTotal Extruder => _extruder;
        public virtual PlasticTotal Material => _material;

        #region Properties
        /// <summary>
        /// Like the values below, this goes through the virtual Extruder and Material getters, so
        /// an override of either redirects every pass-through value.
        /// </summary>
        public virtual double HeatupSpeed => Extruder.HeatupSpeed;

        public virtual bool HasFan => Extruder.HasFan;
        public virtual int FanIndex => Extruder.FanIndex;

        public virtual double FirstLayersHeight => Material.FirstLayersHeight;
        public virtual int TemperatureOnFLs => Material.TemperatureOnFLs;
        public virtual int TemperaturePrint => Material.TemperaturePrint;
        public bool EnablePreheat => Material.EnablePreheat;
        public int TemperaturePreheat => Material.TemperaturePreheat;
        public int TemperatureWait => Material.TemperatureWait;
        public double ExtraLengthPOnToolChange => Material.ExtraLengthPOnToolChange;
        public double RetractionLengthOnTravel => Material.RetractionLengthOnTravel;
        public virtual bool EnablePrintCooling => Material.EnablePrintCooling;
        public virtual int ChamberTemperature => Material.ChamberTemperature;
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Protected, so only a subclass can build one without arguments; the fields then stay null
        /// and the pass-through properties need Extruder and Material overridden.
        /// </summary>
        protected SEMPlasticTotal()
        {
        }

        /// <summary>
        /// Stores the references as given, with no null checks; SettingsSetTotal later reads
        /// Slot.Index on each plastic pairing, so the slot must not be null.
        /// </summary>
        public SEMPlasticTotal(Slot slot, ExtruderPTotal extruder, PlasticTotal material) {
            _slot = slot;
            _extruder = extruder;
            _material = material;
        }
        #endregion Constructors
    }
}

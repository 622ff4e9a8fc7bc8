/*
 * Pairs one slot with a composite extruder and a composite material and presents them together as
 * one ISEMTotal. Heat-up speed and fan data come from the extruder. Temperatures, preheat,
 * first-layer height, retraction, tool-change length, cooling and chamber temperature come from
 * the material. Each getter reads the wrapped object when it is called, so nothing is cached here.
 */
using System.Diagnostics.CodeAnalysis;
using Aura.Models.DTO.Settings;
using Aura.Models.Entities.Project;
using Newtonsoft.Json;

namespace Aura.Models.Entities.Total
{
    public class SEMCompositeTotal : ISEMTotal
    {
        #region Fields
        private readonly Slot _slot;
        private readonly ExtruderCTotal _extruder;
        private readonly CompositeTotal _material;
        #endregion Fields

        public virtual Slot Slot => _slot;
        public virtual ExtruderCTotal Extruder => _extruder;
        public virtual CompositeTotal Material => _material;

        #region Properties
        /// <summary>
        /// The pass-through getters read the virtual Extruder and Material properties rather than
        /// the fields, so a subclass that overrides those properties changes every value below.
        /// </summary>
        public virtual double HeatupSpeed => Extruder.HeatupSpeed;

        public bool HasFan => Extruder.HasFan;
        public virtual int FanIndex => Extruder.FanIndex;

        public double FirstLayersHeight => Material.FirstLayersHeight;
        public int TemperatureOnFLs => Material.TemperatureOnFLs;
        public int TemperaturePrint => Material.TemperaturePrint;
        public bool EnablePreheat => Material.EnablePreheat;
        public int TemperaturePreheat => Material.TemperaturePreheat;
        public int TemperatureWait => Material.TemperatureWait;
        public double ExtraLengthPOnToolChange => Material.ExtraLengthPOnToolChange;
        public double RetractionLengthOnTravel => Material.RetractionLengthOnTravel;
        public bool EnablePrintCooling => Material.EnablePrintCooling;
        public virtual int ChamberTemperature => Material.ChamberTemperature;
        #endregion Properties


        #region Constructors
        /// <summary>
        /// Leaves all three fields null, so every pass-through property dereferences null unless a
        /// subclass overrides Extruder and Material.
        /// </summary>
        public SEMCompositeTotal()
        {
        }

        public SEMCompositeTotal(Slot slot, ExtruderCTotal extruder, CompositeTotal material) {
            _slot = slot;
            _extruder = extruder;
            _material = material;
        }
        #endregion Constructors
    }
}

/*
 * Records what one printed entity type used on one extruder: the extruder's slot and name, one
 * record per material, the entity's dimensions and a time value. One constructor builds the record
 * for a plastic-only extruder, another for a composite extruder. Both read the amounts from an
 * EntityConsumption, using the same flag-priority rules as its getters. A third constructor,
 * marked for Json.NET, rebuilds the object from serialized values.
 */
using System;
using System.Collections.Generic;
using Aura.Models.Entities.Total;
using Aura.Models.Enums;
using Newtonsoft.Json;

namespace Aura.Models.Entities.PrintData
{
    public class EntityPrintData
    {
        private readonly ExtruderPrintData _extruderData;

        /// <summary>
        /// The empty list here is what the two building constructors append to. The JSON
        /// constructor replaces it with the list it receives.
        /// </summary>
        private readonly List<MaterialPrintData> _materialData = new List<MaterialPrintData>();

        private readonly EntityTypeSize _entitySize;

        private readonly double _time;

        public ExtruderPrintData ExtruderData => _extruderData;

        /// <summary>
        /// Returns the stored list itself, so callers who add to or remove from it change this
        /// object's contents.
        /// </summary>
        public List<MaterialPrintData> MaterialDatas => _materialData;

        public EntityTypeSize EntitySize => _entitySize;

        public double Time => _time;

        [JsonConstructor]
        public EntityPrintData(ExtruderPrintData extruderData, List<MaterialPrintData> materialDatas,
            EntityTypeSize entitySize, double time)
        {
            _extruderData = extruderData;
            _time = time;
            _entitySize = entitySize;
            // The JSON list is stored as given. A null argument leaves MaterialDatas null rather
            // than empty.
            _materialData = materialDatas;
        }

        public EntityPrintData(EntityType entityType, PlasticTotal plastic, EntityConsumption consumption, int slotIndex,
            String extruderName, EntityTypeSize entitySize, double time)
        {
            _extruderData = new ExtruderPrintData(slotIndex, extruderName);

            // A plastic-only extruder produces a single PLASTIC record. Its amount comes from
            // GetPlasticConsumptionByEntity, so a combined flag reports only the highest-priority
            // bucket.
            var plasticPrintData = new MaterialPrintData(plastic.Name, MaterialType.PLASTIC,
                consumption.GetPlasticConsumptionByEntity(entityType), plastic.FilamentDiameter, plastic.Density,
                plastic.SpoolWeight, plastic.CostPerSpool);

            _time = time;
            _entitySize = entitySize;
            _materialData.Add(plasticPrintData);
        }

        public EntityPrintData(EntityType entityType, CompositeTotal composite, EntityConsumption consumption,
            int slotIndex, String extruderName, EntityTypeSize entitySize, double time)
        {
            _extruderData = new ExtruderPrintData(slotIndex, extruderName);

            // For fiber, linear density and spool length sit in the argument positions that
            // density and spool weight take for plastic.
            var fiberPrintData = new MaterialPrintData(composite.FiberName, MaterialType.FIBER,
                consumption.GetFiberConsumptionByEntity(entityType), composite.FiberDiameter,
                composite.LinearDensity, composite.FiberSpoolLength, composite.CostPerSpool);

            var plasticPrintData = new MaterialPrintData(composite.PlasticName, MaterialType.PLASTIC,
                consumption.GetPlasticConsumptionByEntity(entityType), composite.PlasticDiameter,
                composite.PlasticDensity, composite.PlasticSpoolWeight, composite.PlasticCostPerSpool);

            _time = time;
            _entitySize = entitySize;
            // Plastic is added before fiber, so in composite data the plastic record is at index 0
            // and the fiber record is at index 1.
            _materialData.Add(plasticPrintData);
            _materialData.Add(fiberPrintData);
        }
    }
}

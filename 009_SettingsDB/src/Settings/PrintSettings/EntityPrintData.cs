/*
 * Bundles what one printed entity used: the extruder slot and name, the material entries, a size
 * value and a time. The constructor turns the material settings and the consumption record into
 * MaterialPrintData entries, and each entry computes its own length, volume, mass and cost. Every
 * value is fixed once the object is built.
 */
using Aura.Models.Entities.PrintData;
using Aura.Models.Enums;
using System.Collections.Generic;
using SettingsDB.Enums;

namespace SettingsDB.Settings.PrintSettings
{
    public class EntityPrintData
    {
        private readonly ExtruderPrintData _extruderData;
        /// <summary>
        /// Holds no entry when the material is neither plastic nor composite, one entry for
        /// plastic, and two for composite, with plastic first and fiber second.
        /// </summary>
        private readonly List<MaterialPrintData> _materialDatas;
        private readonly EntityTypeSize _entitySize;
        private readonly double _time;

        public ExtruderPrintData ExtruderData
        {
            get { return _extruderData; }
        }

        public List<MaterialPrintData> MaterialDatas
        {
            get { return _materialDatas; }
        }

        public EntityTypeSize EntitySize
        {
            get { return _entitySize; }
        }

        public double Time
        {
            get { return _time; }
        }

        public EntityPrintData(EntityType entityType, IMaterial material, EntityConsumption consumption, int slotIndex, string extruderName, EntityTypeSize entitySize, double time)
        {
            _materialDatas = new List<MaterialPrintData>();
            _extruderData = new ExtruderPrintData(slotIndex, extruderName);

            // It Can Be composite or plastic
            if (material is PlasticSettings plastic)
            {
                // Plastic consumption for this entity type is priced with the plastic's filament
                // diameter, density, spool weight and spool cost.
                MaterialPrintData materialPrintData = new MaterialPrintData(plastic.Name.Total, MaterialType.PLASTIC, consumption.GetPlasticConsumptionByEntity(entityType), plastic.FilamentDiameter.Total, plastic.Density.Total, plastic.SpoolWeight.Total, plastic.CostPerSpool.Total);
                MaterialDatas.Add(materialPrintData);
            }
            else if (material is CompositeSettings composite)
            {
                MaterialPrintData materialPrintData = new MaterialPrintData(composite.PlasticName.Total, MaterialType.PLASTIC, consumption.GetPlasticConsumptionByEntity(entityType), composite.PlasticDiameter.Total, composite.PlasticDensity.Total, composite.PlasticSpoolWeight.Total, composite.PlasticCostPerSpool.Total);
                MaterialDatas.Add(materialPrintData);
                // The fiber entry passes the linear density as density and the fiber spool length
                // in the spool-weight argument; MaterialPrintData picks its mass and cost formulas
                // by MaterialType.FIBER.
                MaterialPrintData fiberData = new MaterialPrintData(composite.FiberName.Total, MaterialType.FIBER, consumption.GetFiberConsumptionByEntity(entityType), composite.FiberDiameter.Total, composite.LinearDensity.Total, composite.FiberSpoolLength.Total, composite.CostPerSpool.Total);
                MaterialDatas.Add(fiberData);
            }

            _entitySize = entitySize;
            _time = time;
        }
    }
}

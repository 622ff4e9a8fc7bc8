using System;
using Newtonsoft.Json;

namespace Aura.Models.Entities.Project;

/// <summary>
/// Slot, Extruder and Material settings used to create print commands
/// </summary>
public class SlotExtruderMaterial
{
    /// <summary>
    /// Identifier of SlotExtruderMaterial
    /// </summary>
    public Guid Id { get; }

    /// <summary>
    /// Identifier of slot on the printer
    /// </summary>
    public Guid SlotId { get; }
    
    /// <summary>
    /// Identifier of composite extruder which is installed into the printer slot
    /// </summary>
    public Guid? ExtruderCId { get; }
    
    /// <summary>
    /// Identifier of plastic extruder which is installed into the printer slot
    /// </summary>
    public Guid? ExtruderPId { get; }
    
    /// <summary>
    /// Identifier of plastic for extruder
    /// </summary>
    public Guid? PlasticId { get; }
    
    /// <summary>
    /// Identifier of composite material for extruder
    /// </summary>
    public Guid? CompositeId { get; }
    
    /// <summary>
    /// SlotExtruderMaterial constructor
    /// </summary>
    /// <param name="id">Identifier of SlotExtruderMaterial</param>
    /// <param name="slotId">Identifier of slot on the printer</param>
    /// <param name="extruderCId">Identifier of composite extruder which is installed into the printer slot</param>
    /// <param name="extruderPId">Identifier of plastic extruder which is installed into the printer slot</param>
    /// <param name="plasticId">Identifier of plastic for extruder</param>
    /// <param name="compositeId">Identifier of composite material for extruder</param>
    [JsonConstructor]
    public SlotExtruderMaterial(Guid id, Guid slotId, Guid? extruderCId, Guid? extruderPId, Guid? plasticId, Guid? compositeId)
    {
        // Only SlotId is required; each extruder and material id may be null, so a slot can hold a
        // composite extruder, a plastic extruder, both or neither. No check ties PlasticId to
        // ExtruderPId or CompositeId to ExtruderCId. Deserialization binds JSON properties through
        // these parameter names.
        Id = id;
        SlotId = slotId;
        ExtruderCId = extruderCId;
        ExtruderPId = extruderPId;
        PlasticId = plasticId;
        CompositeId = compositeId;
    }
}

/*
 * Serializable summary of a slot: its slicing type, its extruder data and the materials it used.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Aura.Models.Enums;
using Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland;

namespace Aura.Models.Entities.PrintData
{
  public class SlotPrintData
  {
    public SlotSlicingType Type { get; private set; }

    public ExtruderPrintData Extruder { get; private set; }

    public List<MaterialPrintData> Materials { get; private set; }

    [JsonConstructor]
    public SlotPrintData(SlotSlicingType type, ExtruderPrintData extruder, List<MaterialPrintData> materials)
    {
      Type = type;
      Extruder = extruder;
      // The list is kept by reference, not copied, so later changes the caller makes to it show
      // through Materials.
      Materials = materials;
    }
  }
}

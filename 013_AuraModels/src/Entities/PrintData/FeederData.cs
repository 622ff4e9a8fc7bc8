/*
 * Immutable record pairing a slot index with a feeder type; SlotData creates one for each feeder
 * its slot needs.
 */
using System;
using Newtonsoft.Json;
using Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland;
using Aura.Models.Enums;

namespace Aura.Models.Entities.PrintData
{
  public class FeederData
  {
    private readonly FeederType _type;
    public FeederType Type => _type;

    private readonly int _index;
    public int Index => _index;

    /// <summary>
    /// Leaves Index at 0 and Type at its enum default.
    /// </summary>
    protected FeederData()
    {

    }

    public FeederData(int index, FeederType feederType)
    {
      _index = index;
      _type = feederType;
    }
  }
}

/*
 * Holds a fan's index and its current power percentage, which changes only through
 * UpdateFanPercent or a subclass.
 */
using System;
using Newtonsoft.Json;
using Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland;
using Aura.Models.Enums;

namespace Aura.Models.Entities.PrintData
{
  public class FanData
  {
    public FanData()
    {
    }

    private readonly int _index;
    public virtual int Index => _index;

    private int _powerPercent;
    public virtual int PowerPercent { get { return _powerPercent; } protected set { _powerPercent = value; } }

    public FanData(int index)
    {
      _index = index;
    }

    public void UpdateFanPercent(int percent)
    {
      // The value is stored as given, with no clamp to 0–100.
      PowerPercent = percent;
    }

  }
}

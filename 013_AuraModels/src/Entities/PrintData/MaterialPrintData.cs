/*
 * Summarises one material's usage, either restored as stored from JSON or derived from raw
 * consumption, filament diameter, density and spool figures.
 */
using System;
using Newtonsoft.Json;
using Aura.Models.Enums;
using Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland;

namespace Aura.Models.Entities.PrintData
{
  public class MaterialPrintData
  {
    private readonly MaterialType _materialType;
    public MaterialType MaterialType => _materialType;

    private readonly string _name;
    public string Name => _name;

    private readonly double _length;           // в метрах
    public double Length => _length;

    private readonly double _volume;
    public double Volume => _volume;
    
    private readonly double _mass;             // в граммах
    public double Mass => _mass;
    
    private readonly double _cost;
    public double Cost => _cost;

    /// <summary>
    /// Newtonsoft uses this constructor when deserializing, so stored totals are kept rather than
    /// recomputed.
    /// </summary>
    [JsonConstructor]
    public MaterialPrintData(MaterialType materialType, string name, double length, double volume, double mass, double cost)
    {
      _materialType = materialType;
      _name = name;
      _length = length;
      _volume = volume;
      _mass = mass;
      _cost = cost;
    }

    public MaterialPrintData(string name, MaterialType materialType, double consumption, double diameter, double density, double spoolWeightOrLength, double costPerSpool)
    {
      _name = name;

      double area = Math.Pow(diameter / 2, 2) * Math.PI;

      _materialType = materialType;

      _length = consumption / 1000;
      // With diameter 1.75 the area is about 2.405, so consumption 10000 gives a volume of 24.1
      // (from 24.053) and, at density 1.24, a plastic mass of 29.8.
      _volume = Math.Round(area * consumption / 1000, 1);

      // Any material type other than PLASTIC or FIBER leaves both mass and cost at 0.
      if (this.MaterialType == MaterialType.PLASTIC)
      {
        _mass = Math.Round((density * area * consumption / 1000), 1);
      }
      else if (this.MaterialType == MaterialType.FIBER)
      {
        _mass = Math.Round(((consumption / 1000000) * density), 1);
      }

      // Mass must be set first, because the plastic cost divides the already rounded Mass by the
      // spool weight, e.g. 29.8 / 1000 * 20 = 0.596. A zero spool figure gives Infinity or NaN,
      // not an exception.
      if (this.MaterialType == MaterialType.PLASTIC)
      {
        _cost = Mass / spoolWeightOrLength * costPerSpool;
      }
      else if (this.MaterialType == MaterialType.FIBER)
      {
        _cost = Math.Round((consumption * costPerSpool / spoolWeightOrLength / 1000000), 3);
      }
    }
  }
}

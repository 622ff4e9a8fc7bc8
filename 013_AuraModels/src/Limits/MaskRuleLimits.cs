/*
 * Holds the settings of one mask rule, each as its own ValueInfo or ValueInfoLimit object tagged
 * with the Edition flags it belongs to. Property initializers run for every new MaskRuleLimits, so
 * each instance gets fresh wrapper objects, and changing one instance's settings leaves every
 * other instance untouched. The public setters let callers replace a whole wrapper object rather
 * than only the value inside it.
 */
using System.Xml.Serialization;
using Aura.Models.Enums;
using Edition = LM.Enums.Edition;
using g3;
using MSClipper = MSClipperLib;
using Newtonsoft.Json;

namespace Aura.Models.Limits
{
  /// <summary>
  /// The class has no methods, so whatever checking or lookup these settings get comes from the
  /// ValueInfo and ValueInfoLimit types it creates.
  /// </summary>
  public class MaskRuleLimits
  {
    /// <summary>
    /// The enum is written with its global:: path because inside this class the bare name MaskType
    /// resolves to this property, not to the enum type.
    /// </summary>
    public ValueInfo<MaskType> MaskType { get; set; } =
      new ValueInfo<MaskType>(Edition.NEAT | Edition.EXT | Edition.OPEN,
        global::Aura.Models.Enums.MaskType.INTERNAL_MASK);
    
    public ValueInfoLimit<int> InfillSBottomTopLayerCount { get; set; } =
      new ValueInfoLimit<int>(Edition.EXT | Edition.OPEN, 3, 0, 10000);
    
    /// <summary>
    /// Only Edition.OPEN is passed here, the one single-flag set in this class; every other
    /// property combines two or three Edition flags with bitwise OR.
    /// </summary>
    public ValueInfoLimit<int> Inset0Count { get; set; } =
      new ValueInfoLimit<int>(Edition.OPEN, 1, 0, 10000);
    
    public ValueInfoLimit<int> InsetXPCount { get; set; } =
      new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 1, 0, 10000);
    
    public ValueInfo<bool> GenerateFiberPerimeters { get; set; } =
      new ValueInfo<bool>(Edition.NEAT | Edition.EXT | Edition.OPEN, false);
    
    public ValueInfoLimit<int> InsetFOuterCount { get; set; } =
      new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 2, 0, 10000);
    
    public ValueInfoLimit<int> InsetFInnerCount { get; set; } =
      new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 2, 0, 10000);
    
    /// <summary>
    /// Like the other EXT | OPEN properties, this pair leaves Edition.NEAT out of its flag set
    /// while the plain fiber inset counts above include it.
    /// </summary>
    public ValueInfoLimit<int> InsetXPOuterWithFiberCount { get; set; } =
      new ValueInfoLimit<int>(Edition.EXT | Edition.OPEN, 1, 0, 10000);
    
    public ValueInfoLimit<int> InsetXPInnerWithFiberCount { get; set; } =
      new ValueInfoLimit<int>(Edition.EXT | Edition.OPEN, 1, 0, 10000);
    
    public ValueInfo<bool> GenerateFiberInfill { get; set; } =
      new ValueInfo<bool>(Edition.EXT | Edition.OPEN, false);
    
    public ValueInfo<FiberInfillType> InfillFType { get; set; } =
      new ValueInfo<FiberInfillType>(Edition.NEAT | Edition.EXT | Edition.OPEN,
        FiberInfillType.CELLULAR_ISOGRID);
    
    public ValueInfoLimit<int> InfillFRhombicFillDensity { get; set; } =
      new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 30, 0, 100);

    public ValueInfoLimit<int> InfillFRhombicFirstRibAngle { get; set; } =
      new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 0, 0, 180);

    public ValueInfoLimit<int> InfillFRhombicSecondRibAngle { get; set; } =
      new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 90, 0, 180);

    public ValueInfoLimit<int> InfillFAnisogridFillDensity { get; set; } =
      new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 30, 0, 100);

    public ValueInfoLimit<int> InfillFAnisogridFillAngle { get; set; } =
      new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 0, 0, 180);

    /// <summary>
    /// The ribs angles pass 30, 5 and 170, where the neighbouring fill angles pass 0, 0 and 180.
    /// </summary>
    public ValueInfoLimit<int> InfillFAnisogridRibsAngle { get; set; } =
      new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 30, 5, 170);

    public ValueInfoLimit<int> InfillFIsogridFillDensity { get; set; } =
      new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 30, 0, 100);

    public ValueInfoLimit<int> InfillFIsogridFillAngle { get; set; } =
      new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 0, 0, 180);

    public ValueInfoLimit<int> InfillFTetragridFillDensity { get; set; } =
      new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 30, 0, 80);

    public ValueInfoLimit<int> InfillFTetragridFillAngle { get; set; } =
      new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 0, 0, 180);

    public ValueInfoLimit<int> InfillFTetragridRibsAngle { get; set; } =
      new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 30, 5, 170);
    
    /// <summary>
    /// The side angle passes 60, 10 and 89, so every number it is given stays below 90.
    /// </summary>
    public ValueInfoLimit<int> InfillFTetragridSideAngle { get; set; } =
      new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 60, 10, 89);

    /// <summary>
    /// The literal holds three comma-separated number pairs joined by question marks.
    /// </summary>
    public ValueInfo<string> InfillFSolidAngleList { get; set; } =
      new ValueInfo<string>(Edition.NEAT | Edition.EXT | Edition.OPEN, "90,0?90,120?90,240");
    
    public ValueInfoLimit<int> InfillPCellularFillDensity { get; set; } =
      new ValueInfoLimit<int>(Edition.NEAT | Edition.EXT | Edition.OPEN, 50, 0, 100);
    
    public ValueInfo<InfillType> InfillPCellularFillType { get; set; } =
      new ValueInfo<InfillType>(Edition.EXT | Edition.OPEN, global::Aura.Models.Enums.InfillType.GRID);
    
    /// <summary>
    /// The cellular fill angle and its step are the only double-typed limits here, so they take
    /// fractional angles, while every other numeric limit takes int.
    /// </summary>
    public ValueInfoLimit<double> InfillPCellularFillAngle { get; set; } =
      new ValueInfoLimit<double>(Edition.EXT | Edition.OPEN, 0, 0, 360);
    
    /// <summary>
    /// The step is the only property whose literal arguments include a negative number, -360.
    /// </summary>
    public ValueInfoLimit<double> InfillPCellularFillAngleStep { get; set; } =
      new ValueInfoLimit<double>(Edition.EXT | Edition.OPEN, 0, -360, 360);
  }
}

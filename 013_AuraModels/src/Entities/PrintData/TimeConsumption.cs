/*
 * Accumulates time for each kind of printed entity. Each call to AddTimeConsumption adds its delta
 * to the running total and to exactly one category, so the category sums match TotalAmountTime
 * apart from floating-point rounding. Every setter is protected, so code outside the class and its
 * subclasses can change these values only through that method. Time whose entity type carries none
 * of the listed flags is counted as idle.
 */
using Newtonsoft.Json;
using Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland;
using Aura.Models.Enums;

namespace Aura.Models.Entities.PrintData
{
  public class TimeConsumption
  {
    #region Fields
    /// <summary>
    /// Receives time for entity types that carry none of the flags checked in AddTimeConsumption.
    /// </summary>
    private double _idleConsumption;
    public virtual double IdleConsumption
    {
      get { return _idleConsumption; }
      protected set { _idleConsumption = value; }
    }

    /// <summary>
    /// INSET0 is checked first, so any type carrying it lands here whatever other flags it has.
    /// </summary>
    private double _inset0Consumption;
    public virtual double Inset0Consumption
    {
      get { return _inset0Consumption; }
      protected set { _inset0Consumption = value; }
    }

    /// <summary>
    /// Credited for the MICRO_INFILL_P flag, and only when INSET0 is absent.
    /// </summary>
    private double _microInfillConsumption;
    public virtual double MicroInfillConsumption
    {
      get { return _microInfillConsumption; }
      protected set { _microInfillConsumption = value; }
    }

    private double _insetXPConsumption;
    public virtual double InsetXPConsumption
    {
      get { return _insetXPConsumption; }
      protected set { _insetXPConsumption = value; }
    }

    private double _infillSolidPlasticConsumption;
    public virtual double InfillSolidPlasticConsumption
    {
      get { return _infillSolidPlasticConsumption; }
      protected set { _infillSolidPlasticConsumption = value; }
    }

    private double _infillCellularPlasticConsumption;
    public virtual double InfillCellularPlasticConsumption
    {
      get { return _infillCellularPlasticConsumption; }
      protected set { _infillCellularPlasticConsumption = value; }
    }

    private double _insetXFConsumption;
    public virtual double InsetXFConsumption
    {
      get { return _insetXFConsumption; }
      protected set { _insetXFConsumption = value; }
    }

    /// <summary>
    /// Credited for the INFILL_FIBER flag when no earlier flag in the chain matches.
    /// </summary>
    private double _infillCompositeConsumption;
    public virtual double InfillCompositeConsumption
    {
      get { return _infillCompositeConsumption; }
      protected set { _infillCompositeConsumption = value; }
    }

    /// <summary>
    /// The support categories come after all the model categories in the chain, so a type flagged
    /// as both support and infill counts as infill.
    /// </summary>
    private double _supportThinConsumption;
    public virtual double SupportThinConsumption
    {
      get { return _supportThinConsumption; }
      protected set { _supportThinConsumption = value; }
    }

    private double _supportThickConsumption;
    public virtual double SupportThickConsumption
    {
      get { return _supportThickConsumption; }
      protected set { _supportThickConsumption = value; }
    }

    private double _supportInterfaceConsumption;
    public virtual double SupportInterfaceConsumption
    {
      get { return _supportInterfaceConsumption; }
      protected set { _supportInterfaceConsumption = value; }
    }

    private double _skirtConsumption;
    public virtual double SkirtConsumption
    {
      get { return _skirtConsumption; }
      protected set { _skirtConsumption = value; }
    }

    private double _brimConsumption;
    public virtual double BrimConsumption
    {
      get { return _brimConsumption; }
      protected set { _brimConsumption = value; }
    }

    private double _wipeTowerConsumption;
    public virtual double WipeTowerConsumption
    {
      get { return _wipeTowerConsumption; }
      protected set { _wipeTowerConsumption = value; }
    }

    /// <summary>
    /// Checked late in the chain, so an overhang type that also carries an infill or inset flag is
    /// credited to that category instead.
    /// </summary>
    private double _overhangMicroInfillConsumption;
    public virtual double OverhangMicroInfillConsumption
    {
      get { return _overhangMicroInfillConsumption; }
      protected set { _overhangMicroInfillConsumption = value; }
    }

    private double _overhangSolidInfillConsumption;
    public virtual double OverhangSolidInfillConsumption
    {
      get { return _overhangSolidInfillConsumption; }
      protected set { _overhangSolidInfillConsumption = value; }
    }

    /// <summary>
    /// This is the last flag checked before falling back to idle, so it receives time only when
    /// none of the other flags is present.
    /// </summary>
    private double _fiberPreparationConsumption;
    public virtual double FiberPreparationConsumption
    {
      get { return _fiberPreparationConsumption; }
      protected set { _fiberPreparationConsumption = value; }
    }

    /// <summary>
    /// Grows on every AddTimeConsumption call, whatever the entity type, so it includes idle time.
    /// </summary>
    private double _totalAmountTime;
    public virtual double TotalAmountTime
    {
      get { return _totalAmountTime; }
      protected set { _totalAmountTime = value; }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Deltas are added as given, so a negative delta lowers both the total and the matched
    /// category.
    /// </summary>
    public void AddTimeConsumption(double delta, EntityType entityType)
    {
      TotalAmountTime += delta;

      // EntityType is tested as a set of flags, and only the first matching flag in this chain is
      // credited. The order therefore decides where combined types land: a value with both INSET0
      // and SKIRT set counts only toward Inset0Consumption. Reordering the branches moves time
      // between categories.
      if (entityType.HasFlag(EntityType.INSET0))
        Inset0Consumption += delta;
      else if (entityType.HasFlag(EntityType.MICRO_INFILL_P))
        MicroInfillConsumption += delta;
      else if (entityType.HasFlag(EntityType.INSET_XP))
        InsetXPConsumption += delta;
      else if (entityType.HasFlag(EntityType.INFILL_SOLID_P))
        InfillSolidPlasticConsumption += delta;
      else if (entityType.HasFlag(EntityType.INFILL_CELLULAR_P))
        InfillCellularPlasticConsumption += delta;
      else if (entityType.HasFlag(EntityType.INSET_XF))
        InsetXFConsumption += delta;
      else if (entityType.HasFlag(EntityType.INFILL_FIBER))
        InfillCompositeConsumption += delta;
      else if (entityType.HasFlag(EntityType.SUPPORT_THIN))
        SupportThinConsumption += delta;
      else if (entityType.HasFlag(EntityType.SUPPORT_THICK))
        SupportThickConsumption += delta;
      else if (entityType.HasFlag(EntityType.SUPPORT_INTERFACE))
        SupportInterfaceConsumption += delta;
      else if (entityType.HasFlag(EntityType.SKIRT))
        SkirtConsumption += delta;
      else if (entityType.HasFlag(EntityType.BRIM))
        BrimConsumption += delta;
      else if (entityType.HasFlag(EntityType.WIPE_TOWER))
        WipeTowerConsumption += delta;
      else if (entityType.HasFlag(EntityType.OVERHANG_MICRO_INFILL))
        OverhangMicroInfillConsumption += delta;
      else if (entityType.HasFlag(EntityType.OVERHANG_SOLID_INFILL))
        OverhangSolidInfillConsumption += delta;
      else if (entityType.HasFlag(EntityType.FIBER_PREPARATION))
        FiberPreparationConsumption += delta;
      else
        IdleConsumption += delta;
    }
    #endregion
  }
}

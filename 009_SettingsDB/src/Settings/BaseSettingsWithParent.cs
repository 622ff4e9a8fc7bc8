using Newtonsoft.Json;
using System;
using System.Data;

namespace SettingsDB.Settings
{
  /// <summary>
  /// Base-class for settings referencing a parent settings of type TParent (for a specific use-case). E.g.: PrintProcedure -> PrintMachine
  /// </summary>
  /// <typeparam name="TParent">Corresponding type of the parent for a specific "inherited" settings</typeparam>
  public abstract class BaseSettingsWithParent<TParent> : BaseSettings, IBaseSettingsWithParent
    where TParent : IBaseSettings
  {
    #region Backing fields and Properties
    /// <summary>
    /// Identifier of settings. E.g.: PrintMachineGuid in PrintProcedureSettings
    /// </summary>
    protected Guid _parentGuid;

    /// <summary>
    /// Identifier of settings. E.g.: PrintMachineGuid in PrintProcedureSettings
    /// </summary>
    [JsonIgnore]
    public abstract Guid ParentGUID { get; set; }
    #endregion

    #region Public methods
    /// <summary>
    /// Checks if another settings is the parent of this settings
    /// </summary>
    /// <param name="parent">Possible parent of this settings</param>
    /// <returns>True if the settings is parent, else false</returns>
    public bool IsChildOf(TParent parent)
    {
      // A temp child only matches a temp parent and a stored child only a stored parent, even when
      // the GUIDs agree.
      return ParentGUID == parent.GUID && parent.IsTemp == IsTemp;
    }
    #endregion

    #region Ctors
    /// <summary>
    /// Ctor for specific parent
    /// </summary>
    /// <param name="parentGuid">Parent guid (type must match to ParentGUID-Property in the class)</param>
    /// <param name="isTemp">True if the settings should be used as temp settings. E.g.: Data is not yet passed to the SettingsDB</param>
    public BaseSettingsWithParent(Guid parentGuid, bool isTemp) : base(isTemp)
    {
      // ParentGUID is abstract, so this calls the derived class's setter before the derived
      // constructor body has run; that setter must not rely on fields the derived constructor
      // initialises.
      ParentGUID = parentGuid;
    }

    /// <summary>
    /// Deserialisation ctor (from database): Used only to force deserialisation to work base class
    /// </summary>
    /// <param name="row">Database row of a specific settings</param>
    public BaseSettingsWithParent(DataRow row) : base(row)
    {
    }

    /// <summary>
    /// Copy ctor:
    /// </summary>
    /// <param name="settings">Settings to copy all data from</param>
    public BaseSettingsWithParent(BaseSettingsWithParent<TParent> settings) : base(settings)
    {
    }

    /// <summary>
    /// Deserialisation ctor (from file): Used only to force deserialisation to work base class.
    /// </summary>
    public BaseSettingsWithParent() : base()
    {
    }
    #endregion

    #region Fill, Equal and Sync methods
    /// <summary>
    /// Compare this settings to another compatible settings.
    /// </summary>
    /// <param name="obj">Object to compare to, must be a compatible settings of same type)</param>
    /// <returns>true if both settings are equal; false if one setting value does not match</returns>
    public override bool EqualsWithoutTemp(object obj)
    {
      // The base check compares the runtime types first, so the cast below only runs on an object
      // of the same type. The parent GUID is compared separately because ParentGUID is JsonIgnore
      // and may carry no DataName attribute.
      if (base.EqualsWithoutTemp(obj))
        return ((BaseSettingsWithParent<TParent>)obj).ParentGUID.Equals(ParentGUID);

      return false;
    }
    #endregion
  }
}

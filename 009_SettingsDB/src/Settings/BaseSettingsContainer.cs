using Newtonsoft.Json;
using SettingsDB.Attributes;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace SettingsDB.Settings
{
  /// <summary>
  /// This base class is used to store settings in a container object instead of save it on each setting toggle/set
  /// </summary>
  public abstract class BaseSettingsContainer : IBaseSettings, INotifyPropertyChanged
  {
    #region  IBaseSettings interface properties and methods
    /// <summary>
    /// GUID of settings out of database. Only way to store any settings. Used as Primary Key in database.
    /// </summary>
    [Key]
    [DataName("GUID")]
    public Guid GUID
    {
      get { return _guid; }
      protected set
      {
        if (_guid == value) return;
        _guid = value;
        OnPropertyChanged();
      }
    }
    private Guid _guid;

    /// <summary>
    /// Used to set the GUID. Only way to change the GUID of a settings
    /// </summary>
    /// <param name="guid">GUID to set.</param>
    public void SetGuid(Guid guid)
    {
      GUID = guid;
    }

    /// <summary>
    /// A setting can be used as a temp setting (e.g. / containing edited carbon data)s. 
    /// Temp settings are readonly. 
    /// You need to clone a "real" setting to a temp setting to edit it. 
    /// After editing you can discard or sync a temp setting with the real setting.
    /// </summary>
    [JsonIgnore]
    public bool IsTemp
    {
      get { return _isTemp; }
      set
      {
        if (_isTemp == value) return;
        _isTemp = value;
        OnPropertyChanged();
      }
    }
    private bool _isTemp;
    #endregion

    #region Ctor
    /// <summary>
    /// Ctor to set specific settings
    /// </summary>
    /// <param name="isTemp">Temp setting or not</param>
    public BaseSettingsContainer(bool isTemp)
    {
      // IsTemp is set before the defaults so that property-changed handlers fired during the reset
      // already see the temp state.
      IsTemp = isTemp;
      SetDefaultValues();
      // The GUID is assigned after SetDefaultValues, so a fresh record always gets a new
      // identifier no matter what the reset did.
      GUID = Guid.NewGuid();
    }

    /// <summary>
    /// Ctor to force serialisation/deserialisation to work properly.
    /// </summary>
    protected BaseSettingsContainer()
    {
    }

    /// <summary>
    /// Sets all known DataName-Attribute used properties to their default values
    /// </summary>
    protected void SetDefaultValues()
    {
      // Only properties carrying a DataName attribute are reset; the key property is skipped so
      // the GUID set afterwards in the constructor is the only value it gets. A value-type
      // property such as a non-nullable bool or Guid would make SetValue with null throw, so such
      // fields must be nullable.
      var properties = GetType().GetProperties().Where(e => e.GetCustomAttributes(typeof(DataNameAttribute), true).Any()).ToList();
      foreach (var p in properties)
      {
        var id = (p.GetCustomAttribute(typeof(DataNameAttribute)) as DataNameAttribute)?.Value;
        var guid = p.GetCustomAttribute(typeof(KeyAttribute)) as KeyAttribute;
        if (id != null && guid == null)
          p.SetValue(this, null);
      }
    }
    #endregion

    #region Database Interaction
    /// <summary>
    /// Interface for database interaction. Used to create a settings out of a database row.
    /// </summary>
    /// <param name="row"></param>
    public BaseSettingsContainer(DataRow row)
    {
      FillFromDatabaseRow(row);
    }

    /// <summary>
    /// Fills all DataName-Attribute used properties out of the given database row
    /// </summary>
    /// <param name="row"></param>
    private void FillFromDatabaseRow(DataRow row)
    {
      var properties = GetType().GetProperties().Where(e => e.GetCustomAttributes(typeof(DataNameAttribute), true).Any()).ToList();
      foreach (var p in properties)
      {

        var id = (p.GetCustomAttribute(typeof(DataNameAttribute)) as DataNameAttribute)?.Value;
        if (id != null)
        {
          // Every DataName value must exist as a column in the row, or the indexer throws; a
          // DBNull cell always becomes null on the property.
          switch (row[id])
          {
            case DBNull _:
              p.SetValue(this, null);
              break;
            default:
              // Guid columns may arrive as text, so they are parsed; a value that is not a valid
              // Guid string makes Guid.Parse throw.
              if (p.PropertyType == typeof(Guid) || p.PropertyType == typeof(Guid?))
                p.SetValue(this, Guid.Parse(row[id].ToString()));
              else
                p.SetValue(this, row[id]);
              break;
          }
        }
      }
    }
    #endregion

    #region Fill, Equal and Sync methods
    /// <summary>
    /// Fills the data based on the given settings
    /// </summary>
    /// <param name="settings">Settings to copy the data out of</param>
    public void FillFrom(IBaseSettings settings)
    {
      // Only properties marked with ForeignKey are copied; the GUID, IsTemp and all other fields
      // of this record stay unchanged. The source must have these same properties, since the
      // reflected getters of this type are used on it.
      var properties = GetType().GetProperties().Where(e => e.GetCustomAttributes(typeof(ForeignKeyAttribute), true).Any()).ToList();
      foreach (var p in properties)
      {
        var secondVal = p.GetValue(settings);
        p.SetValue(this, secondVal);
      }
      // Update the dependency properties (since this is a complete container object, no external setter will be fired
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(""));
    }

    /// <summary>
    /// Proxy for EqualsWithoutTemp which additionally checks if the IsTemp is equal
    /// </summary>
    /// <param name="obj">The setting to compare to</param>
    /// <returns>true if both settings are equal, else false</returns>
    public override bool Equals(object obj)
    {
      if (!EqualsWithoutTemp(obj))
        return false;

      // The cast is safe here because EqualsWithoutTemp has already confirmed both objects have
      // the same runtime type.
      return _isTemp == ((BaseSettingsContainer)obj).IsTemp;
    }

    /// <summary>
    /// Checks if the two given objects containing the same data
    /// </summary>
    /// <param name="obj">The setting to compare to</param>
    /// <returns>Ture if both settings are containing the same data, else false</returns>
    public virtual bool EqualsWithoutTemp(object obj)
    {
      if (obj == null)
        return false;
      if (ReferenceEquals(this, obj))
        return true;
      if (obj.GetType() != GetType())
        return false;

      var securableSettingsMembers = GetType().GetProperties().Where(e => e.GetCustomAttributes(typeof(DataNameAttribute), true).Any()).ToList();
      foreach (var securableSettingMember in securableSettingsMembers)
      {
        var name = (securableSettingMember.GetCustomAttribute(typeof(DataNameAttribute)) as DataNameAttribute)?.Value;
        if (name != null)
        {
          var thisVal = securableSettingMember.GetValue(this);
          var otherVal = securableSettingMember.GetValue(obj);

          // check if key is the same
          if (securableSettingMember.GetCustomAttribute(typeof(KeyAttribute)) != null)
          {
            // The key property is assumed to be a non-nullable Guid; the cast would throw for any
            // other type.
            if ((Guid)thisVal != (Guid)otherVal)
              return false;
            continue;
          }
          // check if Guid is the same test if ids are the same
          if (thisVal is Guid thisId && otherVal is Guid otherId)
          {
            if (thisId != otherId)
              return false;
            continue;
          }
          // check if foreign key of both objects matches (is the same)
          if (securableSettingMember.GetCustomAttribute(typeof(ForeignKeyAttribute)) != null)
          {
            // Two null foreign keys count as equal, one null and one set count as different.
            if (thisVal == null && otherVal == null)
              continue;

            if (thisVal != null && otherVal != null)
            {
              // The cast assumes foreign keys are Guid or nullable Guid values.
              if (((Guid?)thisVal).Value == ((Guid?)otherVal).Value)
                continue;
            }
            return false;
          }

          // test values on equality
          if (!Equals(thisVal, otherVal))
            return false;
        }
      }
      return true;
    }

    /// <summary>
    /// This method can be called to sync a temp setting. It recalculates all values.
    /// Since this is a plain data setting: Do nothing here.
    /// </summary>
    public void SyncEdition()
    { }
    #endregion

    #region INotifyPropertyChanged implementaion
    /// <summary>
    /// PropertyChange event to get notified if a value changes
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raises the PropertyChanged event for a specific property
    /// </summary>
    /// <param name="caller">Property to notify</param>
    protected void OnPropertyChanged([CallerMemberName]string caller = null)
    {
      // The property name comes from the caller, so calling this inside a property setter reports
      // that property without naming it.
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
    }
    #endregion
  }
}

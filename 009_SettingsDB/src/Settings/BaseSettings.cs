/*
 * Serves as the base for settings records whose stored fields are the public properties marked
 * with DataNameAttribute. Every operation finds those properties by reflection and handles each in
 * turn. A record is built fresh with defaults, loaded from a DataRow, or copied from another
 * record. Each constructor first puts values in place, then subscribes to the value objects of
 * properties with DataNameOverAttribute, then runs SyncEdition so LM.License.Edition decides which
 * values are enabled. Events from those value objects are turned into this object's
 * PropertyChanged and keep the cached IsOverriden flag current. Fill methods move base or override
 * values in from another record of the same type.
 */
using LM.Enums;
using Newtonsoft.Json;
using SettingsDB.Attributes;
using SettingsDB.Factory;
using SettingsDB.Helpers;
using SettingsDB.Properties;
using SettingsDB.ValueGeneric;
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
    public abstract class BaseSettings : IBaseSettings, INotifyPropertyChanged, IBaseSettingsUpdate
    {
        private Guid guid;
        private bool isTemp;
        /// <summary>
        /// Cached result of CalculteIsOverriden. Only the constructors and the IsOverrideValue
        /// branch of OnPropertyChanged assign it, so it relies on the value-object subscriptions to
        /// stay current.
        /// </summary>
        private bool isOverriden;

        /// <summary>
        /// The key property. Equality compares it, and CopyFrom and the Fill methods treat it
        /// specially because it carries KeyAttribute.
        /// </summary>
        [Key]
        [DataName("GUID")]
        [JsonProperty]
        public Guid GUID
        {
            get
            {
                return guid;
            }
            protected set
            {
                if (guid == value)
                {
                    return;
                }
                guid = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Public route to the protected setter. It raises PropertyChanged("GUID") only when the
        /// new Guid differs from the current one.
        /// </summary>
        public void SetGuid(Guid guid)
        {
            GUID = guid;
        }

        /// <summary>
        /// Excluded from JSON, so a deserialized record keeps the default false unless it is set
        /// elsewhere.
        /// </summary>
        [JsonIgnore]
        public bool IsTemp
        {
            get
            {
                return isTemp;
            }
            set
            {
                if (isTemp == value)
                {
                    return;
                }
                isTemp = value;
                OnPropertyChanged();
            }
        }

        [JsonIgnore]
        public bool IsOverriden
        {
            get
            {
                return isOverriden;
            }
            private set
            {
                if (isOverriden == value)
                {
                    return;
                }
                isOverriden = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Scans the DataName properties and stops at the first IValue whose IsOverrideValue is
        /// true. A type with no such property, or with no IValue properties, yields false.
        /// </summary>
        protected virtual bool CalculteIsOverriden()
        {
            foreach (var property in GetType().GetProperties()
                .Where(e =>
                e.GetCustomAttributes(typeof(DataNameAttribute), true).Any()
                ))
            {
                if (property.GetValue(this) is IValue o
                    && o.IsOverrideValue)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Exposes the names of protected and private members as strings for code that looks them
        /// up by reflection. SetPropertyChangedReference uses OnPropertyChangedName. nameof keeps
        /// each string in step if a member is renamed.
        /// </summary>
        public static class PrivateNames
        {
            public static string CalculteIsOverridenName => nameof(CalculteIsOverriden);
            public static string SetValuesName => nameof(SetValues);
            public static string SetPropertyChangedReferenceName => nameof(SetPropertyChangedReference);
            public static string OnPropertyChangedName => nameof(OnPropertyChanged);
        }

        /// <summary>
        /// Leaves GUID as Guid.Empty and IsTemp false, sets no defaults, subscribes to nothing and
        /// does not run SyncEdition.
        /// </summary>
        protected BaseSettings()
        {
        }

        public BaseSettings(bool isTemp)
        {
            IsTemp = isTemp;
            GUID = Guid.NewGuid();
            // Defaults must be in place before SetPropertyChangedReference, because the
            // subscription attaches to whatever object each property holds at that moment.
            SetDefaultValues();
            SetPropertyChangedReference();
            SyncEdition();
        }

        /// <summary>
        /// Only properties whose DefaultAttribute supplies a non-null Value are set. The others
        /// keep what their initializers gave them. No override value is passed.
        /// </summary>
        protected void SetDefaultValues()
        {
            foreach (var property in GetType().GetProperties()
                .Where(e =>
                e.GetCustomAttributes(typeof(DataNameAttribute), true).Any()
                )
                .ToList()
                )
            {
                var defaultAttribute = property.GetCustomAttribute(typeof(DefaultAttribute)) as DefaultAttribute;
                var defaultValue = defaultAttribute?.Value;
                if (defaultValue != null)
                {
                    PropertyParserHelper.SetValue(property, this, defaultValue, null);
                }
            }
        }

        /// <summary>
        /// Values are read first. IsOverriden is then computed from them before any handler is
        /// attached, so the setter's notification reaches no value-object listener.
        /// </summary>
        public BaseSettings(DataRow row)
        {
            SetValues(row);
            IsOverriden = CalculteIsOverriden();
            SetPropertyChangedReference();
            SyncEdition();
        }

        /// <summary>
        /// For each DataName property, the cell named by DataNameAttribute is read. When the
        /// property also has DataNameOverAttribute, the cell it names is passed as the override
        /// value. A missing column or a parse failure surfaces as an Exception naming the property
        /// and its column, with the cause as the inner exception.
        /// </summary>
        protected virtual void SetValues(DataRow row)
        {
            foreach (var property in GetType().GetProperties()
                .Where(e =>
                e.GetCustomAttributes(typeof(DataNameAttribute), true).Any()
                ).ToList())
            {
                var dataNameName = (property.GetCustomAttribute(typeof(DataNameAttribute)) as DataNameAttribute)?.Value;
                var dataOverName = (property.GetCustomAttribute(typeof(DataNameOverAttribute)) as DataNameOverAttribute)?.Value;

                try
                {
                    PropertyParserHelper.SetValue(property, this, row[dataNameName], dataOverName == null ? null : row[dataOverName]);
                }
                catch (Exception ex)
                {
                    throw new Exception("Property " + property.Name + " {" + dataNameName + "} can not be parsed in method DB value {" + GetType().Name, ex);
                }
            }
        }

        /// <summary>
        /// The source must be of a type that declares the same properties, because CopyFrom reads
        /// each of this type's properties from it.
        /// </summary>
        public BaseSettings(BaseSettings settings)
        {
            IsTemp = settings.IsTemp;
            // CopyFrom creates the value objects this copy owns. The subscriptions made afterwards
            // attach to those objects, not to the source's.
            CopyFrom(settings);
            IsOverriden = CalculteIsOverriden();
            SetPropertyChangedReference();
            // Copying runs the IBelmetoApproved check after CopyFrom and
            // SetPropertyChangedReference, so the reset acts on the cloned value and the change is
            // observed. When the approval is not in force, it is set to false and fixed as the
            // stored state.
            if ((this as IBelmetoApproved) is IBelmetoApproved io)
            {
                if (!io.IsBelmetoApproved.Total)
                {
                    io.IsBelmetoApproved.Total = false;
                    io.IsBelmetoApproved.FixChanges();
                }
            }
            SyncEdition();
        }

        /// <summary>
        /// Copies each DataName property by kind. A key gets a new Guid, so the copy has its own
        /// identity. A foreign key keeps the same reference. ICloneable values are cloned, so the
        /// copy and the source share no value objects. Boxed int and double values are assigned
        /// directly.
        /// </summary>
        private void CopyFrom(BaseSettings e)
        {
            foreach (var property in GetType().GetProperties().Where(p =>
                p.GetCustomAttributes(typeof(DataNameAttribute), true).Any()
                ).ToList())
            {
                var dataNameName = (property.GetCustomAttribute(typeof(DataNameAttribute)) as DataNameAttribute)?.Value;
                if (dataNameName != null)
                {
                    var value = property.GetValue(e);
                    if ((property.GetCustomAttribute(typeof(KeyAttribute)) as KeyAttribute) != null)
                    {
                        property.SetValue(this, Guid.NewGuid());
                    }
                    else if ((property.GetCustomAttribute(typeof(ForeignKeyAttribute)) as ForeignKeyAttribute) != null)
                    {
                        property.SetValue(this, value);
                    }
                    else if (value is ICloneable c)
                    {
                        // Cloning is needed because SetPropertyChangedReference subscribes to
                        // these objects. A shared object would report its changes to both records.
                        property.SetValue(this, c.Clone());
                    }
                    else if (value is EditionPackage)
                    {
                        // An EditionPackage is not copied from the source; the copy always gets
                        // OPEN.
                        property.SetValue(this, EditionPackage.OPEN);
                    }
                    else if (value is int)
                    {
                        property.SetValue(this, value);
                    }
                    else if (value is double)
                    {
                        property.SetValue(this, value);
                    }
                    else
                    {
                        // Any other type, including a null value in a non-key property, stops the
                        // copy with a plain Exception.
                        throw new Exception();
                    }
                }
            }
        }

        /// <summary>
        /// Each property with DataNameOverAttribute must already hold an object whose runtime type
        /// exposes a PropertyChanged event. A null value fails at GetType.
        /// </summary>
        protected void SetPropertyChangedReference()
        {
            foreach (var property in GetType().GetProperties()
                .Where(e =>
                e.GetCustomAttributes(typeof(DataNameAttribute), true).Any()
                ).ToList())
            {
                var dataOverName = (property.GetCustomAttribute(typeof(DataNameOverAttribute)) as DataNameOverAttribute)?.Value;
                if (dataOverName != null)
                {
                    var value = property.GetValue(this);
                    var eventInfo = value.GetType().GetEvent(nameof(PropertyChanged));
                    // Binds to the OnPropertyChanged overload of this instance whose signature
                    // matches the event's handler type, which is the (object,
                    // PropertyChangedEventArgs) one.
                    var handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, PrivateNames.OnPropertyChangedName);
                    eventInfo.AddEventHandler(value, handler);
                }
            }
        }

        /// <summary>
        /// Each IValue is reset through SilentResetToBase. Then one notification is raised per
        /// DataName property, including ones that are not IValue, such as GUID.
        /// </summary>
        public virtual void ResetAllToBase()
        {
            foreach (var property in GetType().GetProperties()
                .Where(e =>
                e.GetCustomAttributes(typeof(DataNameAttribute), true).Any()
                )
                .ToList()
                )
            {
                if (property.GetValue(this) is IValue o)
                {
                    o.SilentResetToBase();
                }
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property.Name));
            }
        }

        /// <summary>
        /// Fixes the changes on every IValue, then raises a single notification with an empty name
        /// instead of one per property.
        /// </summary>
        public virtual void FixChanges()
        {
            foreach (var property in GetType().GetProperties()
                .Where(e =>
                e.GetCustomAttributes(typeof(DataNameAttribute), true).Any()
                ).ToList())
            {
                if (property.GetValue(this) is IValue o)
                {
                    o.FixChanges();
                }
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(""));
        }

        /// <summary>
        /// Copies only base values from another record of the same type. Key and foreign-key
        /// properties are skipped. Unlike the other Fill methods, this one does not honour
        /// CantBeFilledFromAttribute.
        /// </summary>
        public void FillFrom(IBaseSettings settings)
        {
            foreach (var property in GetType().GetProperties()
                .Where(e =>
                e.GetCustomAttributes(typeof(DataNameAttribute), true).Any()
                ).ToList())
            {
                if ((property.GetCustomAttribute(typeof(KeyAttribute)) as KeyAttribute) == null)
                {
                    if ((property.GetCustomAttribute(typeof(ForeignKeyAttribute)) as ForeignKeyAttribute) == null)
                    {
                        // IValueDB on both sides takes the source as its base. EditionPackage on
                        // both sides is assigned directly. Each success jumps to the next property
                        // with continue.
                        if (property.GetValue(settings) is IValueDB vp)
                        {
                            if (property.GetValue(this) is IValueDB v1)
                            {
                                v1.SetBaseValue(vp);
                                continue;
                            }
                        }
                        else if (property.GetValue(settings) is EditionPackage ee)
                        {
                            if (property.GetValue(this) is EditionPackage e1)
                            {
                                property.SetValue(this, ee);
                                continue;
                            }
                        }
                        // Reached when the two sides are not both IValueDB or both EditionPackage,
                        // for example a source IValueDB paired with a target of another kind. The
                        // whole fill then stops with an Exception, and earlier properties stay
                        // changed.
                        throw new Exception();
                    }
                }
            }
            if (!IsTemp)
            {
                // Temporary records raise no notification. An empty property name tells listeners
                // that all properties may have changed.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(""));
            }
        }

        /// <summary>
        /// Like FillFrom, but it also skips CantBeFilledFrom properties, sets the total value as
        /// well as the base value, and raises no PropertyChanged itself.
        /// </summary>
        public virtual void FillFromAndSetToBaseAndOverride(IBaseSettings settings)
        {
            foreach (var property in GetType().GetProperties()
                .Where(e =>
                e.GetCustomAttributes(typeof(DataNameAttribute), true).Any()
                ).ToList())
            {
                if ((property.GetCustomAttribute(typeof(KeyAttribute)) as KeyAttribute) == null)
                {
                    if ((property.GetCustomAttribute(typeof(ForeignKeyAttribute)) as ForeignKeyAttribute) == null)
                    {
                        if ((property.GetCustomAttribute(typeof(CantBeFilledFromAttribute)) as CantBeFilledFromAttribute) == null)
                        {
                            if (property.GetValue(settings) is IValueDB vp)
                            {
                                if (property.GetValue(this) is IValueDB v1)
                                {
                                    v1.SetBaseValue(vp);
                                    v1.SetTotalValue(vp);
                                    continue;
                                }
                            }
                            else if (property.GetValue(settings) is EditionPackage ee)
                            {
                                if (property.GetValue(this) is EditionPackage e1)
                                {
                                    property.SetValue(this, ee);
                                    continue;
                                }
                            }
                            // Same rule as in FillFrom: a pair of property kinds with no handling
                            // here aborts the fill.
                            throw new Exception();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets only the total value, and only where both sides hold IValueDB. Every other pair,
        /// EditionPackage included, is skipped silently instead of throwing.
        /// </summary>
        public virtual void FillFromAndSetToOverride(IBaseSettings settings)
        {
            foreach (var property in GetType().GetProperties()
                .Where(e =>
                e.GetCustomAttributes(typeof(DataNameAttribute), true).Any()
                ).ToList())
            {
                if ((property.GetCustomAttribute(typeof(KeyAttribute)) as KeyAttribute) == null)
                {
                    if ((property.GetCustomAttribute(typeof(ForeignKeyAttribute)) as ForeignKeyAttribute) == null)
                    {
                        if ((property.GetCustomAttribute(typeof(CantBeFilledFromAttribute)) as CantBeFilledFromAttribute) == null)
                        {
                            if (property.GetValue(settings) is IValueDB vp)
                            {
                                if (property.GetValue(this) is IValueDB v1)
                                {
                                    v1.SetTotalValue(vp);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Properties with EditionAttribute must hold an IValue, and their ValueEdition must be
        /// non-null. IsEnabled becomes ValueEdition.ANDFlags(LM.License.Edition). Every other
        /// IValue property is re-enabled, so a later call can undo an earlier disable only for
        /// properties without EditionAttribute.
        /// </summary>
        public virtual void SyncEdition()
        {
            foreach (var property in GetType()
               .GetProperties()
               .Where(e => e.GetCustomAttributes(typeof(DataNameAttribute), true).Any())
               .ToList())
            {
                if (property.GetCustomAttributes(typeof(EditionAttribute), true).Any())
                {
                    var edition = (property.GetCustomAttribute(typeof(EditionAttribute)) as EditionAttribute)?.ValueEdition;
                    ((IValue)property.GetValue(this)).IsEnabled = edition.Value.ANDFlags(LM.License.Edition);
                    continue;
                }
                // Non-IValue properties such as GUID or an EditionPackage are left alone.
                if (property.GetValue(this) is IValue o)
                {
                    o.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Returns true at the first property that has both EditionAttribute and
        /// DataNameOverAttribute and holds a value that is disabled but still has an override. If
        /// no such property exists, it returns false.
        /// </summary>
        public virtual bool CheckDowngradeSettings()
        {
            foreach (var property in GetType()
                .GetProperties()
                .Where(e => e.GetCustomAttributes(typeof(DataNameAttribute), true).Any())
                .ToList()
                )
            {
                if (property.GetCustomAttribute(typeof(EditionAttribute)) != null)
                {
                    if ((property.GetCustomAttribute(typeof(DataNameOverAttribute)) as DataNameOverAttribute)?.Value is string)
                    {
                        var o = (IValue)property.GetValue(this);
                        if (!o.IsEnabled)
                        {
                            if (o.HasOverride)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Resets to their base the overrides of the options that the current licence disables,
        /// the ones CheckDowngradeSettings reports.
        /// </summary>
        public virtual void ResetDowngradeSettings()
        {
            // This filter does not require DataNameOverAttribute, so it can reset properties that
            // CheckDowngradeSettings never reports. It calls ResetToBase, not the
            // SilentResetToBase that ResetAllToBase uses.
            foreach (var property in GetType().GetProperties().Where(e => e.GetCustomAttributes(typeof(DataNameAttribute), true).Any() && e.GetCustomAttribute(typeof(EditionAttribute)) != null))
            {
                var o = (IValue)property.GetValue(this);
                if (!o.IsEnabled && o.HasOverride)
                    o.ResetToBase();
            }
        }

        /// <summary>
        /// Returns -1 unless a derived class overrides it.
        /// </summary>
        public virtual int GetVersion()
        {
            return -1;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Handler attached to value objects by SetPropertyChangedReference. It turns their events
        /// into this record's PropertyChanged. Senders that are not IValue, and IValue property
        /// names that are not handled below, are forwarded unchanged at the end.
        /// </summary>
        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is IValue io)
            {
                // A change of HasOverride is not passed on at all.
                if (e.PropertyName == nameof(IValue.HasOverride))
                {
                    return;
                }
                else if (e.PropertyName == nameof(IValue.IsOverrideValue))
                {
                    // If the sender is still overridden, the scan is skipped. Otherwise the scan
                    // may find another value. Example: value A clears its override while value B
                    // still has one, so the scan returns true at B and IsOverriden stays true. The
                    // event is then forwarded as IsOverrideValue.
                    IsOverriden = io.IsOverrideValue || CalculteIsOverriden();
                }
                else if (e.PropertyName == nameof(IValue.Value))
                {
                    // Reports a Value change under the name of the property holding that exact
                    // object. A property Speed whose object raises "Value" is reported as "Speed".
                    // If no property holds the sender, "Value" itself is forwarded.
                    foreach (var property in GetType()
                        .GetProperties()
                        .Where(p => p.GetCustomAttributes(typeof(DataNameAttribute), true).Any())
                        .ToList()
                        )
                    {
                        if (property.GetValue(this) == sender)
                        {
                            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property.Name));
                            return;
                        }
                    }
                }
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(e.PropertyName));
        }

        /// <summary>
        /// With CallerMemberName, a call from a property setter passes that property's name. The
        /// IsTemp setter raises "IsTemp".
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string caller = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
        }

        public override string ToString()
        {
            return $"Guid {GUID}";
        }

        /// <summary>
        /// Two records are equal only when EqualsWithoutTemp holds and their IsTemp flags also
        /// match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!EqualsWithoutTemp(obj))
            {
                return false;
            }
            // After EqualsWithoutTemp passes, obj has this record's exact type, so this cast
            // succeeds.
            if ((obj as IBaseSettings) is IBaseSettings o)
            {
                if (isTemp != o.IsTemp)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Requires the exact same runtime type, then compares property by property. Keys must be
        /// equal Guids. Foreign keys must both be non-null and equal, so two null foreign keys make
        /// the records unequal. IValue pairs compare by their own Equals. Other property kinds,
        /// such as int, double or EditionPackage, do not affect the result.
        /// </summary>
        public virtual bool EqualsWithoutTemp(object obj)
        {
            if (obj is null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != GetType())
            {
                return false;
            }
            foreach (var property in GetType()
                .GetProperties()
                .Where(e =>
                e.GetCustomAttributes(typeof(DataNameAttribute), true).Any()
                )
                .ToList()
                )
            {
                var dataNameName = (property.GetCustomAttribute(typeof(DataNameAttribute)) as DataNameAttribute)?.Value;
                if (dataNameName != null)
                {
                    var value2 = property.GetValue(this);
                    var value1 = property.GetValue(obj);
                    if ((property.GetCustomAttribute(typeof(KeyAttribute)) as KeyAttribute) != null)
                    {
                        if ((Guid)value2 != (Guid)value1)
                        {
                            return false;
                        }
                    }
                    else if ((property.GetCustomAttribute(typeof(ForeignKeyAttribute)) as ForeignKeyAttribute) != null)
                    {
                        if (value2 == null || value1 == null || (Guid)value2 != (Guid)value1)
                        {
                            return false;
                        }
                    }
                    else if (value2 is IValue vv2 && value1 is IValue vv1)
                    {
                        if (!vv2.Equals(vv1))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // A property whose DataNameAttribute has a null Value ends the comparison with
                    // an Exception instead of returning false.
                    throw new Exception();
                }
            }
            return true;
        }
    }
}

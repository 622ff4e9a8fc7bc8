/*
 * Holds one print profile as a tree of settings objects that Json.NET writes to and reads back
 * from the settings files. A profile has a name, description, version, approval flag and optional
 * GUID, plus one sub-memento per settings area and a layup rule. Scalar properties go through
 * SetField, which raises change notifications, while the sub-memento slots are plain
 * auto-properties whose whole objects get replaced. Copying, resetting and comparing all walk the
 * same list of sub-mementos, so a new slot has to be added to the JSON constructor, SetDefault,
 * FillFromAnother and EqualsWithoutNameVersionApproved together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Settings.Memento
{
    /// <summary>
    /// Print profile memento, saved to and read from the settings files. A new profile holds
    /// fresh sub-mementos; call SetDefault to give them their default values.
    /// </summary>
    public class ProfileMemento : IProfileMemento
    {
        #region Properties
        /// <summary>
        /// Unset by default and never checked or changed here; neither Equals nor GetHashCode looks
        /// at it, so two profiles that differ only in GUID compare equal.
        /// </summary>
        [JsonProperty]
        public Guid? GUID { get; set; }

        /// <summary>
        /// "Profile" is only the starting value for the parameterless constructor; the JSON
        /// constructor overwrites it with whatever name is read, null included.
        /// </summary>
        private string _name = "Profile";
        [JsonProperty]
        public string Name
        {
            get => _name;
            set => SetField(ref _name, value);
        }

        /// <summary>
        /// Starts empty rather than null, so string.Equals in the comparison treats two new
        /// profiles as equal on this field.
        /// </summary>
        private string _description = string.Empty;
        [JsonProperty]
        public string Description
        {
            get => _description;
            set => SetField(ref _description, value);
        }

        /// <summary>
        /// Null or a negative version gives 1.
        /// </summary>
        private int _version = 1;
        [JsonProperty]
        public int? Version
        {
            get => _version;
            // The stored value is what MementoValue.Valid returns for the arguments 1, 0 and
            // int.MaxValue / 10, and SetField raises events only if that differs from the current
            // value. The backing field is a plain int, so the getter never returns null even
            // though the type is int?.
            set => SetField(ref _version, MementoValue.Valid(value, 1, 0, int.MaxValue / 10));
        }
        /// <summary>
        /// Non-nullable view of the same field, kept out of the JSON; Equals compares this rather
        /// than the nullable property.
        /// </summary>
        [JsonIgnore]
        public int TrueVersion => _version;

        private bool _isBelmetoApproved;
        [JsonProperty]
        public bool? IsBelmetoApproved
        {
            get => _isBelmetoApproved;
            // Null is stored as false, so after any set the getter yields true or false, never
            // null.
            set => SetField(ref _isBelmetoApproved, value ?? false);
        }
        /// <summary>
        /// Non-nullable view of the same flag, kept out of the JSON and used by Equals.
        /// </summary>
        [JsonIgnore]
        public bool TrueIsBelmetoApproved => _isBelmetoApproved;

        /// <summary>
        /// Each slot starts as a fresh instance, so a profile built by either constructor has no
        /// null sub-mementos unless a caller later assigns null through the public setter. These
        /// setters bypass SetField and raise no change events.
        /// </summary>
        [JsonProperty]
        public IBrimSettingsMemento BrimSettingsMemento { get; set; } = new BrimSettingsMemento();
        [JsonProperty]
        public ISkirtSettingsMemento SkirtSettingsMemento { get; set; } = new SkirtSettingsMemento();
        [JsonProperty]
        public ISSMemento SSMemento { get; set; } = new SSMemento();
        [JsonProperty]
        public IGlobalSettingsMemento GlobalSettingsMemento { get; set; } = new GlobalSettingsMemento();
        [JsonProperty]
        public IGlobalVariableSettingsMemento GlobalVariableSettingsMemento { get; set; } = new GlobalVariableSettingsMemento();
        [JsonProperty]
        public IInsetSettingsMemento InsetSettingsMemento { get; set; } = new InsetSettingsMemento();
        [JsonProperty]
        public IInset0PlasticSettingsMemento Inset0PlasticSettingsMemento { get; set; } = new Inset0PlasticSettingsMemento();
        [JsonProperty]
        public IInsetXPlasticSettingsMemento InsetXPlasticSettingsMemento { get; set; } = new InsetXPlasticSettingsMemento();
        [JsonProperty]
        public IInsetXFiberSettingsMemento InsetXFiberSettingsMemento { get; set; } = new InsetXFiberSettingsMemento();
        [JsonProperty]
        public IInfillSettingsMemento InfillSettingsMemento { get; set; } = new InfillSettingsMemento();
        [JsonProperty]
        public IInfillPlasticSolidSettingsMemento InfillPlasticSolidSettingsMemento { get; set; } = new InfillPlasticSolidSettingsMemento();
        [JsonProperty]
        public IInfillPlasticCellularSettingsMemento InfillPlasticCellularSettingsMemento { get; set; } = new InfillPlasticCellularSettingsMemento();
        [JsonProperty]
        public IInfillXFiberSolidSettingsMemento InfillXFiberSolidSettingsMemento { get; set; } = new InfillXFiberSolidSettingsMemento();
        [JsonProperty]
        public IInfillXFiberCellularSettingsMemento InfillXFiberCellularSettingsMemento { get; set; } = new InfillXFiberCellularSettingsMemento();
        [JsonProperty]
        public IOverhangInfillSettingsMemento OverhangInfillSettingsMemento { get; set; } = new OverhangInfillSettingsMemento();
        [JsonProperty]
        public IOverhangInsetSettingsMemento OverhangInsetSettingsMemento { get; set; } = new OverhangInsetSettingsMemento();
        [JsonProperty]
        public IFiberPrintingSettingsMemento FiberPrintingSettingsMemento { get; set; } = new FiberPrintingSettingsMemento();
        [JsonProperty]
        public ILayupRule LayupRule { get; set; } = new LayupRule();
        #endregion // Properties

        #region Constructors
        /// <summary>
        /// Used when a profile is created in code; Json.NET takes the constructor marked
        /// JsonConstructor instead.
        /// </summary>
        public ProfileMemento() { }

        /// <summary>
        /// Copy constructor: takes the name and GUID too; each sub-memento is copied.
        /// </summary>
        public ProfileMemento(IProfileMemento memento)
        {
            // GUID and Name are set here because FillFromAnother leaves them alone; a null
            // argument throws NullReferenceException on this first read.
            GUID = memento.GUID;
            Name = memento.Name;
            // The argument is already an IProfileMemento, so the type test inside FillFromAnother
            // passes and every remaining field is copied.
            FillFromAnother(memento);
        }

        /// <summary>
        /// Json.NET reads the sub-mementos through these concrete parameter types; a missing one
        /// is left as a fresh sub-memento.
        /// </summary>
        [JsonConstructor]
        public ProfileMemento(Guid? guid, string name, string description, int? version, bool? isBelmetoApproved,
            BrimSettingsMemento brimSettingsMemento,
            SkirtSettingsMemento skirtSettingsMemento,
            SSMemento sSMemento,
            GlobalSettingsMemento globalSettingsMemento,
            GlobalVariableSettingsMemento globalVariableSettingsMemento,
            InsetSettingsMemento insetSettingsMemento,
            Inset0PlasticSettingsMemento inset0PlasticSettingsMemento,
            InsetXPlasticSettingsMemento insetXPlasticSettingsMemento,
            InsetXFiberSettingsMemento insetXFiberSettingsMemento,
            InfillSettingsMemento infillSettingsMemento,
            InfillPlasticSolidSettingsMemento infillPlasticSolidSettingsMemento,
            InfillPlasticCellularSettingsMemento infillPlasticCellularSettingsMemento,
            InfillXFiberSolidSettingsMemento infillXFiberSolidSettingsMemento,
            InfillXFiberCellularSettingsMemento infillXFiberCellularSettingsMemento,
            OverhangInfillSettingsMemento overhangInfillSettingsMemento,
            OverhangInsetSettingsMemento overhangInsetSettingsMemento,
            FiberPrintingSettingsMemento fiberPrintingSettingsMemento,
            LayupRule layupRule)
        {
            // Json.NET matches these parameters to JSON properties by name, ignoring case, and
            // passes null for any that are absent. No handlers can be attached yet, so the setters
            // here raise no events that anyone receives.
            GUID = guid;
            Name = name;
            Description = description;
            // Going through the property setters applies the same handling as later edits: the
            // version passes through MementoValue.Valid and a null approval becomes false.
            Version = version;
            IsBelmetoApproved = isBelmetoApproved;
            // Replacing only on non-null keeps the fresh instance from the initializer, so a file
            // missing a section still yields a complete profile. A non-null incoming object is
            // stored by reference, not copied.
            if (brimSettingsMemento != null) BrimSettingsMemento = brimSettingsMemento;
            if (skirtSettingsMemento != null) SkirtSettingsMemento = skirtSettingsMemento;
            if (sSMemento != null) SSMemento = sSMemento;
            if (globalSettingsMemento != null) GlobalSettingsMemento = globalSettingsMemento;
            if (globalVariableSettingsMemento != null) GlobalVariableSettingsMemento = globalVariableSettingsMemento;
            if (insetSettingsMemento != null) InsetSettingsMemento = insetSettingsMemento;
            if (inset0PlasticSettingsMemento != null) Inset0PlasticSettingsMemento = inset0PlasticSettingsMemento;
            if (insetXPlasticSettingsMemento != null) InsetXPlasticSettingsMemento = insetXPlasticSettingsMemento;
            if (insetXFiberSettingsMemento != null) InsetXFiberSettingsMemento = insetXFiberSettingsMemento;
            if (infillSettingsMemento != null) InfillSettingsMemento = infillSettingsMemento;
            if (infillPlasticSolidSettingsMemento != null) InfillPlasticSolidSettingsMemento = infillPlasticSolidSettingsMemento;
            if (infillPlasticCellularSettingsMemento != null) InfillPlasticCellularSettingsMemento = infillPlasticCellularSettingsMemento;
            if (infillXFiberSolidSettingsMemento != null) InfillXFiberSolidSettingsMemento = infillXFiberSolidSettingsMemento;
            if (infillXFiberCellularSettingsMemento != null) InfillXFiberCellularSettingsMemento = infillXFiberCellularSettingsMemento;
            if (overhangInfillSettingsMemento != null) OverhangInfillSettingsMemento = overhangInfillSettingsMemento;
            if (overhangInsetSettingsMemento != null) OverhangInsetSettingsMemento = overhangInsetSettingsMemento;
            if (fiberPrintingSettingsMemento != null) FiberPrintingSettingsMemento = fiberPrintingSettingsMemento;
            if (layupRule != null) LayupRule = layupRule;
        }
        #endregion // Constructors

        #region Methods
        /// <summary>
        /// Resets only the sub-mementos; name, description, version, approval and GUID keep their
        /// values. Each slot must be non-null, or the call throws NullReferenceException partway,
        /// leaving the earlier slots already reset.
        /// </summary>
        public void SetDefault()
        {
            BrimSettingsMemento.SetDefault();
            SkirtSettingsMemento.SetDefault();
            SSMemento.SetDefault();
            GlobalSettingsMemento.SetDefault();
            GlobalVariableSettingsMemento.SetDefault();
            InsetSettingsMemento.SetDefault();
            Inset0PlasticSettingsMemento.SetDefault();
            InsetXPlasticSettingsMemento.SetDefault();
            InsetXFiberSettingsMemento.SetDefault();
            InfillSettingsMemento.SetDefault();
            InfillPlasticSolidSettingsMemento.SetDefault();
            InfillPlasticCellularSettingsMemento.SetDefault();
            InfillXFiberSolidSettingsMemento.SetDefault();
            InfillXFiberCellularSettingsMemento.SetDefault();
            OverhangInfillSettingsMemento.SetDefault();
            OverhangInsetSettingsMemento.SetDefault();
            FiberPrintingSettingsMemento.SetDefault();
            LayupRule.SetDefault();
        }

        /// <summary>
        /// Copies the description, version, approval and a copy of every sub-memento; the name
        /// and GUID stay. Another kind of memento is ignored.
        /// </summary>
        public void FillFromAnother(ISettingsMemento other)
        {
            // A null or non-profile argument returns before anything changes, so this profile
            // keeps all its values.
            if (!(other is IProfileMemento memento)) return;
            Description = memento.Description;
            // The source's nullable getters are read and passed back through this profile's
            // setters, and each value that actually changes raises PropertyChanging and
            // PropertyChanged.
            Version = memento.Version;
            IsBelmetoApproved = memento.IsBelmetoApproved;
            // Each slot is replaced by a new object from the sub-memento's copy constructor rather
            // than sharing the source's instance. Any reference a caller held to the old
            // sub-memento no longer belongs to this profile, and no change event is raised for the
            // swap.
            BrimSettingsMemento = new BrimSettingsMemento(memento.BrimSettingsMemento);
            SkirtSettingsMemento = new SkirtSettingsMemento(memento.SkirtSettingsMemento);
            SSMemento = new SSMemento(memento.SSMemento);
            GlobalSettingsMemento = new GlobalSettingsMemento(memento.GlobalSettingsMemento);
            GlobalVariableSettingsMemento = new GlobalVariableSettingsMemento(memento.GlobalVariableSettingsMemento);
            InsetSettingsMemento = new InsetSettingsMemento(memento.InsetSettingsMemento);
            Inset0PlasticSettingsMemento = new Inset0PlasticSettingsMemento(memento.Inset0PlasticSettingsMemento);
            InsetXPlasticSettingsMemento = new InsetXPlasticSettingsMemento(memento.InsetXPlasticSettingsMemento);
            InsetXFiberSettingsMemento = new InsetXFiberSettingsMemento(memento.InsetXFiberSettingsMemento);
            InfillSettingsMemento = new InfillSettingsMemento(memento.InfillSettingsMemento);
            InfillPlasticSolidSettingsMemento = new InfillPlasticSolidSettingsMemento(memento.InfillPlasticSolidSettingsMemento);
            InfillPlasticCellularSettingsMemento = new InfillPlasticCellularSettingsMemento(memento.InfillPlasticCellularSettingsMemento);
            InfillXFiberSolidSettingsMemento = new InfillXFiberSolidSettingsMemento(memento.InfillXFiberSolidSettingsMemento);
            InfillXFiberCellularSettingsMemento = new InfillXFiberCellularSettingsMemento(memento.InfillXFiberCellularSettingsMemento);
            OverhangInfillSettingsMemento = new OverhangInfillSettingsMemento(memento.OverhangInfillSettingsMemento);
            OverhangInsetSettingsMemento = new OverhangInsetSettingsMemento(memento.OverhangInsetSettingsMemento);
            FiberPrintingSettingsMemento = new FiberPrintingSettingsMemento(memento.FiberPrintingSettingsMemento);
            LayupRule = new LayupRule(memento.LayupRule);
        }

        /// <summary>
        /// Compares the sub-mementos and the description; name, version, approval and GUID are left out.
        /// </summary>
        public bool EqualsWithoutNameVersionApproved(ISettingsMemento other)
        {
            // A null or non-profile argument gives false.
            if (!(other is IProfileMemento memento)) return false;
            // Static object.Equals returns true for the same reference and false when only one
            // side is null. Otherwise it defers to the first object's own Equals, so how deep the
            // match goes depends on each sub-memento type's override. The && chain stops at the
            // first mismatch.
            return string.Equals(Description, memento.Description) &&
                   Equals(BrimSettingsMemento, memento.BrimSettingsMemento) &&
                   Equals(SkirtSettingsMemento, memento.SkirtSettingsMemento) &&
                   Equals(SSMemento, memento.SSMemento) &&
                   Equals(GlobalSettingsMemento, memento.GlobalSettingsMemento) &&
                   Equals(GlobalVariableSettingsMemento, memento.GlobalVariableSettingsMemento) &&
                   Equals(InsetSettingsMemento, memento.InsetSettingsMemento) &&
                   Equals(Inset0PlasticSettingsMemento, memento.Inset0PlasticSettingsMemento) &&
                   Equals(InsetXPlasticSettingsMemento, memento.InsetXPlasticSettingsMemento) &&
                   Equals(InsetXFiberSettingsMemento, memento.InsetXFiberSettingsMemento) &&
                   Equals(InfillSettingsMemento, memento.InfillSettingsMemento) &&
                   Equals(InfillPlasticSolidSettingsMemento, memento.InfillPlasticSolidSettingsMemento) &&
                   Equals(InfillPlasticCellularSettingsMemento, memento.InfillPlasticCellularSettingsMemento) &&
                   Equals(InfillXFiberSolidSettingsMemento, memento.InfillXFiberSolidSettingsMemento) &&
                   Equals(InfillXFiberCellularSettingsMemento, memento.InfillXFiberCellularSettingsMemento) &&
                   Equals(OverhangInfillSettingsMemento, memento.OverhangInfillSettingsMemento) &&
                   Equals(OverhangInsetSettingsMemento, memento.OverhangInsetSettingsMemento) &&
                   Equals(FiberPrintingSettingsMemento, memento.FiberPrintingSettingsMemento) &&
                   Equals(LayupRule, memento.LayupRule);
        }

        public override bool Equals(object obj)
        {
            // Checks run cheapest first: null, then the same instance, then the exact runtime
            // type.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type match rather than 'is', so a subclass instance never equals a plain
            // ProfileMemento even with identical content, and the comparison stays symmetric.
            if (obj.GetType() != GetType()) return false;
            var other = (ProfileMemento)obj;
            // Compares the non-nullable backing values, then everything else via
            // EqualsWithoutNameVersionApproved; GUID plays no part. Example: two profiles
            // identical except for versions 1 and 2 are unequal here but equal under
            // EqualsWithoutNameVersionApproved.
            return string.Equals(Name, other.Name) && TrueVersion == other.TrueVersion &&
                   TrueIsBelmetoApproved == other.TrueIsBelmetoApproved && EqualsWithoutNameVersionApproved(other);
        }

        public override int GetHashCode()
        {
            // Hashes only Name, which Equals also compares, so equal profiles always share a hash.
            // A null name hashes to 0. Renaming a profile that is held in a hash set or used as a
            // dictionary key changes its hash.
            return Name != null ? Name.GetHashCode() : 0;
        }

        /// <summary>
        /// Raised only by the scalar properties through SetField; replaced sub-mementos and changes
        /// inside sub-memento objects are not reported here.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// The compiler fills propertyName with the calling property's name, such as "Name" or
        /// "Version", so each setter reports itself without a string literal.
        /// </summary>
        private void SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Equal values return early with no events. For strings this is ordinal value
            // equality, so setting Name to the same text raises nothing.
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            // Changing fires before the write so handlers can still read the old value; Changed
            // fires after it, when the getter already returns the new one.
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion // Methods
    }
}

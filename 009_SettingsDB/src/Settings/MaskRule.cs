/*
 * Holds one mask rule: a settings row in the MaskRule table, tied to an EntityWithLayupData parent
 * through ParentGUID, with a priority, a layer index, model identifiers and a set of perimeter and
 * infill value objects. Attributes on each value property give its stored name, default, range,
 * the editions it belongs to and, for most, the mask types it applies to. SyncEdition reads those
 * attributes by reflection and sets IsEnabled on each IValue property that has a DataName, using
 * the licensed edition and the rule's current MaskType. Constructors that subscribe to MaskType's
 * PropertyChanged rerun SyncEdition when the mask type value changes. EqualsWithoutTemp adds the
 * rule's own identity fields to the base comparison.
 */
using System;
using Aura.Models.Enums;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;
using System.Reflection;
using SettingsDB.Attributes;
using SettingsDB.Attributes.SettingsDB.Attributes;
using SettingsDB.Enums;
using SettingsDB.Helpers;
using SettingsDB.ValueGeneric;
using LM;
using LM.Enums;
using Newtonsoft.Json;
using SettingsDB.Settings.ProjectSettings;
using SettingsDB.Settings.Profile;

namespace SettingsDB.Settings {
    /// <summary>
    /// Rows live in the MaskRule table, and ParentGUID is the link to the owning
    /// EntityWithLayupData record.
    /// </summary>
    [TableName("MaskRule")]
    public class MaskRule : BaseSettingsWithParent<EntityWithLayupData> {
        /// <summary>
        /// Backing field for Priority. It is protected, so derived classes can write it without
        /// raising the change notification.
        /// </summary>
        protected int _priority;
        /// <summary>
        /// The three model strings start as empty strings rather than null. EqualsWithoutTemp calls
        /// ModelName.Equals on the other rule, which would throw if that rule's ModelName were
        /// null.
        /// </summary>
        private string _modelName = "";
        private string _modelType = "";
        private string _model = "";

        /// <summary>
        /// A plain int with no Edition attribute. SyncEdition finds it through DataName, but the
        /// "as IValue" cast yields null, so it is skipped.
        /// </summary>
        [DataName("LayerIndex")]
        public int LayerIndex { get; set; }

        [DataName("Priority")]
        public int Priority {
            get => _priority;
            set {
                _priority = value;
                OnPropertyChanged("Priority");
            }
        }

        [DataName("ModelName")]
        [JsonIgnore]
        public string ModelName {
            get { return _modelName; }
            set { _modelName = value; }
        }

        [DataName("ModelType")]
        [JsonIgnore]
        public string ModelType {
            get { return _modelType; }
            set { _modelType = value; }
        }

        [DataName("Model")]
        [JsonIgnore]
        public string Model {
            get { return _model; }
            set { _model = value; }
        }

        /// <summary>
        /// MaskType has an Edition attribute but no MaskType attribute, so SyncEdition enables it
        /// by edition alone. Its own Value then decides which of the mask-gated properties below
        /// are enabled.
        /// </summary>
        [DataName("MaskType")]
        [DataNameOver("MaskTypeOver")]
        [Default(4)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<MaskType> MaskType { get; protected set; }

        /// <summary>
        /// The solid top and bottom layer counts carry only FULL_MASK. Most other values carry
        /// INTERNAL_MASK | FULL_MASK, so with the same MaskType these two can be disabled while the
        /// others stay enabled.
        /// </summary>
        [DataName("InfillSTopLayerCount")]
        [DataNameOver("InfillSTopLayerCountOver")]
        [Default(3)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueMaxMin<int> InfillSTopLayerCount { get; protected set; }

        [DataName("InfillSBottomLayerCount")]
        [DataNameOver("InfillSBottomLayerCountOver")]
        [Default(3)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueMaxMin<int> InfillSBottomLayerCount { get; protected set; }

        /// <summary>
        /// Inset0Count is listed for the OPEN edition only, so under any other licensed edition
        /// that fails the ANDFlags test it stays disabled whatever the mask type.
        /// </summary>
        [DataName("Inset0Count")]
        [DataNameOver("Inset0CountOver")]
        [Default(1)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition(Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueMaxMin<int> Inset0Count { get; protected set; }

        [DataName("InsetXPCount")]
        [DataNameOver("InsetXPCountOver")]
        [Default(2)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.INTERNAL_MASK | Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueMaxMin<int> InsetXPCount { get; protected set; }

        [DataName("GenerateFiberPerimeters")]
        [DataNameOver("GenerateFiberPerimetersOver")]
        [Default(false)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.INTERNAL_MASK | Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueSimple<bool> GenerateFiberPerimeters { get; protected set; }

        [DataName("InsetFOuterCount")]
        [DataNameOver("InsetFOuterCountOver")]
        [Default(2)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.INTERNAL_MASK | Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueMaxMin<int> InsetFOuterCount { get; protected set; }

        [DataName("InsetFInnerCount")]
        [DataNameOver("InsetFInnerCountOver")]
        [Default(2)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.INTERNAL_MASK | Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueMaxMin<int> InsetFInnerCount { get; protected set; }

        [DataName("InsetXPOuterWithFiberCount")]
        [DataNameOver("InsetXPOuterWithFiberCountOver")]
        [Default(1)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.INTERNAL_MASK | Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueMaxMin<int> InsetXPOuterWithFiberCount { get; protected set; }

        [DataName("InsetXPInnerWithFiberCount")]
        [DataNameOver("InsetXPInnerWithFiberCountOver")]
        [Default(1)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.INTERNAL_MASK | Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueMaxMin<int> InsetXPInnerWithFiberCount { get; protected set; }

        [DataName("GenerateFiberInfill")]
        [DataNameOver("GenerateFiberInfillOver")]
        [Default(false)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.INTERNAL_MASK | Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueSimple<bool> GenerateFiberInfill { get; protected set; }

        [DataName("InfillFType")]
        [DataNameOver("InfillFTypeOver")]
        [Default(FiberInfillType.CELLULAR_ISOGRID)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.INTERNAL_MASK | Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueSimple<FiberInfillType> InfillFType { get; protected set; }

        /// <summary>
        /// The density values declare a range of 0 to 100, and the rib and fill angles declare 0 to
        /// 180, through MinValue and MaxValue on their ValueMaxMin wrappers.
        /// </summary>
        [DataName("InfillFRhombicFillDensity")]
        [DataNameOver("InfillFRhombicFillDensityOver")]
        [Default(30)]
        [MinValue(0)]
        [MaxValue(100)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.INTERNAL_MASK | Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFRhombicFillDensity { get; protected set; }

        [DataName("InfillFRhombicFirstRibAngle")]
        [DataNameOver("InfillFRhombicFirstRibAngleOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(180)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.INTERNAL_MASK | Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFRhombicFirstRibAngle { get; protected set; }

        [DataName("InfillFRhombicSecondRibAngle")]
        [DataNameOver("InfillFRhombicSecondRibAngleOver")]
        [Default(90)]
        [MinValue(0)]
        [MaxValue(180)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.INTERNAL_MASK | Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFRhombicSecondRibAngle { get; protected set; }

        [DataName("InfillFAnisogridFillDensity")]
        [DataNameOver("InfillFAnisogridFillDensityOver")]
        [Default(30)]
        [MinValue(0)]
        [MaxValue(100)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.INTERNAL_MASK | Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFAnisogridFillDensity { get; protected set; }

        [DataName("InfillFAnisogridFillAngle")]
        [DataNameOver("InfillFAnisogridFillAngleOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(180)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.INTERNAL_MASK | Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFAnisogridFillAngle { get; protected set; }

        /// <summary>
        /// The ribs angle range is narrower, from 5 to 170, so neither bound can be 0 or 180.
        /// </summary>
        [DataName("InfillFAnisogridRibsAngle")]
        [DataNameOver("InfillFAnisogridRibsAngleOver")]
        [Default(30)]
        [MinValue(5)]
        [MaxValue(170)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.INTERNAL_MASK | Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFAnisogridRibsAngle { get; protected set; }

        [DataName("InfillFIsogridFillDensity")]
        [DataNameOver("InfillFIsogridFillDensityOver")]
        [Default(30)]
        [MinValue(0)]
        [MaxValue(100)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.INTERNAL_MASK | Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFIsogridFillDensity { get; protected set; }

        [DataName("InfillFIsogridFillAngle")]
        [DataNameOver("InfillFIsogridFillAngleOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(180)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.INTERNAL_MASK | Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFIsogridFillAngle { get; protected set; }

        [DataName("InfillFTetragridFillDensity")]
        [DataNameOver("InfillFTetragridFillDensityOver")]
        [Default(30)]
        [MinValue(0)]
        [MaxValue(80)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFTetragridFillDensity { get; protected set; }

        [DataName("InfillFTetragridFillAngle")]
        [DataNameOver("InfillFTetragridFillAngleOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(180)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFTetragridFillAngle { get; protected set; }

        [DataName("InfillFTetragridRibsAngle")]
        [DataNameOver("InfillFTetragridRibsAngleOver")]
        [Default(30)]
        [MinValue(5)]
        [MaxValue(170)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFTetragridRibsAngle { get; protected set; }

        /// <summary>
        /// The side angle is bounded from 10 to 89.
        /// </summary>
        [DataName("InfillFTetragridSideAngle")]
        [DataNameOver("InfillFTetragridSideAngleOver")]
        [Default(60)]
        [MinValue(10)]
        [MaxValue(89)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFTetragridSideAngle { get; protected set; }

        /// <summary>
        /// The solid angle list is one slash-separated string, defaulting to "0/60/-60", not a
        /// numeric ValueMaxMin. No range attribute applies to it.
        /// </summary>
        [DataName("InfillFSolidAngleList")]
        [DataNameOver("InfillFSolidAngleListOver")]
        [Default("0/60/-60")]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.INTERNAL_MASK | Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueSimple<string> InfillFSolidAngleList { get; protected set; }

        [DataName("InfillPCellularFillDensity")]
        [DataNameOver("InfillPCellularFillDensityOver")]
        [Default(50)]
        [MinValue(0)]
        [MaxValue(100)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.INTERNAL_MASK | Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueMaxMin<int> InfillPCellularFillDensity { get; protected set; }

        [DataName("InfillPCellularFillType")]
        [DataNameOver("InfillPCellularFillTypeOver")]
        [Default(InfillType.GRID)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.INTERNAL_MASK | Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueSimple<InfillType> InfillPCellularFillType { get; protected set; }

        /// <summary>
        /// The cellular fill angle declares 0 to 360 as doubles. The step below allows negatives
        /// down to -360.
        /// </summary>
        [DataName("InfillPCellularFillAngle")]
        [DataNameOver("InfillPCellularFillAngleOver")]
        [Default(0d)]
        [MinValue(0d)]
        [MaxValue(360d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.INTERNAL_MASK | Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueMaxMin<double> InfillPCellularFillAngle { get; protected set; }

        [DataName("InfillPCellularFillAngleStep")]
        [DataNameOver("InfillPCellularFillAngleStepOver")]
        [Default(0d)]
        [MinValue(-360d)]
        [MaxValue(360d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [MaskType(Aura.Models.Enums.MaskType.INTERNAL_MASK | Aura.Models.Enums.MaskType.FULL_MASK)]
        [JsonProperty]
        public ValueMaxMin<double> InfillPCellularFillAngleStep { get; protected set; }

        /// <summary>
        /// Overrides the base ParentGUID so it can carry the ForeignKey attribute that points at
        /// EntityWithLayupData.
        /// </summary>
        [ForeignKey("EntityWithLayupData")]
        [DataName("ParentGUID")]
        public override Guid ParentGUID { get; set; }

        #region Constructor
        /// <summary>
        /// Hooks the mask type handler after base(row) has run. MaskType must already be non-null
        /// at that point, or the subscription throws NullReferenceException.
        /// </summary>
        public MaskRule(DataRow row)
            : base(row) {
            MaskType.PropertyChanged += OnMaskTypeOnPropertyChanged;
        }

        public MaskRule(Guid parentGuid, bool isTemp)
            : base(parentGuid, isTemp) {
        }

        public MaskRule(BaseSettingsWithParent<EntityWithLayupData> settings)
            : base(settings) {
            MaskType.PropertyChanged += OnMaskTypeOnPropertyChanged;
        }

        /// <summary>
        /// Chains to the copy constructor, then assigns ParentGUID and IsTemp. Because they are
        /// assigned after the copy, these arguments take precedence over whatever the copied
        /// settings carried.
        /// </summary>
        public MaskRule(BaseSettingsWithParent<EntityWithLayupData> settings, Guid parentGuid, bool isTemp)
            : this(settings) {
            MaskType.PropertyChanged += OnMaskTypeOnPropertyChanged;
            ParentGUID = parentGuid;
            IsTemp = isTemp;
        }

        public MaskRule()
        {
        }

        /// <summary>
        /// A rule read from an input file gets its values enabled by edition, as a rule read from
        /// the database does.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context) => SyncEdition();

        /// <summary>
        /// Builds a rule from a profile. MaskType starts as INTERNAL_MASK instead of coming from
        /// the profile, and every other value comes from the profile's Clone() cast back to its
        /// concrete wrapper type. A clone of a different type would throw InvalidCastException.
        /// </summary>
        public MaskRule(int priority, int layerIndex, ProfileSettings profile, Guid parentGuid, bool isTemp) : base(parentGuid, isTemp) {
            Priority = priority;
            LayerIndex = layerIndex;
            MaskType = new ValueSimple<MaskType>(Aura.Models.Enums.MaskType.INTERNAL_MASK, null);
            InfillSTopLayerCount = (ValueMaxMin<int>)profile.InfillSTopLayerCount.Clone();
            InfillSBottomLayerCount = (ValueMaxMin<int>)profile.InfillSBottomLayerCount.Clone();
            Inset0Count = (ValueMaxMin<int>)profile.Inset0Count.Clone();
            InsetXPCount = (ValueMaxMin<int>)profile.InsetXPCount.Clone();
            GenerateFiberPerimeters = (ValueSimple<bool>)profile.GenerateFiberPerimeters.Clone();
            InsetFOuterCount = (ValueMaxMin<int>)profile.InsetFOuterCount.Clone();
            InsetFInnerCount = (ValueMaxMin<int>)profile.InsetFInnerCount.Clone();
            InsetXPOuterWithFiberCount = (ValueMaxMin<int>)profile.InsetXPOuterWithFiberCount.Clone();
            InsetXPInnerWithFiberCount = (ValueMaxMin<int>)profile.InsetXPInnerWithFiberCount.Clone();
            GenerateFiberInfill = (ValueSimple<bool>)profile.GenerateFiberInfill.Clone();
            InfillFType = (ValueSimple<FiberInfillType>)profile.InfillFType.Clone();
            InfillFRhombicFillDensity = (ValueMaxMin<int>)profile.InfillFRhombicFillDensity.Clone();
            InfillFRhombicFirstRibAngle = (ValueMaxMin<int>)profile.InfillFRhombicFirstRibAngle.Clone();
            InfillFRhombicSecondRibAngle = (ValueMaxMin<int>)profile.InfillFRhombicSecondRibAngle.Clone();
            InfillFAnisogridFillDensity = (ValueMaxMin<int>)profile.InfillFAnisogridFillDensity.Clone();
            InfillFAnisogridFillAngle = (ValueMaxMin<int>)profile.InfillFAnisogridFillAngle.Clone();
            InfillFAnisogridRibsAngle = (ValueMaxMin<int>)profile.InfillFAnisogridRibsAngle.Clone();
            InfillFIsogridFillDensity = (ValueMaxMin<int>)profile.InfillFIsogridFillDensity.Clone();
            InfillFIsogridFillAngle = (ValueMaxMin<int>)profile.InfillFIsogridFillAngle.Clone();
            InfillFTetragridFillDensity = (ValueMaxMin<int>)profile.InfillFTetragridFillDensity.Clone();
            InfillFTetragridFillAngle = (ValueMaxMin<int>)profile.InfillFTetragridFillAngle.Clone();
            InfillFTetragridRibsAngle = (ValueMaxMin<int>)profile.InfillFTetragridRibsAngle.Clone();
            InfillFTetragridSideAngle = (ValueMaxMin<int>)profile.InfillFTetragridSideAngle.Clone();
            InfillFSolidAngleList = (ValueSimple<string>)profile.InfillFSolidAngleList.Clone();
            InfillPCellularFillDensity = (ValueMaxMin<int>)profile.InfillPCellularFillDensity.Clone();
            InfillPCellularFillType = (ValueSimple<InfillType>)profile.InfillPCellularFillType.Clone();
            InfillPCellularFillAngle = (ValueMaxMin<double>)profile.InfillPCellularFillAngle.Clone();
            InfillPCellularFillAngleStep = (ValueMaxMin<double>)profile.InfillPCellularFillAngleStep.Clone();
            // Runs only once every value property is assigned. SyncEdition dereferences each
            // IValue it finds, so a property still null here would throw.
            SyncEdition();
            SetPropertyChangedReference();
            // Subscribed last, after the initial SyncEdition and SetPropertyChangedReference, so
            // later MaskType value changes re-evaluate enablement.
            MaskType.PropertyChanged += OnMaskTypeOnPropertyChanged;
        }

        #endregion

        /// <summary>
        /// Enablement is recomputed when the MaskType value object reports its value changed.
        /// Its other notifications leave the enabled flags as they are.
        /// </summary>
        protected void OnMaskTypeOnPropertyChanged(object o, PropertyChangedEventArgs e) {
            // Comparing against nameof(IValue.Value), which is "Value", filters out notifications
            // for any other property of the wrapper.
            if (e.PropertyName == nameof(IValue.Value)) {
                SyncEdition();
            }
        }

        /// <summary>
        /// Recomputes IsEnabled for every public property that has a DataName, including inherited
        /// ones, since the attribute lookup passes inherit true. Properties that are not IValue are
        /// skipped.
        /// </summary>
        public override void SyncEdition() {
            PropertyInfo[] properties = GetType().GetProperties();
            // This filter is what separates stored settings from helper properties. A new value
            // property without DataName would never have its enablement set here.
            List<PropertyInfo> useProperties = properties.Where(e => e.GetCustomAttributes(typeof(DataNameAttribute), true).Any()).ToList();

            foreach (PropertyInfo valuePropertyType in useProperties) {
                if (valuePropertyType.GetCustomAttributes(typeof(EditionAttribute), true).Any()) {
                    EditionAttribute editAttribute = (EditionAttribute) valuePropertyType.GetCustomAttribute(typeof(EditionAttribute));
                    Edition reqEdition = (editAttribute?.ValueEdition).Value;
                    MaskTypeAttribute maskAttribute = (MaskTypeAttribute) valuePropertyType.GetCustomAttribute(typeof(MaskTypeAttribute));
                    MaskType? maskType = maskAttribute?.ValueMaskType;
                    // With a MaskType attribute, both ANDFlags tests must pass, combined with the
                    // non-short-circuit &. For example, InsetXPCount needs its editions to match
                    // LM.License.Edition and INTERNAL_MASK | FULL_MASK to match MaskType.Total.
                    // Without the attribute, only the edition test counts.
                    if (maskType != null) {
                        ((IValue) valuePropertyType.GetValue(this)).IsEnabled = EnumExtensions.ANDFlags(reqEdition, LM.License.Edition) & EnumExtensions.ANDFlags(maskType.Value, MaskType.Total);
                    } else {
                        ((IValue) valuePropertyType.GetValue(this)).IsEnabled = EnumExtensions.ANDFlags(reqEdition, LM.License.Edition);
                    }
                } else {
                    // Properties such as ParentGUID and the model strings have a DataName but are
                    // not IValue, so the cast gives null and nothing is set.
                    IValue value = valuePropertyType.GetValue(this) as IValue;
                    if (value != null) {
                        value.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Two rules match only if the base comparison passes and ModelName, LayerIndex, Priority,
        /// ModelType and Model are all equal. For example, rules identical except for Priority 1
        /// and 2 compare as false.
        /// </summary>
        public override bool EqualsWithoutTemp(object obj) {
            if (base.EqualsWithoutTemp(obj) == false) {
                return false;
            }
            // The cast assumes that a passing base comparison implies obj is a MaskRule. Any other
            // type would throw InvalidCastException here.
            MaskRule ef = (MaskRule) obj;
            // String comparisons here are ordinal and case-sensitive, so "Part" and "part" count
            // as different models.
            if (ef.ModelName.Equals(ModelName) && ef.LayerIndex == LayerIndex && ef.Priority == Priority) {
                if (ef.ModelType == ModelType) {
                    return ef.Model == Model;
                }
            }
            return false;
        }
    }
}

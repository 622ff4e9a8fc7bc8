/*
 * Holds one layup rule, a set of perimeter and infill print values that apply over a layer index
 * and a height range, under a parent record linked through ParentGUID. A rule can be built from a
 * profile, whose 26 values are cloned in, or from a database row, from another rule, or empty.
 * Most values are ValueMaxMin or ValueSimple wrappers carrying DataName, Default, MinValue,
 * MaxValue and Edition attributes, and the reflective constructor reads the Default attribute from
 * them. CheckAngles parses the slash-separated solid angle list, and CheckAngleList and
 * GetTrueAngles apply it to InfillFSolidAngleList.Total.
 */
using Newtonsoft.Json;
using Aura.Models.Enums;
using SettingsDB.Attributes;
using SettingsDB.Enums;
using SettingsDB.Factory;
using SettingsDB.Helpers;
using SettingsDB.Settings.Profile;
using SettingsDB.Settings.ProjectSettings;
using SettingsDB.ValueGeneric;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace SettingsDB.Settings
{
    /// <summary>
    /// Besides the plain index, priority and height fields, each setting is a wrapper object with a
    /// public getter and a protected setter, so outside code changes values through the wrapper and
    /// not by replacing it.
    /// </summary>
    [TableName(valueName: "LayupRule")]
    public class LayupRule : BaseSettingsWithParent<EntityWithLayupData>
    {
        #region DataName
        /// <summary>
        /// Set with no rounding and no range check; EqualsWithoutTemp compares it exactly.
        /// </summary>
        private int _layerIndex;

        /// <summary>
        /// Protected, so a subclass can write it directly and skip the three-decimal rounding that
        /// the StartHeightMM setter applies.
        /// </summary>
        protected double _startHeightMM;

        /// <summary>
        /// Same access as _startHeightMM: a direct write from a subclass skips the rounding in
        /// EndHeightMM.
        /// </summary>
        protected double _endHeightMM;

        protected int _priority;

        /// <summary>
        /// From here on each field backs one JsonProperty wrapper property of the same name, and
        /// the profile constructor fills it from the matching profile value.
        /// </summary>
        private SettingsDB.ValueGeneric.ValueMaxMin<int> _inset0Count;

        private SettingsDB.ValueGeneric.ValueMaxMin<int> _insetXPCount;

        private SettingsDB.ValueGeneric.ValueSimple<bool> _generateFiberPerimeters;

        private SettingsDB.ValueGeneric.ValueMaxMin<int> _insetFOuterCount;

        private SettingsDB.ValueGeneric.ValueMaxMin<int> _insetFInnerCount;

        private SettingsDB.ValueGeneric.ValueMaxMin<int> _insetXPOuterWithFiberCount;

        private SettingsDB.ValueGeneric.ValueMaxMin<int> _insetXPInnerWithFiberCount;

        private SettingsDB.ValueGeneric.ValueSimple<bool> _generateFiberInfill;

        private SettingsDB.ValueGeneric.ValueSimple<FiberInfillType> _infillFType;

        private SettingsDB.ValueGeneric.ValueMaxMin<int> _infillFRhombicFillDensity;

        private SettingsDB.ValueGeneric.ValueMaxMin<int> _infillFRhombicFirstRibAngle;

        private SettingsDB.ValueGeneric.ValueMaxMin<int> _infillFRhombicSecondRibAngle;

        private SettingsDB.ValueGeneric.ValueMaxMin<int> _infillFAnisogridFillDensity;

        private SettingsDB.ValueGeneric.ValueMaxMin<int> _infillFAnisogridFillAngle;

        private SettingsDB.ValueGeneric.ValueMaxMin<int> _infillFAnisogridRibsAngle;

        private SettingsDB.ValueGeneric.ValueMaxMin<int> _infillFIsogridFillDensity;

        private SettingsDB.ValueGeneric.ValueMaxMin<int> _infillFIsogridFillAngle;

        private SettingsDB.ValueGeneric.ValueMaxMin<int> _infillFTetragridFillDensity;

        private SettingsDB.ValueGeneric.ValueMaxMin<int> _infillFTetragridFillAngle;

        private SettingsDB.ValueGeneric.ValueMaxMin<int> _infillFTetragridRibsAngle;

        private SettingsDB.ValueGeneric.ValueMaxMin<int> _infillFTetragridSideAngle;

        private SettingsDB.ValueGeneric.ValueSimple<string> _infillFSolidAngleList;

        private SettingsDB.ValueGeneric.ValueMaxMin<int> _infillPCellularFillDensity;

        private SettingsDB.ValueGeneric.ValueSimple<InfillType> _infillPCellularFillType;

        private SettingsDB.ValueGeneric.ValueMaxMin<double> _infillPCellularFillAngle;

        private SettingsDB.ValueGeneric.ValueMaxMin<double> _infillPCellularFillAngleStep;
        #endregion

        #region Property
        [DataName(value: "LayerIndex")]
        public int LayerIndex
        {
            get
            {
                return _layerIndex;
            }
            set
            {
                _layerIndex = value;
            }
        }

        [DataName(value: "StartHeightMM")]
        public double StartHeightMM
        {
            get
            {
                return _startHeightMM;
            }
            // Rounds to three decimals (micrometre steps) before storing, and only then calls
            // OnPropertyChanged, so listeners read the rounded value; for example 1.23456 is
            // stored as 1.235.
            set
            {
                _startHeightMM = Math.Round(value, 3);

                OnPropertyChanged("StartHeightMM");
            }
        }

        /// <summary>
        /// Derived from the rounded millimetre value and not stored; the int cast truncates toward
        /// zero instead of rounding, so a product that lands a hair below a whole number comes out
        /// one micrometre lower.
        /// </summary>
        public int StartHeightUM
        {
            get
            {
                return (int)(StartHeightMM * 1000);
            }
        }

        [DataName(value: "EndHeightMM")]
        public double EndHeightMM
        {
            get
            {
                return _endHeightMM;
            }
            // Same three-decimal rounding as StartHeightMM; nothing here checks that the end
            // height is above the start height.
            set
            {
                _endHeightMM = Math.Round(value, 3);

                OnPropertyChanged("EndHeightMM");
            }
        }

        public int EndHeightUM
        {
            get
            {
                return (int)(EndHeightMM * 1000);
            }
        }

        [DataName(value: "Priority")]
        public int Priority
        {
            get
            {
                return _priority;
            }
            set
            {
                _priority = value;
                OnPropertyChanged("Priority");
            }
        }

        /// <summary>
        /// Range 0 to 10000 with default 1; unlike every other wrapper in this class, its Edition
        /// attribute lists only OPEN.
        /// </summary>
        [DataName(value: "Inset0Count")]
        [DataNameOver(value: "Inset0CountOver")]
        [Default(value: 1)]
        [MinValue(value: 0)]
        [MaxValue(value: 10000)]
        [Edition(valueEdition: LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> Inset0Count
        {
            get
            {
                return _inset0Count;
            }
            // The setter is protected, but the reflective constructor can still assign it through
            // PropertyParserHelper.SetValue when the source rule lacks a value.
            protected set
            {
                _inset0Count = value;
            }
        }

        [DataName(value: "InsetXPCount")]
        [DataNameOver(value: "InsetXPCountOver")]
        [Default(value: 2)]
        [MinValue(value: 0)]
        [MaxValue(value: 10000)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InsetXPCount
        {
            get
            {
                return _insetXPCount;
            }
            protected set
            {
                _insetXPCount = value;
            }
        }

        /// <summary>
        /// A bool wrapper with no MinValue or MaxValue attributes; the default is false.
        /// </summary>
        [DataName(value: "GenerateFiberPerimeters")]
        [DataNameOver(value: "GenerateFiberPerimetersOver")]
        [Default(value: false)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> GenerateFiberPerimeters
        {
            get
            {
                return _generateFiberPerimeters;
            }
            protected set
            {
                _generateFiberPerimeters = value;
            }
        }

        [DataName(value: "InsetFOuterCount")]
        [DataNameOver(value: "InsetFOuterCountOver")]
        [Default(value: 2)]
        [MinValue(value: 0)]
        [MaxValue(value: 10000)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InsetFOuterCount
        {
            get
            {
                return _insetFOuterCount;
            }
            protected set
            {
                _insetFOuterCount = value;
            }
        }

        [DataName(value: "InsetFInnerCount")]
        [DataNameOver(value: "InsetFInnerCountOver")]
        [Default(value: 2)]
        [MinValue(value: 0)]
        [MaxValue(value: 10000)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InsetFInnerCount
        {
            get
            {
                return _insetFInnerCount;
            }
            protected set
            {
                _insetFInnerCount = value;
            }
        }

        [DataName(value: "InsetXPOuterWithFiberCount")]
        [DataNameOver(value: "InsetXPOuterWithFiberCountOver")]
        [Default(value: 1)]
        [MinValue(value: 0)]
        [MaxValue(value: 10000)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InsetXPOuterWithFiberCount
        {
            get
            {
                return _insetXPOuterWithFiberCount;
            }
            protected set
            {
                _insetXPOuterWithFiberCount = value;
            }
        }

        [DataName(value: "InsetXPInnerWithFiberCount")]
        [DataNameOver(value: "InsetXPInnerWithFiberCountOver")]
        [Default(value: 1)]
        [MinValue(value: 0)]
        [MaxValue(value: 10000)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InsetXPInnerWithFiberCount
        {
            get
            {
                return _insetXPInnerWithFiberCount;
            }
            protected set
            {
                _insetXPInnerWithFiberCount = value;
            }
        }

        [DataName(value: "GenerateFiberInfill")]
        [DataNameOver(value: "GenerateFiberInfillOver")]
        [Default(value: false)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> GenerateFiberInfill
        {
            get
            {
                return _generateFiberInfill;
            }
            protected set
            {
                _generateFiberInfill = value;
            }
        }

        /// <summary>
        /// The default is given as the enum member CELLULAR_ISOGRID; the other fiber infill values
        /// in the Rhombic, Anisogrid, Isogrid and Tetragrid groups below are kept side by side
        /// whatever type is chosen.
        /// </summary>
        [DataName(value: "InfillFType")]
        [DataNameOver(value: "InfillFTypeOver")]
        [Default(value: FiberInfillType.CELLULAR_ISOGRID)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<FiberInfillType> InfillFType
        {
            get
            {
                return _infillFType;
            }
            protected set
            {
                _infillFType = value;
            }
        }

        /// <summary>
        /// The fiber fill densities in this class all allow 0 to 80 with default 30, while the
        /// InfillPCellular density further down allows up to 100.
        /// </summary>
        [DataName(value: "InfillFRhombicFillDensity")]
        [DataNameOver(value: "InfillFRhombicFillDensityOver")]
        [Default(value: 30)]
        [MinValue(value: 0)]
        [MaxValue(value: 80)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFRhombicFillDensity
        {
            get
            {
                return _infillFRhombicFillDensity;
            }
            protected set
            {
                _infillFRhombicFillDensity = value;
            }
        }

        /// <summary>
        /// The fill and first-rib angles allow 0 to 180 with default 0; the second rib defaults to
        /// 90 in the same range.
        /// </summary>
        [DataName(value: "InfillFRhombicFirstRibAngle")]
        [DataNameOver(value: "InfillFRhombicFirstRibAngleOver")]
        [Default(value: 0)]
        [MinValue(value: 0)]
        [MaxValue(value: 180)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFRhombicFirstRibAngle
        {
            get
            {
                return _infillFRhombicFirstRibAngle;
            }
            protected set
            {
                _infillFRhombicFirstRibAngle = value;
            }
        }

        [DataName(value: "InfillFRhombicSecondRibAngle")]
        [DataNameOver(value: "InfillFRhombicSecondRibAngleOver")]
        [Default(value: 90)]
        [MinValue(value: 0)]
        [MaxValue(value: 180)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFRhombicSecondRibAngle
        {
            get
            {
                return _infillFRhombicSecondRibAngle;
            }
            protected set
            {
                _infillFRhombicSecondRibAngle = value;
            }
        }

        [DataName(value: "InfillFAnisogridFillDensity")]
        [DataNameOver(value: "InfillFAnisogridFillDensityOver")]
        [Default(value: 30)]
        [MinValue(value: 0)]
        [MaxValue(value: 80)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFAnisogridFillDensity
        {
            get
            {
                return _infillFAnisogridFillDensity;
            }
            protected set
            {
                _infillFAnisogridFillDensity = value;
            }
        }

        [DataName(value: "InfillFAnisogridFillAngle")]
        [DataNameOver(value: "InfillFAnisogridFillAngleOver")]
        [Default(value: 0)]
        [MinValue(value: 0)]
        [MaxValue(value: 180)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFAnisogridFillAngle
        {
            get
            {
                return _infillFAnisogridFillAngle;
            }
            protected set
            {
                _infillFAnisogridFillAngle = value;
            }
        }

        /// <summary>
        /// The ribs angle is bounded at 5 to 170 instead of 0 to 180; the Tetragrid ribs angle
        /// below uses the same bounds and default of 30.
        /// </summary>
        [DataName(value: "InfillFAnisogridRibsAngle")]
        [DataNameOver(value: "InfillFAnisogridRibsAngleOver")]
        [Default(value: 30)]
        [MinValue(value: 5)]
        [MaxValue(value: 170)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFAnisogridRibsAngle
        {
            get
            {
                return _infillFAnisogridRibsAngle;
            }
            protected set
            {
                _infillFAnisogridRibsAngle = value;
            }
        }

        [DataName(value: "InfillFIsogridFillDensity")]
        [DataNameOver(value: "InfillFIsogridFillDensityOver")]
        [Default(value: 30)]
        [MinValue(value: 0)]
        [MaxValue(value: 80)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFIsogridFillDensity
        {
            get
            {
                return _infillFIsogridFillDensity;
            }
            protected set
            {
                _infillFIsogridFillDensity = value;
            }
        }

        [DataName(value: "InfillFIsogridFillAngle")]
        [DataNameOver(value: "InfillFIsogridFillAngleOver")]
        [Default(value: 0)]
        [MinValue(value: 0)]
        [MaxValue(value: 180)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFIsogridFillAngle
        {
            get
            {
                return _infillFIsogridFillAngle;
            }
            protected set
            {
                _infillFIsogridFillAngle = value;
            }
        }

        [DataName(value: "InfillFTetragridFillDensity")]
        [DataNameOver(value: "InfillFTetragridFillDensityOver")]
        [Default(value: 30)]
        [MinValue(value: 0)]
        [MaxValue(value: 80)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFTetragridFillDensity
        {
            get
            {
                return _infillFTetragridFillDensity;
            }
            protected set
            {
                _infillFTetragridFillDensity = value;
            }
        }

        [DataName(value: "InfillFTetragridFillAngle")]
        [DataNameOver(value: "InfillFTetragridFillAngleOver")]
        [Default(value: 0)]
        [MinValue(value: 0)]
        [MaxValue(value: 180)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFTetragridFillAngle
        {
            get
            {
                return _infillFTetragridFillAngle;
            }
            protected set
            {
                _infillFTetragridFillAngle = value;
            }
        }

        [DataName(value: "InfillFTetragridRibsAngle")]
        [DataNameOver(value: "InfillFTetragridRibsAngleOver")]
        [Default(value: 30)]
        [MinValue(value: 5)]
        [MaxValue(value: 170)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFTetragridRibsAngle
        {
            get
            {
                return _infillFTetragridRibsAngle;
            }
            protected set
            {
                _infillFTetragridRibsAngle = value;
            }
        }

        /// <summary>
        /// The narrowest range in the class, 10 to 89 with default 60.
        /// </summary>
        [DataName(value: "InfillFTetragridSideAngle")]
        [DataNameOver(value: "InfillFTetragridSideAngleOver")]
        [Default(value: 60)]
        [MinValue(value: 10)]
        [MaxValue(value: 89)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFTetragridSideAngle
        {
            get
            {
                return _infillFTetragridSideAngle;
            }
            protected set
            {
                _infillFTetragridSideAngle = value;
            }
        }

        /// <summary>
        /// Text of whole or decimal numbers separated by '/'; the default "0/60/-60" parses in
        /// CheckAngles to the list 0, 60, -60. No Min or Max attribute applies, so its validity is
        /// checked only by CheckAngles.
        /// </summary>
        [DataName(value: "InfillFSolidAngleList")]
        [DataNameOver(value: "InfillFSolidAngleListOver")]
        [Default(value: "0/60/-60")]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> InfillFSolidAngleList
        {
            get
            {
                return _infillFSolidAngleList;
            }
            protected set
            {
                _infillFSolidAngleList = value;
            }
        }

        [DataName(value: "InfillPCellularFillDensity")]
        [DataNameOver(value: "InfillPCellularFillDensityOver")]
        [Default(value: 50)]
        [MinValue(value: 0)]
        [MaxValue(value: 100)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillPCellularFillDensity
        {
            get
            {
                return _infillPCellularFillDensity;
            }
            protected set
            {
                _infillPCellularFillDensity = value;
            }
        }

        /// <summary>
        /// The plastic cellular fill type defaults to InfillType.GRID, separately from the fiber
        /// InfillFType.
        /// </summary>
        [DataName(value: "InfillPCellularFillType")]
        [DataNameOver(value: "InfillPCellularFillTypeOver")]
        [Default(value: InfillType.GRID)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<InfillType> InfillPCellularFillType
        {
            get
            {
                return _infillPCellularFillType;
            }
            protected set
            {
                _infillPCellularFillType = value;
            }
        }

        /// <summary>
        /// A double wrapper, so fractional degrees are kept; the range is 0 to 360.
        /// </summary>
        [DataName(value: "InfillPCellularFillAngle")]
        [DataNameOver(value: "InfillPCellularFillAngleOver")]
        [Default(value: 0.0)]
        [MinValue(value: 0.0)]
        [MaxValue(value: 360.0)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillPCellularFillAngle
        {
            get
            {
                return _infillPCellularFillAngle;
            }
            protected set
            {
                _infillPCellularFillAngle = value;
            }
        }

        /// <summary>
        /// The only range here that allows negative values, -360 to 360, with default 0.
        /// </summary>
        [DataName(value: "InfillPCellularFillAngleStep")]
        [DataNameOver(value: "InfillPCellularFillAngleStepOver")]
        [Default(value: 0.0)]
        [MinValue(value: -360.0)]
        [MaxValue(value: 360.0)]
        [Edition(valueEdition: LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillPCellularFillAngleStep
        {
            get
            {
                return _infillPCellularFillAngleStep;
            }
            protected set
            {
                _infillPCellularFillAngleStep = value;
            }
        }

        /// <summary>
        /// Marked JsonIgnore, so it is not written to or read from JSON and a deserialized rule
        /// needs its parent set by SetParentGuid or a constructor; the field _parentGuid is
        /// declared in the base class.
        /// </summary>
        [ForeignKey(name: "RegionData")]
        [DataName(value: "ParentGUID")]
        [JsonIgnore]
        public override Guid ParentGUID
        {
            get
            {
                return _parentGuid;
            }
            set
            {
                _parentGuid = value;

                OnPropertyChanged("ParentGUID");
            }
        }
        #endregion

        /// <summary>
        /// Goes through the ParentGUID property, so the change also reaches OnPropertyChanged.
        /// </summary>
        public void SetParentGuid(Guid guid)
        {
            ParentGUID = guid;
        }
        #region public method

        /// <summary>
        /// Uses only the validity flag from CheckAngles; an empty or null list counts as valid.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public bool CheckAngleList()
        {
            (bool valid, var _) = CheckAngles(angleStr: InfillFSolidAngleList.Total);

            return valid;
        }

        /// <summary>
        /// Falls back to a single 0 when the text does not parse, but a valid empty text yields an
        /// empty list, so callers can get zero angles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public List<int> GetTrueAngles()
        {
            (bool valid, var angles) = CheckAngles(angleStr: InfillFSolidAngleList.Total);

            if (!valid)
            {
                return new List<int> { 0 };
            }

            return angles;
        }

        /// <summary>
        /// Parses angleStr segment by segment and stops at the first bad one. For example
        /// "0/45.0/-22.5" gives 0, 45 and -22 (the midpoint rounds to even), while "0/ 60" or
        /// "0//60" gives (false, null) because spaces and empty segments are not accepted.
        /// </summary>
        public static (bool valid, List<int> angles) CheckAngles(string angleStr, CultureInfo cultureInfo = null)
        {
            // Without a culture the invariant one is used, so '.' is the decimal mark; passing a
            // culture whose decimal mark is ',' changes which strings parse.
            if (cultureInfo == null)
            {
                cultureInfo = CultureInfo.InvariantCulture;
            }

            var order = new List<int>();
            // Null and empty text both count as valid and return the empty list, not null.
            if (angleStr == null || !angleStr.Any())
            {
                return (true, order);
            }

            // Split on '/' keeps empty entries, so a leading, trailing or doubled slash makes an
            // empty segment that fails both parses below.
            var angleList = angleStr.Split('/');

            foreach (string s in angleList)
            {
                var angle = s;

                // With AllowDecimalPoint, int parsing accepts "45.0" as 45 but rejects "45.5",
                // which falls through to the double parse; AllowLeadingSign allows "-60" and
                // "+60".
                if (int.TryParse(angle, NumberStyles.AllowDecimalPoint
                                          | NumberStyles.AllowLeadingSign, cultureInfo, out int angle2))
                {
                    order.Add(angle2);
                }
                else if (double.TryParse(angle, NumberStyles.AllowDecimalPoint
                                              | NumberStyles.AllowLeadingSign, cultureInfo, out double angle3))
                {
                    // Math.Round uses banker's rounding here, so 22.5 becomes 22 and 23.5 becomes
                    // 24; the result is not limited to any angle range.
                    order.Add((int)Math.Round(angle3));
                }
                else
                {
                    // One bad segment discards the whole list, including any angles already
                    // parsed.
                    return (false, null);
                }
            }

            return (true, order);
        }
        #endregion

        #region Constructor and Clone
        /// <summary>
        /// Only passes the parent link and temp flag to the base; none of the wrapper properties is
        /// assigned here.
        /// </summary>
        public LayupRule(Guid parentGuid, bool isTemp) : base(parentGuid, isTemp)
        {
        }

        public LayupRule(DataRow row) : base(row)
        {
        }
        /// <summary>
        /// Copies through the base constructor only; the parent and temp flag come from the source
        /// as the base sets them.
        /// </summary>
        public LayupRule(LayupRule settings) : base(settings)
        {
        }

        /// <summary>
        /// Used by both Clone methods: the base copy runs first, then the given parent and temp
        /// flag replace whatever it set.
        /// </summary>
        public LayupRule(LayupRule settings, Guid parentGuid, bool isTemp) : base(settings)
        {
            ParentGUID = parentGuid;
            IsTemp = isTemp;
        }

        /// <summary>
        /// Chains to the profile constructor first, so every profile value is cloned in before the
        /// layer index, priority and heights are set; the heights pass through the rounding
        /// setters.
        /// </summary>
        public LayupRule(int layerIndex, int priority, double startHeightMM, double endHeightMM, ProfileSettings profile, Guid parentGuid, bool isTemp) : this(profile: profile, parentGuid: parentGuid, isTemp: isTemp)
        {
            LayerIndex = layerIndex;
            Priority = priority;
            StartHeightMM = startHeightMM;
            EndHeightMM = endHeightMM;
        }

        /// <summary>
        /// Leaves every wrapper property null until something assigns it, such as deserialization.
        /// </summary>
        public LayupRule()
        {
        }

        /// <summary>
        /// A rule read from an input file gets its values enabled by edition, as a rule read from
        /// the database does.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context) => SyncEdition();

        /// <summary>
        /// Each of the 26 values is taken from the profile through its Clone and cast back to its
        /// own wrapper type; a null value in the profile throws here.
        /// </summary>
        public LayupRule(ProfileSettings profile, Guid parentGuid, bool isTemp) : base(parentGuid, isTemp)
        {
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
            // SyncEdition and SetPropertyChangedReference run only after all 26 values are
            // assigned, so they work on the full set.
            SyncEdition();
            SetPropertyChangedReference();
        }

        /// <summary>
        /// Builds a non-temporary rule under parentGuid. It reads partLayupRule only to find which
        /// DataName-marked properties are null there, and fills those on this rule from their
        /// Default attribute.
        /// </summary>
        public LayupRule(LayupRule partLayupRule, Guid parentGuid) : base(parentGuid, false)
        {
            // Reflection on the runtime type, so a subclass's own DataName-marked properties are
            // included too.
            var props = GetType().GetProperties();

            var properties = props.Where(e => e.GetCustomAttributes(typeof(DataNameAttribute), true).Any()).ToList();
            foreach (var property in properties)
            {
                // Only properties whose value on partLayupRule is null are handled; value types
                // such as LayerIndex and ParentGUID are never null and are skipped.
                if (property.GetValue(partLayupRule) == null)
                {
                    // A property with no Default attribute, or a default of null, is left unset.
                    var defautAttr = (DefaultAttribute)property.GetCustomAttribute(typeof(DefaultAttribute));
                    var defaultValue = defautAttr?.Value;
                    if (defaultValue != null)
                        PropertyParserHelper.SetValue(property, this, defaultValue, null);
                }
            }

            // Same closing steps as the profile constructor, run after all defaults have been
            // applied.
            SyncEdition();
            SetPropertyChangedReference();
        }

        /// <summary>
        /// Keeps this rule's parent and temp flag.
        /// </summary>
        public LayupRule Clone()
        {
            return new LayupRule(settings: this, parentGuid: ParentGUID, isTemp: IsTemp);
        }

        /// <summary>
        /// Like Clone(), but the copy's GUID is replaced after construction, so the copy can be
        /// stored as a separate record.
        /// </summary>
        public LayupRule Clone(Guid guid)
        {
            var ruleClone = new LayupRule(settings: this, parentGuid: ParentGUID, isTemp: IsTemp);

            ruleClone.GUID = guid;

            return ruleClone;
        }

        /// <summary>
        /// Adds the height, priority and layer index checks to whatever the base compares; the base
        /// result decides first, so these fields are compared only when it passes.
        /// </summary>
        public override bool EqualsWithoutTemp(object obj)
        {
            if (!base.EqualsWithoutTemp(obj))
            {
                return false;
            }

            // The cast relies on the base check having accepted obj.
            var settings = (LayupRule)obj;

            // The heights are compared with a tolerance of 0.00001 mm, far below the 0.001 mm
            // rounding step, so two heights that round to the same value compare equal; for
            // example 1.2 and 1.2000000001 match.
            return Math.Abs(StartHeightMM - settings.StartHeightMM) < 0.00001 &&
                   Priority == settings.Priority &&
                   Math.Abs(EndHeightMM - settings.EndHeightMM) < 0.00001 &&
                   settings.Priority == Priority &&
                   settings.LayerIndex == LayerIndex;
        }
        #endregion
    }
}

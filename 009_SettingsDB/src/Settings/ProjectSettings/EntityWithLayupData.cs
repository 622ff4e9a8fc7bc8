/*
 * Holds one model's layup and mask rule settings, mapped to the EntityWithLayupData table, with an
 * enabled flag and two data switches that the setters keep from both being true. Each change to
 * these flags raises a property change notice. Two constructors start with empty rule lists, and
 * the third takes the caller's lists and stores the model type as its enum name. EqualsWithoutTemp
 * compares every mapped value plus both rule lists in order.
 */
using Aura.Models;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SettingsDB.Attributes;
using System;
using Aura.Models.Enums;

namespace SettingsDB.Settings.ProjectSettings
{
    [TableName("EntityWithLayupData")]
    public class EntityWithLayupData : BaseSettings
    {
        public List<LayupRule> LayupRules { get; protected set; }
        public List<MaskRule> MaskRules { get; protected set; }
        

        [DataName("ModelName")]
        public string ModelName { get; protected set; }

        [DataName("ModelType")]
        public string ModelType { get; protected set; }

        [DataName("Model")]
        public string Model { get; protected set; }

        [DataName("IsEnabled")]
        public bool IsEnabled { get => _isEnabled; set { _isEnabled = value; OnPropertyChanged(nameof(IsEnabled)); } }
        protected bool _isEnabled;

        [DataName("EnableLayupData")]
        public bool EnableLayupData
        {
            get => _enableLayupData;
            set
            {
                _enableLayupData = value;
                // Turning layup on switches mask off first. That inner setter sees false, so it
                // does not call back here, and listeners get the EnableMaskData notice before this
                // one.
                if (_enableLayupData == true)
                {
                    EnableMaskData = false;
                }
                OnPropertyChanged(nameof(EnableLayupData));
            }
        }
        private bool _enableLayupData;

        [DataName("EnableMaskData")]
        public bool EnableMaskData
        {
            get => _enableMaskData;
            set
            {
                _enableMaskData = value;
                // Mirrors the layup setter: true here forces EnableLayupData to false, so after
                // any set at most one of the two is true.
                if (_enableMaskData == true)
                {
                    EnableLayupData = false;
                }
                OnPropertyChanged(nameof(EnableMaskData));
            }
        }
        private bool _enableMaskData;

        /// <summary>
        /// Both rule lists start empty here, and neither carries a DataName attribute.
        /// </summary>
        public EntityWithLayupData(DataRow row) : base(row)
        {
            LayupRules = new List<LayupRule>();
            MaskRules = new List<MaskRule>();
        }

        public EntityWithLayupData(bool isEnabled, bool enabledMaskData, bool enabledLayupData) : base(false)
        {
            LayupRules = new List<LayupRule>();
            IsEnabled = isEnabled;
            MaskRules = new List<MaskRule>();
            // Layup is assigned before mask, so when both arguments are true, mask wins: setting
            // EnableMaskData to true clears EnableLayupData, which leaves layup false and mask
            // true.
            EnableLayupData = enabledLayupData;
            EnableMaskData = enabledMaskData;
        }

        public EntityWithLayupData(Guid guid, List<LayupRule> layupRules, List<MaskRule> maskRules, string modelName, string model, ModelType modelType, bool enabled,
                            bool enabledLayupData, bool enabledMaskData,
                            bool isTemp) : base(isTemp)
        {
            GUID = guid;
            IsTemp = isTemp;
            // The caller's list instances are kept as they are, so later edits to those lists show
            // up here.
            LayupRules = layupRules;
            MaskRules = maskRules;
            ModelName = modelName;
            Model = model;
            // Stored as the enum member's name; a value with no named member gives null.
            ModelType = Enum.GetName(typeof(ModelType), modelType);
            IsEnabled = enabled;
            // Same order as the short constructor, so mask wins when both flags are true.
            EnableLayupData = enabledLayupData;
            EnableMaskData = enabledMaskData;
        }
        
        public override bool EqualsWithoutTemp(object obj)
        {
            var settings = (EntityWithLayupData)obj;

            // SequenceEqual is order-sensitive, so the same rules in a different order compare
            // unequal.
            return base.EqualsWithoutTemp(obj) &&
                   this.ModelName == settings.ModelName &&
                   this.LayupRules.SequenceEqual(settings.LayupRules) &&
                   this.MaskRules.SequenceEqual(settings.MaskRules) &&
                   this.ModelType == settings.ModelType &&
                   this.Model == settings.Model &&
                   this.IsEnabled == settings.IsEnabled &&
                   this.EnableLayupData == settings.EnableLayupData &&
                   this.EnableMaskData == settings.EnableMaskData;
        }
        
    }
}

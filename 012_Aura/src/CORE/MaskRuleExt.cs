/*
 * Extends a stored mask rule with an EntityModel for its mesh and a selection flag. A rule can be
 * built from a stored rule by decoding its model string, copied from another rule with a cloned or
 * shared mesh, or built from a mesh with a profile or a part mask. ToMaskRule writes the mesh back
 * into the stored fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using devDept.Eyeshot;
using SettingsDB.Settings.Profile;
using SettingsDB.ValueGeneric;

namespace Aura.CORE
{
	public class MaskRuleExt : SettingsDB.Settings.MaskRule
	{
		public MaskRuleExt(SettingsDB.Settings.MaskRule maskRule, Layer layer) : base(maskRule)
		{
			this.EntityModel = new EntityModel(base.Model, base.ModelName, base.ModelType, layer);
			base.GUID = maskRule.GUID;
		}
		public MaskRuleExt(MaskRuleExt maskRuleExt, Guid parentGuid, bool isTemp) : base(maskRuleExt, parentGuid, isTemp)
		{
			// Clones the model, so this copy gets its own mesh, unlike the single-argument
			// constructor.
			this.EntityModel = (EntityModel)maskRuleExt.EntityModel.Clone();
		}
		/// <summary>
		/// A copy of the rule's settings, identity and selection that shares its mesh, as a part's
		/// saved copy shares the part's mesh.
		/// </summary>
		public MaskRuleExt(MaskRuleExt maskRuleExt) : base(maskRuleExt)
		{
			this.EntityModel = maskRuleExt.EntityModel;
			base.GUID = maskRuleExt.GUID;
			this.IsSelected = maskRuleExt.IsSelected;
		}
		public MaskRuleExt(EntityModel entityModel, int layerIndex, int priority, ProfileSettings profile, Guid parentGuid, bool isTemp) : base(priority, layerIndex, profile, parentGuid, isTemp)
		{
			this.EntityModel = (EntityModel)entityModel.Clone();
		}
		public MaskRuleExt(EntityModel entityModel, int layerIndex, int priority, SettingsDB.Settings.MaskRule partMask, Guid parentGuid, bool isTemp) : base(parentGuid, isTemp)
		{
			this.EntityModel = (EntityModel)entityModel.Clone();
			base.LayerIndex = layerIndex;
			base.Priority = priority;
			// Copies every DataName-tagged property whose value on partMask is an IValueDB into
			// both the base and total values of this rule's matching value. Other properties keep
			// what the base constructor set.
			using (IEnumerator<PropertyInfo> enumerator = (from x in base.GetType().GetProperties()
			where x.GetCustomAttributes(typeof(SettingsDB.Attributes.DataNameAttribute), true).Any<object>()
			select x).ToList<PropertyInfo>().GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					IValueDB valueBase = enumerator.Current.GetValue(partMask) as IValueDB;
					if (valueBase != null)
					{
						IValueDB valueExt = (IValueDB)enumerator.Current.GetValue(this);
						valueExt.SetBaseValue(valueBase);
						valueExt.SetTotalValue(valueBase);
					}
				}
			}
			base.SyncEdition();
			// The handler is attached only after the values are copied and synced, so those steps
			// run without it.
			base.MaskType.PropertyChanged += base.OnMaskTypeOnPropertyChanged;
		}
		public EntityModel EntityModel { get; private set; }
		public bool IsSelected
		{
			get
			{
				return this._isSelected;
			}
			set
			{
				this._isSelected = value;
				this.OnPropertyChanged("IsSelected");
			}
		}
		/// <summary>
		/// Stores the model type name, name and Base64 mesh in the base fields, then returns this
		/// same object, not a copy.
		/// </summary>
		public SettingsDB.Settings.MaskRule ToMaskRule()
		{
			base.ModelType = this.EntityModel.ModelType.ToString();
			base.ModelName = this.EntityModel.Name;
			base.Model = this.EntityModel.ConvertEntityToString();
			return this;
		}
		public override bool EqualsWithoutTemp(object obj)
		{
			return base.EqualsWithoutTemp(obj) && this.EntityModel.Equals(((MaskRuleExt)obj).EntityModel) && this.IsSelected == ((MaskRuleExt)obj).IsSelected;
		}
		private bool _isSelected;
	}
}

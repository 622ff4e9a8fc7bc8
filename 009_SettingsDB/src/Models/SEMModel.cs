/*
 * Wraps one slot/extruder/material record and keeps its GUID fields in step with the chosen
 * extruder and material objects, raising change events. The Extruder and Material setters write
 * the matching GUID field and null the other one of each pair. Replacing the extruder can clear
 * the material. The constructor subscribes to the slot's type changes and clears stale GUIDs;
 * Dispose removes that subscription. IsGood then judges whether material, extruder and slot type
 * agree.
 */
using System;
using Aura.Models.Enums;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using SettingsDB.Enums;
using SettingsDB.Helpers;
using SettingsDB.Settings;
using SettingsDB.ValueGeneric;

namespace SettingsDB.Models
{
	[JsonConverter(typeof(SEMModelJsonConverter))]
	public class SEMModel : ISEMModel, INotifyPropertyChanged, IDisposable
	{
		protected IExtruder _extruder;

		protected IMaterial _material;

		private readonly SlotExtruderMaterialSetting _semSettings;

		[JsonIgnore]
		public SlotExtruderMaterialSetting SemSettings => _semSettings;

		[JsonIgnore]
		public Guid GUID => SemSettings.GUID;

		[JsonIgnore]
		public bool IsTempSemSettings => SemSettings.IsTemp;

		private readonly SlotSettings _slotSettings;

		// Written under the keys SEMModelJsonConverter reads.
		[JsonProperty(nameof(SlotSettings))]
		public SlotSettings Slot => _slotSettings;

		[JsonProperty(nameof(ExtruderCSettings))]
		public virtual IExtruder Extruder
		{
			get
			{
				return _extruder;
			}
			set
			{
				if (value == _extruder)
				{
					return;
				}
				OnPropertyChanging("Extruder");
				IExtruder previousExtruder = _extruder;
				_extruder = value;
				// Only the field matching the extruder's concrete type gets a GUID and the other
				// becomes null, so at most one of the pair is set.
				SemSettings.ExtruderPGuid = ((_extruder != null && _extruder is ExtruderPSettings extruderPSettings) ? new Guid?(extruderPSettings.GUID) : null);
				SemSettings.ExtruderCGuid = ((_extruder != null && _extruder is ExtruderCSettings extruderCSettings) ? new Guid?(extruderCSettings.GUID) : null);
				// Going from null to an extruder keeps the material. Removing the extruder drops
				// it, and so does switching to a different runtime type, e.g. ExtruderPSettings to
				// ExtruderCSettings. A same-type swap keeps it.
				if (_extruder == null || (previousExtruder != null && _extruder.GetType() != previousExtruder.GetType()))
				{
					// Assigning through the setter also clears PlasticGuid and CompositeGuid and
					// raises the Material events.
					Material = null;
				}
				OnPropertyChanged("Extruder");
			}
		}

		[JsonProperty(nameof(CompositeSettings))]
		public virtual IMaterial Material
		{
			get
			{
				return _material;
			}
			set
			{
				if (_material == value)
				{
					return;
				}
				OnPropertyChanging("Material");
				_material = value;
				// Same pairing as for the extruder: only the GUID for the material's concrete type
				// survives.
				SemSettings.PlasticGuid = ((_material != null && _material is PlasticSettings plasticSettings) ? new Guid?(plasticSettings.GUID) : null);
				SemSettings.CompositeGuid = ((_material != null && _material is CompositeSettings compositeSettings) ? new Guid?(compositeSettings.GUID) : null);
				OnPropertyChanged("Material");
			}
		}

		public SEMModel(SlotExtruderMaterialSetting semSettings, SlotSettings slotSetting, IExtruder extruder, IMaterial material)
		{
			_semSettings = semSettings;
			_extruder = extruder;
			_slotSettings = slotSetting;
			_material = material;
			// Without a slot there is no subscription and no GUID cleanup.
			if (Slot != null)
			{
				Slot.SlotType.PropertyChanged += OnSlotTypeChanged;
				SynchronizeSEMsAndSEMModel();
			}
		}

		public SEMModel()
		{
		}

		[ExcludeFromCodeCoverage]
		protected void SynchronizeSEMsAndSEMModel()
		{
			// This only clears GUIDs left over when no extruder was passed in; it never writes
			// GUIDs for the objects that were passed.
			if (_extruder == null && (SemSettings.ExtruderPGuid.HasValue || SemSettings.ExtruderCGuid.HasValue))
			{
				SemSettings.ExtruderPGuid = (SemSettings.ExtruderCGuid = null);
			}
			if (_material == null && (SemSettings.PlasticGuid.HasValue || SemSettings.CompositeGuid.HasValue))
			{
				SemSettings.PlasticGuid = (SemSettings.CompositeGuid = null);
			}
		}

		protected virtual void OnSlotTypeChanged(object sender, PropertyChangedEventArgs e)
		{
			// Total is the slot type read after the change.
			SlotType total = ((ValueSimple<SlotType>)sender).Total;
			// An extruder of the wrong kind for the new slot type is dropped through the setter,
			// which also clears the material because the extruder is now null.
			if ((total == SlotType.Plastic && Extruder is ExtruderCSettings) || (total == SlotType.Composite && Extruder is ExtruderPSettings))
			{
				Extruder = null;
			}
			// Raised on every slot-type change, even when the extruder is kept.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Slot"));
		}

		public virtual bool IsGood()
		{
			// False if either part is missing, if the material kind contradicts the slot type, or
			// if it contradicts the extruder kind. For example, PlasticSettings with
			// ExtruderCSettings fails.
			if (Material == null || Extruder == null || (Material is PlasticSettings && Slot.SlotType.Total == SlotType.Composite) || (Material is CompositeSettings && Slot.SlotType.Total == SlotType.Plastic) || (Material is PlasticSettings && Extruder is ExtruderCSettings) || (Material is CompositeSettings && Extruder is ExtruderPSettings))
			{
				return false;
			}
			return true;
		}

		public virtual bool IsTempModel()
		{
			// Any temporary component makes the whole model temporary; null components are
			// skipped.
			if ((SemSettings != null && SemSettings.IsTemp) || (Slot != null && Slot.IsTemp) || (Material != null && Material.IsTemp))
			{
				return true;
			}
			if (Extruder == null)
			{
				return false;
			}
			return Extruder.IsTemp;
		}

		/// <summary>
		/// Called when [property changed].
		/// </summary>
		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Called when [property changing].
		/// </summary>
		protected virtual void OnPropertyChanging([CallerMemberName] string propertyName = null)
		{
			PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
		}

		private static readonly IEqualityComparer<ISEMModel> _slotIndexComparer = new SlotIndexEqualityComparer();

		public static IEqualityComparer<ISEMModel> SlotIndexComparer => _slotIndexComparer;

		public event PropertyChangedEventHandler PropertyChanged;

		public event PropertyChangingEventHandler PropertyChanging;

		public void Dispose()
		{
			if (Slot != null)
			{
				// Unsubscribing stops the slot type from keeping this model alive and calling it.
				Slot.SlotType.PropertyChanged -= OnSlotTypeChanged;
			}
		}

		public static class PrivateNames
		{
			public static string OnPropertyChangingName => "OnPropertyChanging";

			public static string OnPropertyChangedName => "OnPropertyChanged";

			public static string OnSlotTypeChangedName => "OnSlotTypeChanged";
		}

		protected class SlotIndexEqualityComparer : IEqualityComparer<ISEMModel>
		{
			public bool Equals(ISEMModel x, ISEMModel y)
			{
				// Two null slots count as equal; a null slot never equals a non-null one.
				if (x.Slot == null || y.Slot == null)
				{
					return x.Slot == y.Slot;
				}
				// Only the slot index total is compared; the extruder and material are ignored.
				return x.Slot.SlotIndex.Total == y.Slot.SlotIndex.Total;
			}

			public int GetHashCode(ISEMModel obj)
			{
				if (obj.Slot == null)
				{
					// Zero for a null slot matches Equals treating all null slots as equal.
					return 0;
				}
				return obj.Slot.SlotIndex.Total.GetHashCode();
			}
		}
	}
}

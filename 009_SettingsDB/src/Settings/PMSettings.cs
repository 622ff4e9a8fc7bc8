/*
 * Links one profile to one material as a record, holding the profile GUID plus the material GUID
 * in one of two nullable slots, plastic or composite. Instances come from a data row, from copying
 * an existing link under a new profile with a fresh GUID, or from a material chosen by its runtime
 * type. GetMaterialGuid reads whichever slot is set, and the IsContainerFor overloads match it
 * against a profile, a material and a temp flag.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

using SettingsDB.Attributes;
using System.Data;
using SettingsDB.Settings.Profile;
using SettingsDB.Factory;
using SettingsDB.Helpers;

namespace SettingsDB.Settings
{
	[TableName("ProfileMaterial")]
	public class PMSettings : BaseSettingsContainer
	{
		#region Private Fields
		protected Guid _profileGuid;
		protected Guid? _compositeGuid;
		protected Guid? _plasticGuid;
		#endregion //Private Fields

		#region Public Properties
		[ForeignKey("Profile")]
		[DataName(nameof(ProfileGuid))]
		public Guid ProfileGuid
		{
			get { return _profileGuid; }
			set
			{
				_profileGuid = value;
				OnPropertyChanged(nameof(ProfileGuid));
			}
		}

		[ForeignKey("Composite")]
		[DataName(nameof(CompositeGuid))]
		public Guid? CompositeGuid
		{
			get { return _compositeGuid; }
			protected set
			{
				_compositeGuid = value;
				OnPropertyChanged(nameof(CompositeGuid));
			}
		}

		[ForeignKey("Plastic")]
		[DataName(nameof(PlasticGuid))]
		public Guid? PlasticGuid
		{
			get { return _plasticGuid; }
			protected set
			{
				_plasticGuid = value;
				OnPropertyChanged(nameof(PlasticGuid));
			}
		}
		#endregion //Public Properties

		#region Public Methods
		/// <summary>
		/// Plastic is checked first, so if both slots are set the composite GUID is ignored.
		/// Neither set, as when the material constructor gets a type that is neither plastic nor
		/// composite, ends in an exception.
		/// </summary>
		public Guid GetMaterialGuid()
		{
			if(PlasticGuid != null)
			{
				return PlasticGuid.Value;
			}
			else if(CompositeGuid != null)
			{
				return CompositeGuid.Value;
			}
			throw new Exception("PMSettings: both plastic and composite guids are null");
		}
		#endregion

		#region Constructors
		public PMSettings(DataRow row) : base(row)
		{
		}

		/// <summary>
		/// The copy keeps the material reference but takes the new parent and a new GUID; only one
		/// slot is copied, plastic winning.
		/// </summary>
		public PMSettings(PMSettings pmSettings, Guid newParentGuid) : base(pmSettings.IsTemp)
		{
			ProfileGuid = newParentGuid;
			this.GUID = Guid.NewGuid();

			if(pmSettings.PlasticGuid != null)
			{
				this.PlasticGuid = pmSettings.PlasticGuid;
			}
			else if(pmSettings.CompositeGuid != null)
			{
				this.CompositeGuid = pmSettings.CompositeGuid;
			}
		}

		public PMSettings(Guid parentGuid, bool isTemp, IMaterial material) : base(isTemp)
		{
			ProfileGuid = parentGuid;
			if (material is PlasticSettings)
			{
				this.PlasticGuid = material.GUID;
			}
			if (material is CompositeSettings)
			{
				this.CompositeGuid = material.GUID;
			}
		}
		#endregion

		#region Pseudo Public Methods
		/// <summary>
		/// These overloads call GetMaterialGuid, so they throw rather than return false when no
		/// material is set; only the profile-only overload avoids it.
		/// </summary>
		public bool IsContainerFor(ProfileSettings profile, IMaterial material)
		{
			return ProfileGuid == profile.GUID
				&& GetMaterialGuid() == material.GUID
				&& IsTemp == profile.IsTemp;
		}

		public bool IsContainerFor(IMaterial material)
		{
			return GetMaterialGuid() == material.GUID && IsTemp == material.IsTemp;
		}

		public bool IsContainerFor(ProfileSettings profile, IMaterial material, bool isTemp)
		{
			return ProfileGuid == profile.GUID
				&& GetMaterialGuid() == material.GUID
				&& IsTemp == isTemp;
		}

		public bool IsContainerFor(ProfileSettings profile)
		{
			return ProfileGuid == profile.GUID && IsTemp == profile.IsTemp;
		}
		#endregion
	}
}

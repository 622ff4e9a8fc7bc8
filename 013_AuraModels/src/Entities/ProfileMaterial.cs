/*
 * Links a profile id to optional composite and plastic ids under an id fixed at construction.
 */
using System;

namespace Aura.Models.Entities {
	public class ProfileMaterial : ISetting {
		private readonly Guid _id;
		public virtual Guid Id { get => _id; }
		public Guid ProfileId { get; set; }
		public Guid? CompositeId { get; set; }
		public Guid? PlasticId { get; set; }
		protected ProfileMaterial() { }

		private ProfileMaterial(Guid id) {
			_id = id;
		}

		/// <summary>
		/// Takes composite before plastic, the reverse of ProfileMaterialCreateData's parameter
		/// order.
		/// </summary>
		public ProfileMaterial(Guid id, Guid profileId, Guid? compositeId, Guid? plasticId) {
			_id = id;
			PlasticId = plasticId;
			ProfileId = profileId;
			CompositeId = compositeId;
		}
	}
}

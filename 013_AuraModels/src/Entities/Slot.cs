/*
 * Models a printer's slot as an index and a type, each paired with a nullable pending override in
 * its "Over" property. FixChanges copies each set override into its base value and then clears all
 * overrides through ResetChanges. ResetChanges used alone discards the overrides and keeps the
 * base values. Create builds a slot with a new random id and the default type from SlotLimits.
 */
using System;
using System.Collections.Generic;
using Aura.Models.Enums;
using Aura.Models.Limits;

namespace Aura.Models.Entities {
	public class Slot : ISetting {
		private readonly Guid _id;
		private readonly Guid _printerId;
		private int _index;
		private int? _indexOver;
		private SlotType _type;
		private SlotType? _typeOver;

		public virtual Guid Id { get => _id; }
		public virtual Guid PrinterId {
			get => _printerId;
			init => _printerId = value;
		}

		public virtual int Index { get => _index; set => _index = value; }
		public virtual int? IndexOver { get => _indexOver; set => _indexOver = value; }
		public virtual SlotType Type { get => _type; set => _type = value; }
		public virtual SlotType? TypeOver { get => _typeOver; set => _typeOver = value; }

		protected Slot() { }

		private Slot(Guid id) {
			_id = id;
		}

		public Slot(Guid id, Guid printerId, int index, int? indexOver, SlotType type, SlotType? typeOver) {
			_id = id;
			PrinterId = printerId;
			Index = index;
			IndexOver = indexOver;
			Type = type;
			TypeOver = typeOver;
		}

		/// <summary>
		/// Names of the two override properties, spelled as the IndexOver and TypeOver properties.
		/// </summary>
		public static readonly List<string> OverPropertyNames = new List<string>() { "IndexOver", "TypeOver" };

		/// <summary>
		/// Example: Index 2 with IndexOver 5 ends as Index 5 and IndexOver null, while a null
		/// TypeOver leaves Type unchanged.
		/// </summary>
		public virtual void FixChanges() {
			if (IndexOver != null)
				Index = IndexOver.Value;
			if (TypeOver != null)
				Type = TypeOver.Value;
			ResetChanges();
		}

		public virtual void ResetChanges() {
			IndexOver = null;
			TypeOver = null;
		}

		public static Slot Create(Guid printerId, int index) {
			var limits = new SlotLimits();

			return new Slot(Guid.NewGuid()) {
				PrinterId = printerId,
				Index = index,
				Type = limits.Type.DefaultValue
			};
		}
	}
}

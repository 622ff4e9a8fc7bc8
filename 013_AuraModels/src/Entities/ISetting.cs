using System;

namespace Aura.Models.Entities {
	/// <summary>
	/// A stored settings record (plastic, composite, extruders, slot, profile, printer, profile
	/// material), known by its unique id.
	/// </summary>
	public interface ISetting {
		Guid Id { get; }
	}
}

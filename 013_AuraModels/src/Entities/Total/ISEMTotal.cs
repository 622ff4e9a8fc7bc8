namespace Aura.Models.Entities.Total {
	/// <summary>
	/// A slot paired with its extruder and material (SEMPlasticTotal, SEMCompositeTotal); pairings
	/// are told apart by their slot.
	/// </summary>
	public interface ISEMTotal {
		Slot Slot { get; }
	}
}

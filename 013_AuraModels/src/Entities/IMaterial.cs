namespace Aura.Models.Entities {
	/// <summary>
	/// Marks the settings records that are materials a slot can load: Plastic and Composite.
	/// </summary>
	public interface IMaterial {
	}
}

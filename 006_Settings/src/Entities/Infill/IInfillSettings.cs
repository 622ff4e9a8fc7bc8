namespace Settings.Entities.Infill {
	/// <summary>
	/// Plastic infill patterns.
	/// </summary>
	public enum InfillType {
		LINE,
		GRID,
		TRIANGLES,
		ZIGZAG
	}
	/// <summary>
	/// Generate is the only writable member.
	/// </summary>
	public interface IInfillSettings {
		bool Generate { get; set; }

		int MicroLayerHeightUM { get; }
	}
}

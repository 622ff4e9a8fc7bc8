namespace Aura.Models.DTO.Settings.Limits
{
	/// <summary>
	/// Parameterless constructor leaves Edition at the enum's default value; the field is readonly,
	/// so it never changes after construction.
	/// </summary>
	public class Editioned
	{
		private readonly Enums.Edition _edition;
		
		public Enums.Edition Edition => _edition;

		public Editioned()
		{
			
		}

		public Editioned(Enums.Edition edition)
		{
			_edition = edition;
		}
	}
}

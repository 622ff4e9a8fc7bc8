/*
 * Pairs an edition value fixed at construction; the parameterless constructor leaves it at the
 * enum's default.
 */
namespace Aura.Models.DTO.Settings.Limits
{
	public class Editioned
	{
		private readonly LM.Enums.Edition _edition;
		
		public LM.Enums.Edition Edition => _edition;

		public Editioned()
		{
			
		}

		public Editioned(LM.Enums.Edition edition)
		{
			_edition = edition;
		}
	}
}

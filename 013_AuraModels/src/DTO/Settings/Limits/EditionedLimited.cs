/*
 * Extends the edition holder with a minimum and maximum of any type T, all set once through
 * constructors.
 */
namespace Aura.Models.DTO.Settings.Limits
{
	public class EditionedLimited<T> : Editioned
	{
		private readonly T _min;
		private readonly T _max;
		
		public T Min => _min;

		public T Max => _max;

		/// <summary>
		/// Without bounds, Min and Max stay default(T), such as 0 for int.
		/// </summary>
		public EditionedLimited() : base()
		{
			
		}

		public EditionedLimited(LM.Enums.Edition edition) : base(edition)
		{
			
		}
		
		public EditionedLimited(LM.Enums.Edition edition, T min, T max) : base(edition)
		{
			_min = min;
			_max = max;
		}
	}
}

/*
 * Describes slot setting limits: each setting carries an edition and a default value, and ranged
 * settings add minimum and maximum bounds. Each level of the chain only adds get-only values set
 * in its constructor; SlotLimits builds one ranged index and one slot type setting.
 */
using System;
using Aura.Models.Enums;
using Edition = LM.Enums.Edition;

namespace Aura.Models.Limits
{
	public class SlotLimits
	{
		/// <summary>
		/// The default of 0 sits at the lower bound of the 0 to 256 range.
		/// </summary>
		public ValueInfoLimit<int> Index { get; set; } = new ValueInfoLimit<int>(Edition.NONE, defaultValue: 0, min: 0, max: 256);
		public ValueInfo<SlotType> Type { get; set; } = new ValueInfo<SlotType>(Edition.OPEN, SlotType.Plastic);
	}

	public class Editioned
	{
		public Edition Edition { get; }

		public Editioned(Edition edition)
		{
			Edition = edition;
		}
	}

	public class ValueInfo<T> : Editioned
	{
		public T DefaultValue { get; }

		public ValueInfo(Edition edition, T defaultValue) : base(edition)
		{
			DefaultValue = defaultValue;
		}
	}

	public class ValueInfoLimit<T> : ValueInfo<T>
	{
		public T Min { get; }
		public T Max { get; }

		public ValueInfoLimit(Edition edition, T defaultValue, T min, T max) : base(edition, defaultValue)
		{
			Min = min;
			Max = max;
		}
	}
}

/*
 * Returns the smallest non-negative integer missing from the list, e.g. {0, 1, 3} gives 2.
 */
using System.Collections.Generic;

namespace Aura.Util
{
	public static class ListExtansions
	{
		public static int GetFirstPass(this List<int> list)
		{
			for (int i = 0; i < int.MaxValue; i++)
			{
				if (! list.Contains(i))
				{
					return i;
				}
			}

			return -1;
		}
	}
}

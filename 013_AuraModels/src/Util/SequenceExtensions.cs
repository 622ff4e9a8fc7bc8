using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura.Util.Extensions
{
    public static class SequenceExtensions
    {
        /// <summary>
        /// True when the sequence is not null and has at least one item; a null sequence counts as
        /// empty instead of throwing.
        /// </summary>
        public static bool TrueAny<T>(this IEnumerable<T> source)
        {
            return source != null && source.Any();
        }

        /// <summary>
        /// Items of source whose key is not among the keys of other. The two sequences may take
        /// their keys by different selectors; items of source sharing a key are all kept or all
        /// dropped.
        /// </summary>
        public static IEnumerable<T> Except<T>(this IEnumerable<T> source, IEnumerable<T> other,
            Func<T, object> selectorForSource, Func<T, object> selectorForOther)
        {
            var otherKeys = new HashSet<object>(other.Select(selectorForOther));
            return source.Where(item => !otherKeys.Contains(selectorForSource(item))).ToList();
        }
    }
}

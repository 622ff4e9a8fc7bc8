/*
 * Extension helpers for list editing, copying, number formatting and key-based filtering. Both
 * Replace overloads splice a list into the slot of one removed element, keeping the list's order.
 * GetRanged and GetReverse read a List<T> without changing it, and AddDigit appends
 * invariant-culture text. Except keeps the source items whose selector key the other sequence
 * lacks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;

namespace Aura.Engine.Util
{
    /// <summary>
    /// Перефорсилочка
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class Extensions
    {
        // ReSharper disable PossibleMultipleEnumeration

        /// <summary>
        /// Replaces the item with a set of items.
        /// </summary>
        public static void Replace<T>(this IList<T> source, T item, IList<T> newItems)
        {
            // Only the first equal element is replaced; if item is absent, IndexOf gives -1 and
            // RemoveAt throws ArgumentOutOfRangeException.
            int index = source.IndexOf(item);
            source.RemoveAt(index);
            // Reversing first keeps the order after repeated inserts at one index: replacing b in
            // [a,b,c] with [x,y] inserts y, then x, giving [a,x,y,c]. LINQ Reverse leaves the
            // caller's list unchanged.
            newItems = newItems.Reverse().ToList();
            foreach (T newItem in newItems)
                source.Insert(index, newItem);
        }

        /// <summary>
        /// Replaces the item with a set of items.
        /// </summary>
        public static void Replace<T>(this IList<T> source, int itemIndex, IList<T> newItems)
        {
            source.RemoveAt(itemIndex);
            newItems = newItems.Reverse().ToList();
            foreach (T newItem in newItems)
                source.Insert(itemIndex, newItem);
        }

        [MethodImpl(methodImplOptions: MethodImplOptions.AggressiveInlining)]
        public static List<T> GetRanged<T>(this List<T> source, int startIndex)
        {
            // Null or empty input comes back as the same reference rather than a copy.
            if (source is null || !source.Any())
                return source;
            // Copies from startIndex to the end: 5 items from index 2 gives 3; a negative or
            // past-the-end index throws.
            var range = source.GetRange(startIndex, source.Count - startIndex);

            return range;
        }
        /// <summary>
        /// Добавляет число в строку; дробная часть выводится с заданной точностью (от 1 до 5 знаков)
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="value"></param>
        /// <param name="precision">число знаков после запятой</param>
        public static void AddDigit(this StringBuilder builder, double value, int precision)
        {
            // Up to 0.00001 above an integer counts as whole, so 2.000001 prints "2.00". By
            // contrast 2.999999 floors to 2 and takes the precision branch.
            if ((Math.Abs(Math.Floor(value) - value)) < 0.00001)
            {
                // "F" on an int still adds two zero decimals, e.g. 3.0 becomes "3.00".
                builder.Append(((int)Math.Floor(value)).ToString("F", CultureInfo.InvariantCulture));
            }
            else
            {
                switch (precision)
                {
                    case 1:
                        builder.Append(value.ToString("F1", CultureInfo.InvariantCulture));
                        break;
                    case 2:
                        builder.Append(value.ToString("F2", CultureInfo.InvariantCulture));
                        break;
                    case 3:
                        builder.Append(value.ToString("F3", CultureInfo.InvariantCulture));
                        break;
                    case 4:
                        builder.Append(value.ToString("F4", CultureInfo.InvariantCulture));
                        break;
                    case 5:
                        builder.Append(value.ToString("F5", CultureInfo.InvariantCulture));
                        break;
                    // Any precision outside 1 to 5, including zero or negatives, falls back to
                    // five digits.
                    default:
                        builder.Append(value.ToString("F5", CultureInfo.InvariantCulture));
                        break;
                }  
            }
        }
        public static List<T> GetReverse<T>(this List<T> enumerable)
        {
            // Null stays null; an empty list yields a fresh empty list.
            if (enumerable == null)
                return null;
            var value = enumerable.Any();
            if (!value)
                return new List<T>();
            var items = new List<T>();

            for (int i = enumerable.Count - 1; i >= 0; i--)
            {
                items.Add(enumerable[i]);
            }

            return items;
        }

        [ExcludeFromCodeCoverage]
        [MethodImpl(methodImplOptions: MethodImplOptions.AggressiveInlining)]
        public static int ToUM(this double mm)
        {
            // The cast truncates toward zero: 1.2345 becomes 1234.5 and then 1234.
            return (int)(mm * 1000);
        }

        /// <summary>
        /// Core Except implementation with an extensible selector key
        /// </summary>
        public static IEnumerable<T> Except<T>(
            this IEnumerable<T> source, IEnumerable<T> other,
            Func<T, object> selectorForSource,
            Func<T, object> selectorForOther)
        {
            var otherSelected = other.Select(selectorForOther);
            var sourceList = source.ToList();
            var sourceSelected = sourceList.Select(selectorForSource);
            var result = sourceSelected.Except(otherSelected);
            // Keys match by object equality, so boxed numbers compare by value; source order and
            // same-key duplicates survive: [1,2,2,3] minus [2] gives [1,3].
            return sourceList.Where(item => result.Contains(selectorForSource(item))).ToList();
        }
    }
}

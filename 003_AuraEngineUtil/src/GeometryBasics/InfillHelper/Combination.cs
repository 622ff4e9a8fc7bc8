/*
 * Treats a list of ints as an unordered combination: equality compares sorted copies and the hash
 * folds the sorted values, so the operators, CombinationComparer and hash-based collections see
 * [3,1,2] and [1,2,3] as equal. The list comparer applies the same idea one level up, matching
 * combinations regardless of position, and GetParts cuts one combination into its contiguous
 * sub-runs.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;

namespace Aura.Engine.Util.GeometryBasics.InfillHelper;

public class Combination : List<int>
{
    private static readonly IEqualityComparer<Combination> combinationComparer = new CombinationEqualityComparer();
    private static readonly IEqualityComparer<List<Combination>> listCombinationComparer = new ListCombinationEqualityComparer();

    public Combination() { }
    
    public Combination(IEnumerable<int> collection) : base(collection)
    {

    }

    [UsedImplicitly]
    protected bool Equals(Combination other)
    {
        if (other.Count != Count)
            return false;

        var thisList = this.OrderBy(x => x).ToList();
        var otherList = other.OrderBy(x => x).ToList();
        
        return thisList.SequenceEqual(otherList);
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        if (obj.GetType() != this.GetType())
        {
            return false;
        }
        return Equals((Combination) obj);
    }

    /// <summary>
    /// True on the first element of other found here; an empty other gives false, and each lookup
    /// is a linear scan.
    /// </summary>
    public bool HasIntersect(Combination other)
    {
        foreach (var item in other)
        {
            if (Contains(item))
                return true;
        }

        return false;
    }

    public override int GetHashCode()
    {
        var hashCode = 1;
        // Sorting keeps the hash consistent with the order-free Equals; for [2,1] or [1,2] the
        // steps give (1*397)^1 = 396, then (396*397)^2 = 157214.
        foreach (var number in this.OrderBy(x => x))
        {
            hashCode = (hashCode*397) ^ number;
        }

        return hashCode;
    }

    [ExcludeFromCodeCoverage]
    public override string ToString()
    {
        var combinationString = "";
        foreach (var number in this)
            combinationString += number + ",";
        return combinationString.Substring(0, combinationString.Length - 1);
    }

    public static bool operator ==(Combination? left, Combination? right)
    {
        return Equals(left, right);
    }

    public static bool operator !=(Combination? left, Combination? right)
    {
        return !Equals(left, right);
    }

    public static IEqualityComparer<Combination> CombinationComparer => combinationComparer;

    public static IEqualityComparer<List<Combination>> ListCombinationComparer => listCombinationComparer;

    [ExcludeFromCodeCoverage]
    private sealed class CombinationEqualityComparer : IEqualityComparer<Combination>
    {
        public bool Equals(Combination? a, Combination? b)
        {
            return a != null && a.Equals(b);
        }

        public int GetHashCode(Combination obj)
        {
            var hashCode = 1;
            foreach (var number in obj.OrderBy(x => x))
            {
                hashCode = (hashCode*397) ^ number;
            }

            return hashCode;
        }
    }
    
    private sealed class ListCombinationEqualityComparer : IEqualityComparer<List<Combination>>
    {
        public bool Equals(List<Combination> a, List<Combination> b)
        {
            // Each combination in a counts once if some element of b equals it, and the lists
            // match only when every element of a found such a partner.
            if (a.Count != b.Count)
                return false;
            var numberOfMatches = 0;
            foreach (var itemA in a)
                foreach (var itemB in b)
                {
                    if (itemA.Equals(itemB))
                    {
                        numberOfMatches++;
                        break;
                    }
                }

            return numberOfMatches == a.Count;
        }

        public int GetHashCode(List<Combination> list)
        {
            // A product of element hashes ignores list order, matching the position-free Equals.
            var hashCode = 1;
            foreach (var item in list)
            {
                hashCode *= item.GetHashCode();
            }

            return hashCode;
        }
    }

    public List<Combination> GetParts()
    {
        var list = new List<Combination>();

        var lenght = Count;

        // Sizes run from Count-1 down to 2 and each size slides a window along the list in its
        // stored order: [1,2,3,4] gives [1,2,3], [2,3,4], [1,2], [2,3], [3,4], while two or fewer
        // numbers give an empty list.
        for (var size = lenght - 1; size >= 2; size--)
        {
            for (var i = 0; i <= lenght - size; i++)
            {
                var combo = new Combination();
                foreach (var item in this.Skip(i).Take(size).ToList())
                    combo.Add(item);
                
                list.Add(combo);
            }
        }

        return list;
    }
}

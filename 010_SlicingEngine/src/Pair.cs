namespace SlicingEngine
{
    /// <summary>
    /// Two values kept together, such as the lower and upper corner of a bounding box.
    /// </summary>
    public class Pair<TFirst, TSecond>
    {
        public TFirst First { get; }

        public TSecond Second { get; }

        public Pair(TFirst first, TSecond second)
        {
            First = first;
            Second = second;
        }
    }
}

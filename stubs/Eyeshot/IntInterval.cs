// Stands in for devDept's integer interval (the Eyeshot CAD library, not served): the first and
// last of a run of indices, both included.
namespace devDept.Geometry
{
    public class IntInterval
    {
        public int Start { get; }
        public int End { get; }

        public IntInterval(int start, int end)
        {
            Start = start;
            End = end;
        }
    }
}

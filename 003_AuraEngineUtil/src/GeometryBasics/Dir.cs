namespace Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// Role of a segment in a merged pair: the one kept (Start) or the partner absorbed (Stop).
    /// </summary>
    public enum Dir
    {
        Start,
        Stop
    }
}

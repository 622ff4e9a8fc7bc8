namespace Aura.Engine.PostProcessor
{
    /// <summary>
    /// A block that <see cref="BlockHelper.SplitBlock"/> can divide along its length.
    /// </summary>
    public interface ISplitBlock
    {
        double GetBlockLength();
    }
}

namespace EntityFiller
{
    /// <summary>
    /// Which kind of support island to build: the first layer's, thick (bulk), thin, or interface.
    /// </summary>
    public enum SupportIslandType
    {
        FirstLayer,
        Thick,
        Thin,
        Interface
    }
}

namespace LayersStruct.Util
{
    /// <summary>
    /// Messages of the block builder.
    /// </summary>
    public static class Constants
    {
        public const string PPBuilder_BuildPPCollection_Нарезчик_неверно_обработал_обрез = "The cutter processed the fiber cut incorrectly.";
    }
}

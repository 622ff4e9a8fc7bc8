namespace Aura.GuiModels.Enums
{
    /// <summary>
    /// The kinds of background work the viewport runs.
    /// </summary>
    public enum WorkerType
    {
        INIT_CODE_VIEWER
    }
}

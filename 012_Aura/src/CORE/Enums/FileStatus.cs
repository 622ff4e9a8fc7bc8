namespace Aura.CORE.Enums
{
    /// <summary>
    /// File work shown in the status bar: each running state and its completion, and an error.
    /// </summary>
    public enum FileStatus
    {
        OPENING_MODEL,
        OPENING_PROJECT,
        SAVING_PROJECT,
        SAVING_G_CODE,
        IMPORT_MODELS,
        OPENING_MODEL_COMPLETE,
        OPENING_PROJECT_COMPLETE,
        SAVING_PROJECT_COMPLETE,
        SAVING_G_CODE_COMPLETE,
        IMPORT_MODELS_COMPLETE,
        ERROR
    }
}

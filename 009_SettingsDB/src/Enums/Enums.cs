using System;

namespace SettingsDB.Enums
{
    /// <summary>
    /// How an imported item meets a stored item with the same GUID. The default member means no
    /// stored counterpart: the item is cloned in.
    /// </summary>
    public enum ConflictMode
    {
        SAVE_NEW,
        FILL_OLD_FROM_NEW,
        SAVE_OLD_AS_COPY,
        OVERWRITE_OLD_CLONE_NEW
    }

    /// <summary>
    /// Tree support style of a profile; stored as an integer.
    /// </summary>
    public enum TreeSupportStyle
    {
        Slim,
        Strong,
        Hybrid,
        ORGANIC
    }

    /// <summary>
    /// Whether a project asks again before it is brought up to the newly approved settings.
    /// </summary>
    public enum RepeatQuestion
    {
        ASK,
        Always,
        Never
    }

    [Flags]
    public enum LicenseErrorCode
    {
        OK = 0,
        INVALID_LICENSE = 1,
        DISABLED_MASKS = 2,
        RESET_TO_BASE = 4,
        ErrorSavingAdvancedParameter = 8
    }

    [Flags]
    public enum ProjectLicenseCheckResultFlags
    {
        OK = 0,
        INVALID_LICENSE = 1,
        DISABLED_MASKS = 2,
        RESET_TO_BASE = 4
    }
}

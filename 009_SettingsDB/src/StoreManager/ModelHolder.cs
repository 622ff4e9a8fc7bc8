using SettingsDB.Settings;
using SettingsDB.Settings.Profile;

namespace SettingsDB.StoreManager
{
    /// <summary>
    /// Holds the item a clone is made from while its children are cloned.
    /// </summary>
    public class ModelHolder<TModel>
    {
        public TModel ParentItem { get; set; }

        /// <summary>
        /// True for a PM entry of the held profile (same GUID and temp flag).
        /// </summary>
        public bool IsContainedInParent(PMSettings pm)
        {
            return ParentItem is ProfileSettings profile && pm.IsContainerFor(profile);
        }
    }
}

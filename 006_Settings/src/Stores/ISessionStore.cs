/*
 * Holds the current session, raises SessionChanged, exports and imports by file path, and
 * validates extruders and settings items.
 */
using System;

namespace Settings.Stores
{
    /// <summary>
    /// Two modes: save the incoming item as new, or fill the existing item from the new one.
    /// </summary>
    public enum ConflictMode { SAVE_NEW, FILL_OLD_FROM_NEW }

    public interface ISessionStore
    {
        event EventHandler SessionChanged;
        Memento.ISessionMemento Session { get; set; }

        void ExportAll(string path);
        void Import(string path);

        #region CheckSettings
        bool CheckExtruder(Memento.IExtruderPMemento extruder);
        bool CheckExtruder(Memento.IExtruderPFMemento extruder);
        /// <summary>
        /// Generic over any ISettingsMemento, so it handles named items that the two extruder
        /// overloads don't cover.
        /// </summary>
        bool CheckItem<T>(T item) where T : Memento.ISettingsMemento;
        #endregion
    }
}

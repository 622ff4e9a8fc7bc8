using System.Collections.Generic;
using Settings.Memento;

namespace Settings.Stores
{
    /// <summary>
    /// The saved mementos of one kind: the approved defaults and the user's own.
    /// </summary>
    public interface ISettingsStore<T> where T : ISettingsMemento
    {
        IEnumerable<T> Defaults { get; }
        IEnumerable<T> Users { get; }

        /// <summary>
        /// Saves the item as a user memento, renamed first if its name is taken.
        /// </summary>
        void Add(T item);

        /// <summary>
        /// The stored item with the template's name and values, or null.
        /// </summary>
        T GetByTemplate(T template);

        /// <summary>
        /// A stored item with the template's values under another name, or null.
        /// </summary>
        T GetByTemplateAnotherName(T template);
    }
}

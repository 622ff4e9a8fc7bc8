using System.Collections.Generic;
using System.Linq;
using Settings.Memento;

namespace Settings.Stores
{
    /// <summary>
    /// Mementos of one kind (T is one of the memento interfaces) kept in the settings files
    /// through an ISettingFileSerializer. The folders are read on first use of Defaults or Users.
    /// </summary>
    public class SettingsStore<T> : ISettingsStore<T> where T : class, ISettingsMemento
    {
        private readonly ISettingFileSerializer _serializer;
        private List<T> _defaults;
        private List<T> _users;

        public SettingsStore(ISettingFileSerializer serializer)
        {
            _serializer = serializer;
        }

        public IEnumerable<T> Defaults => _defaults ??= (_serializer.GetDefaults<T>() ?? Enumerable.Empty<T>()).ToList();

        public IEnumerable<T> Users => _users ??= (_serializer.GetUsers<T>() ?? Enumerable.Empty<T>()).ToList();

        public void Add(T item)
        {
            _serializer.UpdateNameToUnique(item);
            _serializer.SaveMemento(item);
            ((List<T>)Users).Add(item);
        }

        public T GetByTemplate(T template)
        {
            return Defaults.Concat(Users).FirstOrDefault(x => x.Name == template.Name && x.EqualsWithoutNameVersionApproved(template));
        }

        public T GetByTemplateAnotherName(T template)
        {
            return Defaults.Concat(Users).FirstOrDefault(x => x.Name != template.Name && x.EqualsWithoutNameVersionApproved(template));
        }

        /// <summary>
        /// Reads the mementos of an exported file, one per line, without adding them to the store.
        /// </summary>
        public List<T> GetMementosFromFile(string path)
        {
            return _serializer.Import<T>(path)?.ToList();
        }
    }
}

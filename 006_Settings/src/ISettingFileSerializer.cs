/*
 * Persistence contract for settings mementos: getting the last session, importing from a path,
 * listing user and default items by type, exporting, saving, removing, and making names unique.
 */
using System.Collections.Generic;
using Settings.Memento;

namespace Settings {
	
	public interface ISettingFileSerializer {

		ISessionMemento GetLastSession();
		ISessionMemento ImportSession(string path);

		IEnumerable<T> GetUsers<T>() where T : ISettingsMemento;
		IEnumerable<T> GetDefaults<T>() where T : ISettingsMemento;
		IEnumerable<T> Import<T>(string path) where T : ISettingsMemento;

		void UpdateNameToUnique(ISettingsMemento memento);

		void SaveMemento(object memento);
		void ExportMementos<T>(IEnumerable<T> mementos, string path) where T : class;
		bool FileExists(string path);
		void RemoveMemento(ISettingsMemento memento);
	}
}

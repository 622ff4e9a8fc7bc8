/*
 * Holds an observable in-memory collection of settings loaded from the adapter and mirrors it to
 * the database. Items flagged IsTemp live only in memory and are never inserted, updated or
 * deleted through the adapter. A handler on the collection's change event attaches and detaches a
 * property-change handler as items are added or removed. That handler writes each changed non-temp
 * item back with UpdateInDb. Only Add and Remove collection actions change these handler
 * attachments.
 */
using LM.Enums;
using SettingsDB.DataBase;
using SettingsDB.Factory;
using SettingsDB.Properties;
using SettingsDB.Settings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Unity.Interception.Utilities;

namespace SettingsDB.Stores
{
    public class SettingsStore<T> :
        ISettingsStore<T>
        where T : class, IBaseSettings
    {
        public ObservableCollection<T> Settings { get; private set; }
        private readonly ISettingsFactory<T> _settingsFactory;
        private readonly IDataBaseAdapter<T> _databaseAdapter;

        public SettingsStore(IDataBaseAdapter<T> dataBaseAdapter, ISettingsFactory<T> settingsFactory)
        {
            _databaseAdapter = dataBaseAdapter;

            _settingsFactory = settingsFactory;

            // Items already loaded raise no collection event, so the loop below attaches their
            // handlers by hand, and the collection handler covers later additions.
            Settings = _databaseAdapter.GetAll();

            foreach (var item in Settings)
            {
                item.PropertyChanged += SettingsChanged;
            }

            Settings.CollectionChanged += SettingsCollectionChanged;
        }

        public T CreateAndAdd(bool isTemp)
        {
            var el = _settingsFactory.CreateSettings(isTemp);

            Add(el);

            return el;
        }

        public T CreateAndAdd(Guid parentGuid, bool isTemp)
        {
            var el = _settingsFactory.CreateSettings(parentGuid, isTemp);

            Add(el);

            return el;
        }

        public void Add(T item)
        {
            // Whether the item is persisted depends on its IsTemp at this moment; adding it to the
            // collection then attaches the change handler in either case.
            if (!item.IsTemp)
            {
                _databaseAdapter.AddToDb(item);
            }

            Settings.Add(item);
        }

        /// <summary>
        /// Skips the database insert, but the item still gets the change handler, so later edits
        /// are written if it is not temp.
        /// </summary>
        public void AddToSettings(T item)
        {
            Settings.Add(item);
        }

        public void WriteToDB(T item)
        {
            _databaseAdapter.WriteToDb(item);

            // Clearing IsTemp after the write lets later property changes reach the adapter
            // through UpdateInDb.
            item.IsTemp = false;
        }

        public void CloneWithSameGuidAndAdd(T item, bool isTemp)
        {
            var clonedSettings = _settingsFactory.CreateSettings(item);

            clonedSettings.SetGuid(item.GUID);
            Add(clonedSettings);
            // IsTemp is set after Add, so Add persists based on the factory's flag, not the
            // argument. For example, if the factory returns a non-temp clone and isTemp is true,
            // the clone is inserted into the database and then flagged temp.
            clonedSettings.IsTemp = isTemp;
        }

        public IList<T> GetAllFromDb()
        {
            return _databaseAdapter.GetAll().ToList();
        }

        private void UpdateInDb(T e)
        {
            if (!e.IsTemp)
                _databaseAdapter.Update(e);
        }

        private void SettingsChanged(object sender, PropertyChangedEventArgs e)
        {
            // If the sender is not a T, the cast yields null.
            UpdateInDb(sender as T);
        }

        public void Remove(T settings)
        {
            // Removing the item first detaches its change handler; the database row is deleted by
            // GUID only for non-temp items.
            RemoveWithoutDB(settings);

            if (!settings.IsTemp)
            {
                _databaseAdapter.Delete(settings.GUID);
            }
        }

        public void RemoveWithoutDB(T settings)
        {
            Settings.Remove(settings);
        }

        public T Clone(T settings, bool newTemp)
        {
            var clonedSettings = _settingsFactory.CreateSettings(settings);

            // IsTemp is set before Add here, so newTemp decides whether the clone is inserted.
            clonedSettings.IsTemp = newTemp;

            Add(clonedSettings);

            return clonedSettings;
        }

        public T Clone(T settings, Guid parentGuid, bool newTemp)
        {
            var clonedSettings = _settingsFactory.CreateSettings(settings, parentGuid);

            clonedSettings.IsTemp = newTemp;

            Add(clonedSettings);

            return clonedSettings;
        }

        public T CloneWithoutDB(T settings, bool newTemp)
        {
            var clonedSettings = _settingsFactory.CreateSettings(settings);

            clonedSettings.IsTemp = newTemp;

            // The clone is not added to the collection or the database and has no change handler
            // attached.
            return clonedSettings;
        }

        public void ChangeSettingsEdition(Edition edition)
        {
            Settings.ForEach(e => e.SyncEdition());
        }


        public T Read(Func<T, bool> predicate)
        {
            return Settings.FirstOrDefault(predicate);
        }

        public T Read(Guid guid, bool isTemp)
        {
            // SingleOrDefault throws if two items share both GUID and temp flag; a temp and a
            // non-temp copy with one GUID match separately.
            return Settings.SingleOrDefault(e => e.GUID == guid && e.IsTemp == isTemp);
        }

        public IEnumerable<T> ReadByParent(IBaseSettings parent)
        {
            // The query is lazy and reads the collection when enumerated; Cast throws then if an
            // item does not implement IBaseSettingsWithParent.
            return Settings
                .Cast<IBaseSettingsWithParent>()
                .Where(e => e.ParentGUID == parent.GUID && e.IsTemp == parent.IsTemp)
                .Cast<T>();
        }

        public IEnumerable<T> ReadByParent(Guid parentGuid, bool isTemp)
        {
            return Settings
                .Cast<IBaseSettingsWithParent>()
                .Where(e => e.ParentGUID == parentGuid && e.IsTemp == isTemp)
                .Cast<T>();
        }

        public IEnumerable<T> ReadAll()
        {
            // Returns the live collection, so callers see later changes.
            return Settings;
        }

        public IEnumerable<TResult> ReadAll<TResult>(Func<T, TResult> selector)
        {
            return Settings.Select(selector);
        }

        private void SettingsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // The element type is cast to T.
                    foreach (T item in e.NewItems)
                    {
                        item.PropertyChanged += SettingsChanged;
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (T item in e.OldItems)
                    {
                        item.PropertyChanged -= SettingsChanged;
                    }

                    break;
            }
        }
    }
}

/*
 * Declares the contracts through which callers reach stored settings: a generic store for each
 * settings record type and a store for the session record. The generic store finds records by a
 * predicate, by GUID with a temp flag, or by parent, and has DB and WithoutDB variants for
 * removing and cloning.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LM.Enums;
using SettingsDB.Settings;

namespace SettingsDB.Stores
{
    /// <summary>
    /// The in-memory collection of one settings table, backed by its database adapter
    /// (SettingsStore).
    /// </summary>
    public interface ISettingsStore<T> where T : class, IBaseSettings
    {
        ObservableCollection<T> Settings { get; }

        T CreateAndAdd(bool isTemp);

        T CreateAndAdd(Guid parentGuid, bool isTemp);

        void Add(T item);

        void AddToSettings(T item);

        void WriteToDB(T item);

        void CloneWithSameGuidAndAdd(T item, bool isTemp);

        IList<T> GetAllFromDb();

        void Remove(T settings);

        void RemoveWithoutDB(T settings);

        T Clone(T settings, bool newTemp);

        T Clone(T settings, Guid parentGuid, bool newTemp);

        T CloneWithoutDB(T settings, bool newTemp);

        void ChangeSettingsEdition(Edition edition);

        T Read(Func<T, bool> predicate);

        /// <summary>
        /// The temp flag goes with the GUID, so a temporary copy and a saved record may share one
        /// GUID, as CloneWithSameGuidAndAdd suggests.
        /// </summary>
        T Read(Guid guid, bool isTemp);

        IEnumerable<T> ReadByParent(IBaseSettings parent);

        IEnumerable<T> ReadByParent(Guid parentGuid, bool isTemp);

        IEnumerable<T> ReadAll();

        IEnumerable<TResult> ReadAll<TResult>(Func<T, TResult> selector);
    }

    /// <summary>
    /// Holds the one stored session record (SessionStore).
    /// </summary>
    public interface ISessionStore
    {
        SessionSettings Session { get; }

        void Update();
    }
}

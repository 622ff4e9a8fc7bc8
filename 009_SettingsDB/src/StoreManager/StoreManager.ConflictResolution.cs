/*
 * Reconciles incoming settings with what the stores already hold. Parsed settings enter through
 * ProcessConflictAndClearsFromJSON, which picks an overload by the type of the first item.
 * Per-item conflict modes then decide whether an item is cloned in or its stored copy is filled,
 * and cleared items are passed to AddExistItem. The UpdateChildren overloads sync one parent's
 * children by GUID. When the parent is not fully approved they remove, update and add children;
 * otherwise they only override matched children or skip the sync. Each step gets its store from
 * _factory by model type.
 */
using Aura.Util.Extensions;
using SettingsDB.Enums;
using SettingsDB.Factory;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using SettingsDB.Stores;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Unity.Interception.Utilities;

namespace SettingsDB.StoreManager
{
  public partial class StoreManager
  {

    public virtual void ProcessConflictAndClearsFromJSON<T>(List<IBaseSettings> listSettings, Dictionary<T, ConflictMode> conflictDictionary, List<T> clears) where T : class, IBaseSettings
    {
      if (listSettings.TrueAny())
      {
        var firstParam = listSettings.FirstOrDefault();
        // Only the first item's runtime type picks the branch. In the Profile and Printer
        // branches, child lists are filtered from the whole list with OfType, so items of other
        // types are ignored there. Keys and clears are cast through object, which throws
        // InvalidCastException if T is not the branch's type.
        if (firstParam is CompositeSettings) { ProcessConflictsAndClears(conflictDictionary, clears); }
        else if (firstParam is PlasticSettings) { ProcessConflictsAndClears(conflictDictionary, clears); }
        else if (firstParam is ProfileSettings) ProcessConflictsAndClears(
          conflictDictionary.ToDictionary(o => (ProfileSettings)(object)o.Key, m => m.Value),
          clears.Cast<ProfileSettings>().ToList(),
          listSettings.OfType<PMSettings>().ToList()
        );
        else if (firstParam is PrinterSettings) ProcessConflictsAndClears(
          conflictDictionary.ToDictionary(o => (PrinterSettings)(object)o.Key, m => m.Value),
          clears.Cast<PrinterSettings>().ToList(),
          listSettings.OfType<ExtruderCSettings>().ToList(),
          listSettings.OfType<ExtruderPSettings>().ToList(),
          listSettings.OfType<SlotSettings>().ToList(),
          listSettings.OfType<SlotExtruderMaterialSetting>().ToList()
        );
        else throw new Exception();
      }
    }

    private static void FillSettingsByApproval<TModel>(TModel updateOnlyToBaseForInisoprint, TModel oldModel) where TModel : class, IBaseSettings
    {
      if (updateOnlyToBaseForInisoprint is IBaseSettingsUpdate io)
      {
        // A fully approved model only gets its override values filled from oldModel; otherwise
        // both base and override are filled. Models that do not implement IBaseSettingsUpdate are
        // left unchanged.
        if (io is IBelmetoApproved io1 && io1.IsBelmetoApproved.Total)
          io.FillFromAndSetToOverride(oldModel);
        else io.FillFromAndSetToBaseAndOverride(oldModel);
      }
    }

    protected virtual void ProcessConflictsAndClears<TModel>(Dictionary<TModel, ConflictMode> conflicts, List<TModel> clears) where TModel : class, IBaseSettings
    {
      TModel updateOnlyToBaseForInisoprint = null;
      var store = _factory.GetSettingStore<TModel>();

      if (conflicts.TrueAny())
        foreach (var item in conflicts)
        {
          var mode = item.Value;
          // The default mode clones the incoming item into its store. FILL_OLD_FROM_NEW instead
          // fills the stored item with the same GUID from the incoming one. Any other mode does
          // nothing.
          if (mode != default(ConflictMode))
          {
            switch (mode)
            {
              case ConflictMode.FILL_OLD_FROM_NEW:
                updateOnlyToBaseForInisoprint = store.Read(item.Key.GUID, false);
                FillSettingsByApproval(updateOnlyToBaseForInisoprint, item.Key);
                break;
            }
          }
          else
            this.CloneItemSettings(item.Key, false);
        }

      // Clears run after all conflicts, and each cleared item is passed to AddExistItem. A null
      // list is skipped.
      if (clears != null)
        clears.ForEach(AddExistItem<TModel>);
    }



    protected virtual void UpdateNotAPList<TModel, TParent>(IReadOnlyCollection<TModel> olds, IReadOnlyCollection<TModel> news, IEnumerable<(TModel Old, TModel New)> updates) where TModel : BaseSettingsWithParent<TParent> where TParent : IBaseSettings, IBelmetoApproved
    {
      var store = _factory.GetSettingStore<TModel>();

      var oldGuids = olds.Select(x => x.GUID).ToList();
      var newGuids = news.Select(x => x.GUID).ToList();

      IEnumerable<TModel> clearItems = default;
      List<TModel> newItems = default;
      IEnumerable<Guid> addedToPM = default; List<Guid> addedFromPM = default;
      // The lists are diffed by GUID. Example: olds {A, B} and news {B, C} give addedToPM {C} and
      // addedFromPM {A}. A is removed, B is updated through updates, and C is cloned with its GUID
      // kept.
      addedToPM = newGuids.Except(oldGuids);
      addedFromPM = oldGuids.Except(newGuids).ToList();

      newItems = news.Where(x => addedToPM.Contains(x.GUID)).ToList();
      clearItems = olds.Where(x => addedFromPM.Contains(x.GUID));

      clearItems.ForEach(RemoveItemSettings);

      // Matched pairs get both base and override filled from the new item. Removals run before
      // these updates and before additions.
      foreach (var item in updates) item.Old.FillFromAndSetToBaseAndOverride(item.New);
      foreach (var item in newItems)
        store.CloneWithSameGuidAndAdd(item, false);

    }

    protected virtual void UpdateNotAPListBSContainer<TModel>(IReadOnlyCollection<TModel> olds, IReadOnlyCollection<TModel> news, IEnumerable<(TModel Old, TModel New)> updates) where TModel : BaseSettingsContainer
    {
      var store = _factory.GetSettingStore<TModel>();

      var oldGuids = olds.Select(x => x.GUID).ToList();
      var newGuids = news.Select(x => x.GUID).ToList();

      IEnumerable<TModel> clearItems = default;
      List<TModel> newItems = default;
      List<Guid> addedToList = default, addedFromList = default;
      addedToList = newGuids.Except(oldGuids).ToList();
      addedFromList = oldGuids.Except(newGuids).ToList();

      newItems = news.Where(x => addedToList.Contains(x.GUID)).ToList();
      clearItems = olds.Where(x => addedFromList.Contains(x.GUID));

      clearItems.ForEach(RemoveItemSettings);

      // Containers only get FillFrom, whereas the parented variant sets base and override.
      foreach (var item in updates) item.Old.FillFrom(item.New);
      foreach (var item in newItems)
        store.CloneWithSameGuidAndAdd(item, false);
    }



    [ExcludeFromCodeCoverage]
    protected virtual void UpdateChildren<TModel, TParent>(IEnumerable<TModel> lst, TParent parent) where TModel : BaseSettingsWithParent<TParent> where TParent : IBaseSettings, IBelmetoApproved
    {
      ISettingsStore<TModel> store = default;
      List<TModel> olds, news;
      store = _factory.GetSettingStore<TModel>();
      olds = store.ReadByParent(parent.GUID, false).ToList();
      news = lst.Where(x => x.ParentGUID == parent.GUID).ToList();

      // This is an inner join by GUID, so only items present on both sides become update pairs.
      var updates = olds.Join(news, x => x.GUID, y => y.GUID, (old, @new) => (Old: old, New: @new)).ToList();

      // For a fully approved parent no children are added or removed; matched children only get
      // their overrides filled.
      if (!parent.IsBelmetoApproved.Total)
        this.UpdateNotAPList<TModel, TParent>(olds, news, updates);
      else this.UpdateAPList(updates);
    }


    [ExcludeFromCodeCoverage]
    protected virtual void UpdateChildren<TModel, TParent>(IEnumerable<TModel> lst, Func<TModel, Guid> itemKeySelector, TParent parent) where TModel : BaseSettingsContainer where TParent : IBaseSettings, IBelmetoApproved
    {
      // A fully approved parent leaves its containers untouched.
      if (parent.IsBelmetoApproved.Total) return;
      var store = _factory.GetSettingStore<TModel>();
      // Ownership is found by applying itemKeySelector to every stored item rather than by a
      // lookup on the parent.
      var olds = store.ReadAll().Where(x => parent.GUID == itemKeySelector(x)).ToList();
      var news = lst.Where(x => parent.GUID == itemKeySelector(x)).ToList();
      var updates = olds.Join(news, x => x.GUID, y => y.GUID, (old, @new) => (Old: old, New: @new)).ToList();

      this.UpdateNotAPListBSContainer(olds, news, updates);
    }

    protected virtual void UpdateAPList<TModel>(IEnumerable<(TModel Old, TModel New)> updates) where TModel : BaseSettings
    {
      foreach (var item in updates) item.Old.FillFromAndSetToOverride(item.New);
    }

  }
}

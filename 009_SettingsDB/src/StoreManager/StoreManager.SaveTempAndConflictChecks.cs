/*
 * Sorts temporary settings items against what the settings store holds, and passes resolved
 * conflicts and clears on by settings type. SaveTempSettings and ProcessConflictAndClearsForTemp
 * both dispatch on the kind of item. Composite and plastic items are handled alone, printers with
 * their C and P extruders and slots, and profiles with the PM settings that carry their GUID. Each
 * CheckForConflicts overload reads the stored copy by GUID and splits its inputs into conflicts,
 * where the stored copy differs, and new items, where nothing is stored. Printers also go through
 * CheckChildItemsForConflict, which compares their children with the stored ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SettingsDB.Factory;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using SettingsDB.Stores;
using System.Collections;
using SettingsDB.Enums;

namespace SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        /// <summary>
        /// Returns the pair (conflicts, not conflicting) for one item, matched by its runtime type;
        /// any type other than composite, plastic, printer or profile yields two empty lists.
        /// </summary>
        public virtual (List<TModel>, List<TModel>) SaveTempSettings<TModel>(TModel item) where TModel : class, IBaseSettings
        {
            switch (item)
            {
                case CompositeSettings _:
                case PlasticSettings _:
                    return CheckForConflicts(new List<TModel>() { item });
            }
            if (item is PrinterSettings printer)
            {
                // The printer's child collections are gathered here so the printer overload can
                // compare them with the children stored under the same parent GUID.
                var en = GetExtrudersCByPrinter(printer);
                List<ExtruderPSettings> epl = GetExtrudersPByPrinter(printer);
                List<SlotSettings> p = GetSlotsByPrinter(printer).ToList();
                List<PrinterSettings> cnfl = null, notCnfl = null;
                (cnfl, notCnfl) = CheckForConflicts(new List<PrinterSettings>() { printer }, en, epl, p);
                return (cnfl.Cast<TModel>().ToList(), notCnfl.Cast<TModel>().ToList());
            }
            if (item is ProfileSettings profile)
            {
                // Only PM settings whose ProfileGuid equals this profile's GUID are passed on as
                // its children.
                var pm = _factory.GetSettingStore<PMSettings>().Settings
                    .Where(f => f.ProfileGuid == profile.GUID).ToList();
                (List<ProfileSettings> cnfl, List<ProfileSettings> notCnfl) = CheckForConflicts(new List<ProfileSettings>() { profile }, pm);

                return (cnfl.Cast<TModel>().ToList(), notCnfl.Cast<TModel>().ToList());
            }
            return (new List<TModel>(), new List<TModel>());
        }

        public virtual void ProcessConflictAndClearsForTemp<TModel>(Dictionary<TModel, ConflictMode> resolved, List<TModel> clears, TModel item)
            where TModel : class, IBaseSettings
        {
            var type = typeof(TModel);
            // Unlike SaveTempSettings, this branch tests the type argument TModel rather than the
            // runtime type of item, so a call made with a base TModel holding a composite or
            // plastic item falls through and matches none of the branches.
            switch (type)
            {
                case Type _ when type == typeof(CompositeSettings):
                case Type _ when type == typeof(PlasticSettings):
                    ProcessConflictsAndClearsForTemp<TModel>(resolved, clears);
                    return;
            }
            if (item is PrinterSettings printer)
            {
                var en = GetExtrudersCByPrinter(printer);
                var epl = GetExtrudersPByPrinter(printer);
                var p = GetSlotsByPrinter(printer).ToList();
                // Both the dictionary keys and the clears list are re-typed to PrinterSettings so
                // the printer overload receives them together with the printer's current children.
                ProcessConflictsAndClearsForTemp(resolved.ToDictionary(r => r.Key as PrinterSettings,
                    r => r.Value), clears.Cast<PrinterSettings>().ToList(), en, epl, p);
                return;
            }
            if (item is ProfileSettings profile)
            {
                var pm = _factory.GetSettingStore<PMSettings>().Settings
                    .Where(f => f.ProfileGuid == profile.GUID).ToList();
                ProcessConflictsAndClearsForTemp(resolved.ToDictionary(r => r.Key as ProfileSettings,
                    r => r.Value), clears.Cast<ProfileSettings>().ToList(), pm);
            }
        }

        /// <summary>
        /// Clears the Total flag and calls FixChanges only when the flag is set; items without
        /// IBelmetoApproved are left untouched.
        /// </summary>
        protected virtual void LowAP<T>(T item) where T : class, IBaseSettings
        {
            if (item is IBelmetoApproved ap && ap.IsBelmetoApproved.Total)
            {
                ap.IsBelmetoApproved.Total = false;
                ap.IsBelmetoApproved.FixChanges();
            }
        }

        /// <summary>
        /// Mirror of LowAP: an already set flag leads to no FixChanges call.
        /// </summary>
        protected virtual void SetAP<T>(T item) where T : class, IBaseSettings
        {
            // Items that do not implement IBelmetoApproved are ignored without error.
            if (!(item is IBelmetoApproved ap) || ap.IsBelmetoApproved.Total) return;
            ap.IsBelmetoApproved.Total = true;
            ap.IsBelmetoApproved.FixChanges();
        }

        protected virtual (List<T>, List<T>) CheckForConflicts<T>(IEnumerable<T> items) where T : class, IBaseSettings
        {
            var conflicts = new List<T>();
            var notConflicts = new List<T>();
            
            var st = _factory.GetSettingStore<T>();
            if (items == null) return (conflicts, notConflicts);
            foreach (var it in items)
            {
                var storeItem = st.Read(it.GUID, false);
                if (storeItem != null)
                {
                    // An item that EqualsWithoutTemp reports as equal to its stored copy goes into
                    // neither list, so the two lists together can hold fewer items than were
                    // passed in.
                    if (!storeItem.EqualsWithoutTemp(it))
                    {
                        conflicts.Add(it);
                    }
                }
                else
                {
                    // No stored copy under this GUID means the item is new and cannot conflict.
                    notConflicts.Add(it);
                }
            }

            return (conflicts, notConflicts);
        }

        protected virtual (List<PrinterSettings>, List<PrinterSettings>) CheckForConflicts(
            IEnumerable<PrinterSettings> printers,
            IEnumerable<ExtruderCSettings> extrudersC,
            IEnumerable<ExtruderPSettings> extrudersP,
            IEnumerable<SlotSettings> slots)
        {
            var conflicts = new List<PrinterSettings>();
            var notConflicts = new List<PrinterSettings>();
            var st = _factory.GetSettingStore<PrinterSettings>();
            if (printers == null) return (conflicts, notConflicts);
            // The child sequences are materialised once so every printer's checks reuse the same
            // lists.
            var epl = extrudersP.ToList();
            var en = extrudersC.ToList();
            var p = slots.ToList();
            foreach (var it in printers)
            {
                var storeItem = st.Read(it.GUID, false);
                if (storeItem != null)
                {
                    // Each printer is compared with all the children passed in, not only its own,
                    // and the || chain stops at the first difference; SaveTempSettings passes a
                    // single printer with just its own children.
                    if (!storeItem.EqualsWithoutTemp(it) ||
                        CheckChildItemsForConflict(epl, it.GUID) ||
                        CheckChildItemsForConflict(en, it.GUID) ||
                        CheckChildItemsForConflict(p, it.GUID))
                    {
                        conflicts.Add(it);
                    }
                }
                else
                {
                    notConflicts.Add(it);
                }
            }

            return (conflicts, notConflicts);
        }

        protected virtual (List<ProfileSettings>, List<ProfileSettings>) CheckForConflicts(IList<ProfileSettings> profiles,
            IList<PMSettings> pmSettings)
        {
            var conflicts = new List<ProfileSettings>();
            var notConflicts = new List<ProfileSettings>();
            var st = _factory.GetSettingStore<ProfileSettings>();
            if (profiles == null) return (conflicts, notConflicts);
            foreach (var it in profiles)
            {
                var storeItem = st.Read(it.GUID, false);
                if (storeItem != null)
                {
                    // The PM settings are checked against the stored profile object itself rather
                    // than against its GUID.
                    if (!storeItem.EqualsWithoutTemp(it) ||
                        CheckChildItemsForConflict(pmSettings, storeItem))
                    {
                        conflicts.Add(it);
                    }
                }
                else
                {
                    notConflicts.Add(it);
                }
            }

            return (conflicts, notConflicts);
        }

        protected virtual bool CheckChildItemsForConflict<T>(IEnumerable<T> items, Guid parentGuid)
            where T : class, IBaseSettingsWithParent
        {
            var storeSettings = _factory.GetSettingStore<T>().ReadByParent(parentGuid, false).ToList();
            var itemsL = items.ToList();
            // Example: two passed children against three stored under the parent report a conflict
            // at once, before any pair is compared.
            if (itemsL.Count != storeSettings.Count) return true;
            var join = from i in itemsL
                join s in storeSettings on i.GUID equals s.GUID
                select new {item = i, storeItem = s};
            // Children whose GUID has no stored counterpart drop out of the join. With equal
            // counts, such a child always means some stored child is unmatched too, so it is
            // reported as a conflict before the GUID pairs found are compared.
            return itemsL.Any(i => storeSettings.All(s => s.GUID != i.GUID)) ||
                   join.Any(r => !r.item.EqualsWithoutTemp(r.storeItem));
        }
    }
}

/*
 * Keeps one session's choices (a printer, a profile and ten ISEMModel slots) and copies the GUID
 * of each choice into a SessionSettings object while nothing chosen is temporary. Entries added to
 * CurrentSessionSEMs are watched for property changes. When IsGood() holds they are sorted into
 * GoodPlasticSEMs or GoodCompositeSEMs, by whether Material is PlasticSettings or
 * CompositeSettings. Changes to those good lists then flow into the slots: an added good entry
 * fills empty slots of its kind, and a removed one is replaced in each slot that held it by the
 * first good entry left of that kind. Each slot, Printer and Profile setter asks
 * GetIsTempAndRefresh whether anything chosen is temporary. While so, SessionSettings is left
 * alone, and when the session leaves that state all twelve GUIDs are written at once.
 */
using Newtonsoft.Json;
using SettingsDB.Helpers;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace SettingsDB.Models
{
    public class SessionModel : ISessionModel, INotifyPropertyChanged, INotifyPropertyChanging
    {
        /// <summary>
        /// Each property returns, through nameof, the compile-time name of a non-public member, so
        /// code that looks these members up by string keeps matching them if one is renamed.
        /// </summary>
        public static class PrivateNames
        {
            public static string DeleteAllSEMModelsName => nameof(DeleteAllSEMModels);
            public static string SessionSettingsName => nameof(SessionSettings);
            public static string OnPropertyChangedName => nameof(OnPropertyChanged);
            public static string OnPropertyChangingName => nameof(OnPropertyChanging);
            public static string CheckAllForNullName => nameof(CheckAllForNull);
            public static string SetNotIsTempValuesName => nameof(SetNotIsTempValues);
            public static string GetIsTempAndRefreshName => nameof(GetIsTempAndRefresh);
            public static string CurrentSessionSEMsCollectionChangedName => nameof(CurrentSessionSEMsCollectionChanged);
            public static string GoodSEMsOnCollectionChangedName => nameof(GoodSEMsOnCollectionChanged);
            public static string ModifySlotsByNewName => nameof(ModifySlotsByNew);
            public static string ModifySlotsByOldName => nameof(ModifySlotsByOld);
            public static string OnSEMUpdatedName => nameof(OnSEMUpdated);
            public static string ModifySlotsPName => nameof(ModifySlotsP);
            public static string ModifySlotsCName => nameof(ModifySlotsC);

        }
        /// <summary>
        /// Target for every GUID write made by the setters and by SetNotIsTempValues; the JSON
        /// constructor does not assign it.
        /// </summary>
        protected virtual SessionSettings SessionSettings { get; set; }

        /// <summary>
        /// Filled only by CurrentSessionSEMsCollectionChanged and OnSEMUpdated, with entries for
        /// which IsGood() holds and whose Material is PlasticSettings; its first entry is the
        /// fallback for the eight plastic slots.
        /// </summary>
        private readonly ObservableCollection<ISEMModel> _goodPlasticSEMs = new ObservableCollection<ISEMModel>();
        /// <summary>
        /// Composite counterpart: holds good entries whose Material is CompositeSettings and feeds
        /// InsetFiberSlot and InfillFiberSlot.
        /// </summary>
        private readonly ObservableCollection<ISEMModel> _goodCompositeSEMs = new ObservableCollection<ISEMModel>();

        /// <summary>
        /// Master list of the session's entries; adding or removing here drives the good lists, and
        /// through them the slots.
        /// </summary>
        [JsonIgnore]
        public virtual ObservableCollection<ISEMModel> CurrentSessionSEMs { get; protected set; }
        [JsonIgnore]
        public virtual ObservableCollection<ISEMModel> GoodPlasticSEMs => _goodPlasticSEMs;
        [JsonIgnore]
        public virtual ObservableCollection<ISEMModel> GoodCompositeSEMs => _goodCompositeSEMs;
        private PrinterSettings _printer;

        public virtual PrinterSettings Printer
        {
            get => _printer;
            set
            {
                // Reference comparison, so assigning the same object again raises no events and
                // writes nothing.
                if (_printer == value)
                    return;
                // Printer and Profile raise PropertyChanging before the store; the ten slot
                // setters raise only PropertyChanged.
                OnPropertyChanging();
                _printer = value;
                // The field is stored first so GetIsTempAndRefresh sees the new printer; if it or
                // any slot is temporary, SessionSettings.PrinterGuid keeps its old value.
                if (!GetIsTempAndRefresh())
                    SessionSettings.PrinterGuid = _printer?.GUID;
                OnPropertyChanged();
            }
        }

        private ProfileSettings _profile;

        public virtual ProfileSettings Profile
        {
            get => _profile;
            set
            {
                if (_profile == value)
                    return;
                OnPropertyChanging();
                _profile = value;
                // Same rule as Printer: the GUID stays out of SessionSettings while anything
                // chosen is temporary.
                if (!GetIsTempAndRefresh())
                    SessionSettings.ProfileGuid = _profile?.GUID;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Returns true when any of the eight plastic slots is null or has a null Material or
        /// Extruder; the two fiber slots are not checked, so empty fiber slots alone still give
        /// false.
        /// </summary>
        public virtual bool HasEmptyPlasticSlot()
        {
            if (Inset0Slot != null &&
                InsetPlasticSlot != null &&
                InfillSolidSlot != null &&
                InfillPlasticCellularSlot != null &&
                SupportSlot != null &&
                InterfaceSupportSlot != null &&
                BrimSlot != null &&
                SkirtSlot != null &&
                Inset0Slot.Material != null &&
                Inset0Slot.Extruder != null &&
                InsetPlasticSlot.Material != null &&
                InsetPlasticSlot.Extruder != null &&
                InfillSolidSlot.Material != null &&
                InfillSolidSlot.Extruder != null &&
                InfillPlasticCellularSlot.Material != null &&
                InfillPlasticCellularSlot.Extruder != null &&
                SupportSlot.Material != null &&
                SupportSlot.Extruder != null &&
                InterfaceSupportSlot.Material != null &&
                InterfaceSupportSlot.Extruder != null &&
                BrimSlot.Material != null &&
                BrimSlot.Extruder != null &&
                SkirtSlot.Material != null &&
                SkirtSlot.Extruder != null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns whether anything chosen is temporary and records that in _isTempForChecking. It
        /// saves the previous result and clears the flag. It then scans every public property of
        /// the runtime type declared exactly as ISEMModel, which covers the ten slots. The first
        /// non-null slot whose IsTempModel() is true ends the call with true. Otherwise a temporary
        /// Printer or Profile sets the flag. When the previous call said temporary and this one
        /// does not, SetNotIsTempValues writes every GUID at once.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected virtual bool GetIsTempAndRefresh()
        {
            var tempIsTempForChecking = _isTempForChecking;
            _isTempForChecking = false;
            // GetValue goes through the getters, so an overriding slot getter is what gets
            // checked, not the backing field.
            var all = GetType().GetProperties();
            // The match is on the declared type, so a property typed as ObservableCollection or as
            // a concrete class is not scanned.
            var allSEMs = all.Where(e => e.PropertyType == typeof(ISEMModel)).ToList();

            foreach (var prop in allSEMs)
            {
                if (!(prop.GetValue(this) is ISEMModel item))
                    continue;
                _isTempForChecking |= item.IsTempModel();
                // Early exit leaves the flag true; the transition check below needs the flag
                // false, so skipping it changes nothing.
                if (_isTempForChecking)
                    return true;
            }

            // Reached only when no slot is temporary; a temporary Printer or Profile then blocks
            // the GUID writes just as a temporary slot does.
            if ((Printer != null && Printer.IsTemp) ||
                (Profile != null && Profile.IsTemp))
            {
                _isTempForChecking = true;
            }

            // Example: a slot held a temporary entry, so the last call left the flag true. The
            // user picks a non-temporary entry, and the setter stores it and calls here. The scan
            // finds nothing temporary, so SetNotIsTempValues writes all twelve GUIDs and false is
            // returned. The setter then writes its own GUID as well.
            if (tempIsTempForChecking && !_isTempForChecking)
            {
                SetNotIsTempValues();
            }
            
            return _isTempForChecking;
        }

        /// <summary>
        /// True only when all twelve backing fields, printer and profile included, are null; it
        /// reads the fields directly, so getter overrides play no part.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected virtual bool CheckAllForNull()
        {
            if( _printer != null ||
                _profile != null ||
                _inset0Slot != null ||
                _insetPlasticSlot != null ||
                _infillSolidSlot != null ||
                _infillPlasticCellularSlot != null ||
                _supportSlot != null ||
                _interfaceSupportSlot != null ||
                _brimSlot != null ||
                _skirtSlot != null ||
                _insetFiberSlot != null ||
                _infillFiberSlot != null)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Copies the GUID of every current choice into SessionSettings, null for empty ones, so
        /// the settings catch up on choices made while the session was temporary.
        /// </summary>
        protected virtual void SetNotIsTempValues()
        {
            // When nothing at all is chosen, the settings are left as they are rather than set to
            // all nulls.
            if (CheckAllForNull()) return;
            SessionSettings.PrinterGuid = Printer?.GUID;
            SessionSettings.ProfileGuid = Profile?.GUID;
            SessionSettings.Inset0SlotGuid = Inset0Slot?.GUID;
            SessionSettings.InsetPlasticSlotGuid = InsetPlasticSlot?.GUID;
            SessionSettings.InfillSolidSlotGuid = InfillSolidSlot?.GUID;
            SessionSettings.InfillPlasticCellularSlotGuid = InfillPlasticCellularSlot?.GUID;
            SessionSettings.SupportSlotGuid = SupportSlot?.GUID;
            SessionSettings.InterfaceSupportSlotGuid = InterfaceSupportSlot?.GUID;
            SessionSettings.BrimSlotGuid = BrimSlot?.GUID;
            SessionSettings.SkirtSlotGuid = SkirtSlot?.GUID;
            SessionSettings.InsetFiberSlotGuid = InsetFiberSlot?.GUID;
            SessionSettings.InfillFiberSlotGuid = InfillFiberSlot?.GUID;
        }

        /// <summary>
        /// Reselects all ten slots from GUIDs, looking each one up in CurrentSessionSEMs. An
        /// unmatched GUID falls back to the first good plastic entry, or to the first good
        /// composite entry for the fiber slots, and to null when that list is empty. Each
        /// assignment runs its setter, so every slot that changes may write its GUID on its own.
        /// </summary>
        public virtual void SetSEMs(Guid? inset0Slot, Guid? insetPlasticSlot, Guid? infillSolidSlot,
            Guid? infillPlasticCellularSlot, Guid? supportSlot, Guid? interfaceSupportSlot, Guid? brimSlot,
            Guid? skirtSlot, Guid? insetFiberSlot, Guid? infillFiberSlot)
        {
            Inset0Slot = CurrentSessionSEMs.FirstOrDefault(e => e.GUID == inset0Slot) ??
                         GoodPlasticSEMs.FirstOrDefault();

            InsetPlasticSlot = CurrentSessionSEMs.FirstOrDefault(e => e.GUID == insetPlasticSlot) ??
                               GoodPlasticSEMs.FirstOrDefault();

            InfillSolidSlot = CurrentSessionSEMs.FirstOrDefault(e => e.GUID == infillSolidSlot) ??
                              GoodPlasticSEMs.FirstOrDefault();

            InfillPlasticCellularSlot = CurrentSessionSEMs.FirstOrDefault(e => e.GUID == infillPlasticCellularSlot) ??
                                        GoodPlasticSEMs.FirstOrDefault();

            SupportSlot = CurrentSessionSEMs.FirstOrDefault(e => e.GUID == supportSlot) ??
                          GoodPlasticSEMs.FirstOrDefault();

            InterfaceSupportSlot = CurrentSessionSEMs.FirstOrDefault(e => e.GUID == interfaceSupportSlot) ??
                                   GoodPlasticSEMs.FirstOrDefault();

            BrimSlot = CurrentSessionSEMs.FirstOrDefault(e => e.GUID == brimSlot) ??
                       GoodPlasticSEMs.FirstOrDefault();

            SkirtSlot = CurrentSessionSEMs.FirstOrDefault(e => e.GUID == skirtSlot) ??
                        GoodPlasticSEMs.FirstOrDefault();

            // The two fiber slots fall back to the composite list, not the plastic one.
            InsetFiberSlot = CurrentSessionSEMs.FirstOrDefault(e => e.GUID == insetFiberSlot) ??
                             GoodCompositeSEMs.FirstOrDefault();

            InfillFiberSlot = CurrentSessionSEMs.FirstOrDefault(e => e.GUID == infillFiberSlot) ??
                              GoodCompositeSEMs.FirstOrDefault();
        }


        /// <summary>
        /// Backing field read directly by CheckAllForNull and set directly by the JSON constructor,
        /// which skips the setter's GUID write.
        /// </summary>
        private ISEMModel _inset0Slot;
        /// <summary>
        /// Newtonsoft.Json reads and writes this slot through SEMModelJsonConverter; the same
        /// attribute sits on each of the ten slots.
        /// </summary>
        [JsonConverter(typeof(SEMModelJsonConverter))]
        public virtual ISEMModel Inset0Slot
        {
            get => _inset0Slot; set
            {
                // All ten slot setters follow one pattern: compare by reference, store, ask
                // GetIsTempAndRefresh, write the GUID only when nothing is temporary, then notify.
                if (_inset0Slot == value)
                    return;
                _inset0Slot = value;
                // This write-back is how a slot reassigned by ModifySlotsP, ModifySlotsC or
                // SetSEMs reaches SessionSettings without any other call.
                if (!GetIsTempAndRefresh())
                    SessionSettings.Inset0SlotGuid = _inset0Slot?.GUID;
                OnPropertyChanged();
            }
        }

        private ISEMModel _insetPlasticSlot;
        [JsonConverter(typeof(SEMModelJsonConverter))]
        public virtual ISEMModel InsetPlasticSlot
        {
            get => _insetPlasticSlot; set
            {
                if (_insetPlasticSlot == value)
                    return;
                _insetPlasticSlot = value;
                if (!GetIsTempAndRefresh())
                    SessionSettings.InsetPlasticSlotGuid = _insetPlasticSlot?.GUID;
                OnPropertyChanged();
            }
        }

        private ISEMModel _infillSolidSlot;
        [JsonConverter(typeof(SEMModelJsonConverter))]
        public virtual ISEMModel InfillSolidSlot
        {
            get => _infillSolidSlot; set
            {
                if (_infillSolidSlot == value)
                    return;
                _infillSolidSlot = value;
                if (!GetIsTempAndRefresh())
                    SessionSettings.InfillSolidSlotGuid = _infillSolidSlot?.GUID;
                OnPropertyChanged();
            }
        }

        private ISEMModel _infillPlasticCellularSlot;
        [JsonConverter(typeof(SEMModelJsonConverter))]
        public virtual ISEMModel InfillPlasticCellularSlot
        {
            get => _infillPlasticCellularSlot; set
            {
                if (_infillPlasticCellularSlot == value)
                    return;
                _infillPlasticCellularSlot = value;
                if (!GetIsTempAndRefresh())
                    SessionSettings.InfillPlasticCellularSlotGuid = _infillPlasticCellularSlot?.GUID;
                OnPropertyChanged();
            }
        }


        private ISEMModel _supportSlot;
        [JsonConverter(typeof(SEMModelJsonConverter))]
        public virtual ISEMModel SupportSlot
        {
            get => _supportSlot; set
            {
                if (_supportSlot == value)
                    return;
                _supportSlot = value;
                if (!GetIsTempAndRefresh())
                    SessionSettings.SupportSlotGuid = _supportSlot?.GUID;
                OnPropertyChanged();
            }
        }


        private ISEMModel _interfaceSupportSlot;
        [JsonConverter(typeof(SEMModelJsonConverter))]
        public virtual ISEMModel InterfaceSupportSlot
        {
            get => _interfaceSupportSlot; set
            {
                if (_interfaceSupportSlot == value)
                    return;
                _interfaceSupportSlot = value;
                if (!GetIsTempAndRefresh())
                    SessionSettings.InterfaceSupportSlotGuid = _interfaceSupportSlot?.GUID;
                OnPropertyChanged();
            }
        }


        private ISEMModel _brimSlot;
        [JsonConverter(typeof(SEMModelJsonConverter))]
        public virtual ISEMModel BrimSlot
        {
            get => _brimSlot; set
            {
                if (_brimSlot == value)
                    return;
                _brimSlot = value;
                if (!GetIsTempAndRefresh())
                    SessionSettings.BrimSlotGuid = _brimSlot?.GUID;
                OnPropertyChanged();
            }
        }


        private ISEMModel _skirtSlot;
        [JsonConverter(typeof(SEMModelJsonConverter))]
        public virtual ISEMModel SkirtSlot
        {
            get => _skirtSlot; set
            {
                if (_skirtSlot == value)
                    return;
                _skirtSlot = value;
                if (!GetIsTempAndRefresh())
                    SessionSettings.SkirtSlotGuid = _skirtSlot?.GUID;
                OnPropertyChanged();
            }
        }


        private ISEMModel _insetFiberSlot;
        [JsonConverter(typeof(SEMModelJsonConverter))]
        public virtual ISEMModel InsetFiberSlot
        {
            get => _insetFiberSlot; set
            {
                if (_insetFiberSlot == value)
                    return;
                _insetFiberSlot = value;
                if (!GetIsTempAndRefresh())
                    SessionSettings.InsetFiberSlotGuid = _insetFiberSlot?.GUID;
                OnPropertyChanged();
            }
        }


        private ISEMModel _infillFiberSlot;
        [JsonConverter(typeof(SEMModelJsonConverter))]
        public virtual ISEMModel InfillFiberSlot
        {
            get => _infillFiberSlot; set
            {
                if (_infillFiberSlot == value)
                    return;
                _infillFiberSlot = value;
                if (!GetIsTempAndRefresh())
                    SessionSettings.InfillFiberSlotGuid = _infillFiberSlot?.GUID;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Loads a session from saved settings. The good lists fill up during the adds, and their
        /// handlers are attached only after them, so no fill-in of an empty slot writes over a
        /// saved GUID before it is read. The assignments after that restore the saved selections.
        /// </summary>
        public SessionModel(SessionSettings sessionSettings, PrinterSettings printer, ProfileSettings profile, List<ISEMModel> currentSessionSems)
        {
            CurrentSessionSEMs = new ObservableCollection<ISEMModel>();
            SessionSettings = sessionSettings;
            // Printer and profile go straight into the fields, so their GUIDs are not written
            // here, though GetIsTempAndRefresh still reads them during the slot assignments below.
            _profile = profile;
            _printer = printer;
            // An empty property name is the INotifyPropertyChanged way of saying that every
            // property changed.
            OnPropertyChanged(string.Empty);

            // Attached before the adds below so that each entry is sorted into GoodPlasticSEMs or
            // GoodCompositeSEMs as it arrives.
            CurrentSessionSEMs.CollectionChanged += CurrentSessionSEMsCollectionChanged;

            // CurrentSessionSEMsCollectionChanged subscribes each added entry to OnSEMUpdated.
            currentSessionSems.ForEach(e =>
            {
                CurrentSessionSEMs.Add(e);
            });

            GoodPlasticSEMs.CollectionChanged += GoodSEMsOnCollectionChanged;
            GoodCompositeSEMs.CollectionChanged += GoodSEMsOnCollectionChanged;

            // Example: if Inset0SlotGuid matches no entry and GoodPlasticSEMs starts with A, the
            // slot gets A, and unless something chosen is temporary A's GUID replaces the saved
            // one. A null result writes nothing, since the setter sees no change. Each setter
            // checks the slots set so far, so a temporary entry in an early slot keeps later GUIDs
            // from being written.
            Inset0Slot = currentSessionSems.FirstOrDefault(e => e.GUID == sessionSettings.Inset0SlotGuid) ?? GoodPlasticSEMs.FirstOrDefault();

            InsetPlasticSlot = currentSessionSems.FirstOrDefault(e => e.GUID == sessionSettings.InsetPlasticSlotGuid) ?? GoodPlasticSEMs.FirstOrDefault();

            InfillSolidSlot = currentSessionSems.FirstOrDefault(e => e.GUID == sessionSettings.InfillSolidSlotGuid) ?? GoodPlasticSEMs.FirstOrDefault();

            InfillPlasticCellularSlot = currentSessionSems.FirstOrDefault(e => e.GUID == sessionSettings.InfillPlasticCellularSlotGuid) ?? GoodPlasticSEMs.FirstOrDefault();

            SupportSlot = currentSessionSems.FirstOrDefault(e => e.GUID == sessionSettings.SupportSlotGuid) ?? GoodPlasticSEMs.FirstOrDefault();

            InterfaceSupportSlot = currentSessionSems.FirstOrDefault(e => e.GUID == sessionSettings.InterfaceSupportSlotGuid) ?? GoodPlasticSEMs.FirstOrDefault();
            
            BrimSlot = currentSessionSems.FirstOrDefault(e => e.GUID == sessionSettings.BrimSlotGuid) ?? GoodPlasticSEMs.FirstOrDefault();

            SkirtSlot = currentSessionSems.FirstOrDefault(e => e.GUID == sessionSettings.SkirtSlotGuid) ?? GoodPlasticSEMs.FirstOrDefault();

            // The fiber slots draw from GoodCompositeSEMs, which the adds above have already
            // filled.
            InsetFiberSlot = currentSessionSems.FirstOrDefault(e => e.GUID == sessionSettings.InsetFiberSlotGuid) ?? GoodCompositeSEMs.FirstOrDefault();

            InfillFiberSlot = currentSessionSems.FirstOrDefault(e => e.GUID == sessionSettings.InfillFiberSlotGuid) ?? GoodCompositeSEMs.FirstOrDefault();
        }

        /// <summary>
        /// Used by Newtonsoft.Json. It stores every value straight into its field, so no GUID is
        /// written, no event is raised and no temp check runs. SessionSettings and
        /// CurrentSessionSEMs are not assigned, and no collection handlers are attached.
        /// </summary>
        [JsonConstructor]
        public SessionModel(PrinterSettings printer, ProfileSettings profile,
            SEMModel inset0Slot, SEMModel insetPlasticSlot, SEMModel infillSolidSlot,
            SEMModel infillPlasticCellularSlot, SEMModel supportSlot, SEMModel interfaceSupportSlot,
            SEMModel brimSlot, SEMModel skirtSlot, SEMModel insetFiberSlot, SEMModel infillFiberSlot)
        {
            _printer = printer;

            _profile = profile;

            _inset0Slot = inset0Slot;

            _insetPlasticSlot = insetPlasticSlot;

            _infillSolidSlot = infillSolidSlot;

            _infillPlasticCellularSlot = infillPlasticCellularSlot;

            _supportSlot = supportSlot;

            _interfaceSupportSlot = interfaceSupportSlot;

            _brimSlot = brimSlot;

            _skirtSlot = skirtSlot;

            _insetFiberSlot = insetFiberSlot;

            _infillFiberSlot = infillFiberSlot;
        }

        /// <summary>
        /// Parameterless constructor for derived types; it leaves SessionSettings and
        /// CurrentSessionSEMs unset and attaches no handlers.
        /// </summary>
        protected SessionModel() { }

        #region Events
        #region CollectionChanged
        /// <summary>
        /// Only Add and Remove are handled; Replace, Move and Reset pass through without
        /// subscribing, sorting or disposing anything.
        /// </summary>
        protected virtual void CurrentSessionSEMsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                var list = e.NewItems.Cast<ISEMModel>();
                foreach (var sem in list)
                {
                    // Every added entry is watched, good or not, so one that later becomes good is
                    // picked up by OnSEMUpdated.
                    sem.PropertyChanged += OnSEMUpdated;
                    if (!sem.IsGood())
                        continue;
                    // An entry whose Material is neither PlasticSettings nor CompositeSettings
                    // stays in CurrentSessionSEMs but joins no good list.
                    if (sem.Material is PlasticSettings)
                    {
                        GoodPlasticSEMs.Add(sem);
                    }
                    else if (sem.Material is CompositeSettings)
                    {
                        GoodCompositeSEMs.Add(sem);
                    }
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                var list = e.OldItems.Cast<ISEMModel>();
                foreach (var sem in list)
                {
                    sem.PropertyChanged -= OnSEMUpdated;
                    // Removing from both lists does no harm when the entry sits in one or none; a
                    // real removal raises GoodSEMsOnCollectionChanged, which refills the slots
                    // that held it.
                    GoodPlasticSEMs.Remove(sem);
                    GoodCompositeSEMs.Remove(sem);

                    // The removed entry is disposed here, so removing an entry from
                    // CurrentSessionSEMs ends its use.
                    sem.Dispose();
                }
            }
        }

        /// <summary>
        /// Shared by both good lists: an Add fills empty slots with the new entry, and a Remove
        /// replaces the old entry wherever it sits.
        /// </summary>
        protected virtual void GoodSEMsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                var list = e.NewItems.Cast<ISEMModel>();
                foreach (var item in list)
                {
                    ModifySlotsByNew(item);
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                var list = e.OldItems.Cast<ISEMModel>();
                foreach (var item in list)
                {
                    ModifySlotsByOld(item);
                }
            }
        }
        #endregion

        /// <summary>
        /// Re-sorts an entry on any property change it reports. An entry that stops being good
        /// leaves both lists, which clears it out of the slots. One that becomes good joins the
        /// list matching its Material, if absent, and fills empty slots. A good entry already
        /// listed changes nothing.
        /// </summary>
        protected virtual void OnSEMUpdated(object sender, PropertyChangedEventArgs e)
        {
            // The cast holds because this handler is attached only to entries of
            // CurrentSessionSEMs.
            var semModel = (ISEMModel) sender;
            if (!semModel.IsGood())
            {
                GoodPlasticSEMs.Remove(semModel);
                GoodCompositeSEMs.Remove(semModel);
                return;
            }
            // Contains keeps duplicates out, since every property change of a listed entry lands
            // here.
            if (semModel.Material is PlasticSettings &&
                !GoodPlasticSEMs.Contains(semModel))
            {
                GoodPlasticSEMs.Add(semModel);
            }
            else if (semModel.Material is CompositeSettings &&
                   !GoodCompositeSEMs.Contains(semModel))
            {
                GoodCompositeSEMs.Add(semModel);
            }
        }

        /// <summary>
        /// Adds an entry unless one with the same GUID is already present, so a second object
        /// carrying an existing GUID is ignored and the first one stays; null is ignored.
        /// </summary>
        public virtual void AddNewSEMModel(ISEMModel semModel)
        {
            if (semModel == null) return;
            var goodSEM = CurrentSessionSEMs.Where(e => e.GUID == semModel.GUID);
            if (!goodSEM.Any())
            {
                CurrentSessionSEMs.Add(semModel);
            }
        }

        /// <summary>
        /// Matches through Contains, which uses the entry's Equals, rather than by GUID as
        /// AddNewSEMModel does.
        /// </summary>
        public virtual void RemoveSEMModel(ISEMModel semModel)
        {
            if (semModel == null || !CurrentSessionSEMs.Contains(semModel))
            {
                return;
            }

            semModel.PropertyChanged -= OnSEMUpdated;
            // The collection removal runs CurrentSessionSEMsCollectionChanged, which drops the
            // entry from both good lists and so reassigns any slot that held it.
            CurrentSessionSEMs.Remove(semModel);
            semModel.Dispose();
        }

        /// <summary>
        /// Empties CurrentSessionSEMs one entry at a time, so each removal raises its own Remove
        /// event. A slot that held a removed good entry moves to the first good entry still listed,
        /// or to null when none is left.
        /// </summary>
        protected virtual void DeleteAllSEMModels()
        {
            // Counting down keeps the index valid, since each Remove shifts only the entries after
            // it.
            for (int i = CurrentSessionSEMs.Count - 1; i >= 0; i--)
            {
                var cS = CurrentSessionSEMs[i];
                cS.PropertyChanged -= OnSEMUpdated;
                CurrentSessionSEMs.Remove(cS);
                cS.Dispose();
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Only entries whose Material is of a known kind affect slots. The new entry fills only
        /// slots that are null, because no badSEM is passed. Example: with Inset0Slot holding A and
        /// BrimSlot null, adding good plastic B sets BrimSlot to B and leaves Inset0Slot on A.
        /// </summary>
        protected virtual void ModifySlotsByNew(ISEMModel newItem)
        {
            if (newItem.Material != null)
            {
                if (newItem.Material is PlasticSettings)
                    ModifySlotsP(goodSEMP: newItem);
                else if (newItem.Material is CompositeSettings)
                    ModifySlotsC(goodSEMC: newItem);
            }
        }

        /// <summary>
        /// The kind of the removed entry is not checked, so both plastic and fiber slots are
        /// scanned. A slot holding it, or already null, takes the first good entry left of its
        /// kind. ObservableCollection raises Remove after the entry is gone, so it cannot be picked
        /// again.
        /// </summary>
        protected virtual void ModifySlotsByOld(ISEMModel oldItem)
        {
            ModifySlotsP(oldItem);
            ModifySlotsC(oldItem);
        }

        /// <summary>
        /// With goodSEMP null, the fallback is the first plastic entry in GoodPlasticSEMs, or null
        /// when none is left.
        /// </summary>
        protected virtual void ModifySlotsP(ISEMModel badSEM = null, ISEMModel goodSEMP = null)
        {
            // The Material test skips a listed entry whose Material is no longer PlasticSettings,
            // since OnSEMUpdated adds to a list but never moves an entry out of the other one.
            var goodFirstP = GoodPlasticSEMs.FirstOrDefault(e => e.Material is PlasticSettings);
            // Comparisons are by reference; with badSEM null the second test repeats the null
            // check, so only empty slots change.
            if (Inset0Slot == null || Inset0Slot == badSEM)
                Inset0Slot = goodSEMP ?? goodFirstP;

            if (InsetPlasticSlot == null || InsetPlasticSlot == badSEM)
                InsetPlasticSlot = goodSEMP ?? goodFirstP;

            if (InfillSolidSlot == null || InfillSolidSlot == badSEM)
                InfillSolidSlot = goodSEMP ?? goodFirstP;

            if (InfillPlasticCellularSlot == null || InfillPlasticCellularSlot == badSEM)
                InfillPlasticCellularSlot = goodSEMP ?? goodFirstP;

            if (SupportSlot == null || SupportSlot == badSEM)
                SupportSlot = goodSEMP ?? goodFirstP;

            if (InterfaceSupportSlot == null || InterfaceSupportSlot == badSEM)
                InterfaceSupportSlot = goodSEMP ?? goodFirstP;

            if (BrimSlot == null || BrimSlot == badSEM)
                BrimSlot = goodSEMP ?? goodFirstP;

            if (SkirtSlot == null || SkirtSlot == badSEM)
                SkirtSlot = goodSEMP ?? goodFirstP;
        }

        /// <summary>
        /// Composite counterpart for the two fiber slots, with the same fill and replace rules as
        /// ModifySlotsP.
        /// </summary>
        protected virtual void ModifySlotsC(ISEMModel badSEM = null, ISEMModel goodSEMC = null)
        {
            var goodFirstC = GoodCompositeSEMs.FirstOrDefault(e => e.Material is CompositeSettings);
            if (InsetFiberSlot == null || InsetFiberSlot == badSEM)
                InsetFiberSlot = goodSEMC ?? goodFirstC;

            if (InfillFiberSlot == null || InfillFiberSlot == badSEM)
                InfillFiberSlot = goodSEMC ?? goodFirstC;
        }
        #endregion

        #region Notifiers
        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// CallerMemberName supplies the calling property's name, so the setters call this with no
        /// argument.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raised only by the Printer and Profile setters.
        /// </summary>
        protected virtual void OnPropertyChanging([CallerMemberName] string propertyName = null)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        /// <summary>
        /// Result of the previous GetIsTempAndRefresh call; it starts false, so the very first
        /// check can never run SetNotIsTempValues.
        /// </summary>
        [JsonIgnore]
        private bool _isTempForChecking;
        #endregion
    }
}

/*
 * StoreManager ties per-type setting stores, reached through an IStoreFactory, to a session model
 * that holds the current printer, profile and the slot/extruder/material (SEM) models built from
 * the printer's slots. Construction builds the session from the stored session, then runs
 * UpdateToNewAP and ClearBadLicense with the license manager's edition package. SetNewEdition
 * drops a session printer or profile that fails the new package check and switches each
 * edition-aware store to the new edition. Cloning copies a printer together with its extruders,
 * slots and SEM links, or a profile together with its PM settings, and names are then marked
 * through MarkBaseValueChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Collections.Specialized;
using LM;
using LM.Enums;
using SettingsDB.DataBase;
using SettingsDB.Factory;
using SettingsDB.Helpers;
using SettingsDB.Models;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using SettingsDB.Settings.ProjectSettings;

namespace SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        readonly IStoreFactory storeFactory;
        InitialDataBaseWrapper initialDataBaseWrapper;
        ISessionModel sessionModel;
        /// <summary>
        /// Read by the public constructor for its EditionPackage, which is passed to
        /// ClearBadLicense.
        /// </summary>
        protected LM.LicenseManager _licenseManager;

        #region Protected Properties

        /// <summary>
        /// Virtual so a derived type can supply the factory itself; every store lookup in this
        /// class goes through this property rather than the field.
        /// </summary>
        protected virtual IStoreFactory _factory => storeFactory;

        protected virtual InitialDataBaseWrapper _initialDataBaseWrapper
        {
            get => initialDataBaseWrapper;
            private set => initialDataBaseWrapper = value;
        }

        #endregion

        #region Public Properties

        public virtual ISessionModel SessionModel
        {
            get => sessionModel;
            protected set => sessionModel = value;
        }

        public readonly ObservableCollection<KeyValuePair<int, RecentProject>> RecentProjectsCollection
            = new ObservableCollection<KeyValuePair<int, RecentProject>>();

        #endregion

        #region Constructors

        /// <summary>
        /// Sets nothing but the field initializer of RecentProjectsCollection, so a derived type
        /// using it must provide the factory and session model through the virtual members.
        /// </summary>
        protected StoreManager()
        {
        }

        /// <summary>
        /// Order matters: the factory must be assigned before InitSessionModel, which reads
        /// _factory.SessionStore, and the license manager before ClearBadLicense reads its
        /// EditionPackage.
        /// </summary>
        public StoreManager(IStoreFactory factory, LM.LicenseManager licenseManager)
        {
            this.storeFactory = factory;
            _licenseManager = licenseManager;
            _initialDataBaseWrapper = new InitialDataBaseWrapper();
            InitSessionModel();
            UpdateToNewAP();
            ClearBadLicense(_licenseManager.EditionPackage);
        }

        #endregion

        #region Setting Methods

        /// <summary>
        /// The printer and profile are checked separately, and each is set to null only when it
        /// exists and fails the ANDFlags check against the new package; the six stores then switch
        /// edition regardless.
        /// </summary>
        public void SetNewEdition(Edition edition, EditionPackage editionPackage)
        {
            if (SessionModel.Printer != null &&
                !EnumExtensions.ANDFlags(SessionModel.Printer.EditionPackage, editionPackage))
            {
                SessionModel.Printer = null;
            }

            if (SessionModel.Profile != null &&
                !EnumExtensions.ANDFlags(SessionModel.Profile.EditionPackage, editionPackage))
            {
                SessionModel.Profile = null;
            }
            _factory.GetSettingStore<ProfileSettings>().ChangeSettingsEdition(edition);
            _factory.GetSettingStore<PrinterSettings>().ChangeSettingsEdition(edition);
            _factory.GetSettingStore<PlasticSettings>()
                .ChangeSettingsEdition(edition);
            _factory.GetSettingStore<CompositeSettings>().ChangeSettingsEdition(edition);
            _factory.GetSettingStore<ExtruderCSettings>()
                .ChangeSettingsEdition(edition);
            _factory.GetSettingStore<ExtruderPSettings>()
                .ChangeSettingsEdition(edition);
        }

        #endregion

        #region Setting Subscribe/Unsubscribe Methods

        /// <summary>
        /// act.Invoke makes a new delegate over the same target and method, so unsubscribing
        /// removes it only when the caller passes the same Action instance used to subscribe.
        /// </summary>
        public void SubscribeOnCollectionChanged<T>(
            Action<object, NotifyCollectionChangedEventArgs> act) where T : class, IBaseSettings
        {
            _factory.GetSettingStore<T>().Settings.CollectionChanged += act.Invoke;
        }

        public void UnsubscribeOnCollectionChanged<T>(
            Action<object, NotifyCollectionChangedEventArgs> act) where T : class, IBaseSettings
        {
            _factory.GetSettingStore<T>().Settings.CollectionChanged -= act.Invoke;
        }

        #endregion

        #region Session Model Methods

        /// <summary>
        /// Starts from the session's printer (or a default), pairs each of its slots with every
        /// slot material setting, and keeps only pairs with an ExtruderP or ExtruderC GUID, so a
        /// setting with both GUIDs null gets no SEM model.
        /// </summary>
        protected virtual void InitSessionModel()
        {
            var printer = GetPrinterBySessionOrDefault(_factory.SessionStore.Session);
            var slots = GetSlotsByPrinter(printer);
            var semNodes = slots.SelectMany(slot => SlotMaterialSettingsFor(slot), (slot, ssem) => new { slot, ssem })
                                .Where(pair => pair.ssem.ExtruderPGuid != null || pair.ssem.ExtruderCGuid != null)
                                .Select(pair => (pair.ssem, pair.slot));

            var result = new List<ISEMModel>();
            foreach (var node in semNodes)
            {
                var ssem = node.Item1;
                var slot = node.Item2;
                var semModel = CreateSEMModel(ssem, slot);
                result.Add(semModel);
            }

            // The handler is attached after the session model is created, so setting the initial
            // printer here does not run SessionModelOnPropertyChanged.
            this.SessionModel = _factory.CreateSessionModel(
                printer, GetProfileBySession(_factory.SessionStore.Session), result);

            SessionModel.PropertyChanged += SessionModelOnPropertyChanged;
        }

        /// <summary>
        /// Reacts only to Printer changes and assumes the sender is the concrete
        /// SettingsDB.Models.SessionModel, so any other ISessionModel raising this event would fail
        /// the cast.
        /// </summary>
        protected virtual void SessionModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SessionModel.Printer))
            {
                var semodel = (SettingsDB.Models.SessionModel) sender;
                var localPrinterSettings = semodel.Printer;
                // A printer set to null adds nothing; otherwise each SEM of the new printer with
                // at least one extruder GUID gets a model, using the same filter as
                // InitSessionModel.
                if (localPrinterSettings != null)
                {
                    foreach (var tuple in GetSEMsForPrinter(localPrinterSettings))
                    {
                        var ssem = tuple.Item1;
                        var slot = tuple.Item2;
                        if (ssem.ExtruderCGuid != null || ssem.ExtruderPGuid != null)
                        {
                            CreateAndAddSEMModel(ssem, slot);
                        }
                    }
                }
            }
        }

        #endregion

        #region Setting Get Methods

        /// <summary>
        /// Returns the store's own observable collection, so changes made by the store show up for
        /// callers, and callers' edits reach the store directly.
        /// </summary>
        public virtual ObservableCollection<TModel> GetItemSettings<TModel>() where TModel : class, IBaseSettings
        {
            return _factory.GetSettingStore<TModel>().Settings;
        }

        #endregion

        #region Setting Add/Clone Auxiliary Methods

        public virtual void CreateAndAddNewItem<TModel>() where TModel : class, IBaseSettings
        {
            _factory.GetSettingStore<TModel>().CreateAndAdd(false);
        }

        protected virtual void AddExistItem<TModel>(TModel model) where TModel : class, IBaseSettings
        {
            _factory.GetSettingStore<TModel>().Add(model);
        }

        #endregion

        #region Setting Clone Methods

        /// <summary>
        /// The source is wrapped in a ModelHolder so the profile branch can use IsContainedInParent
        /// as a filter; isTemp decides whether the store makes a temporary clone.
        /// </summary>
        public virtual TModel CloneItemSettings<TModel>(
            TModel item,
            bool isTemp, 
            bool lowAp = false
        ) where TModel : class, IBaseSettings
        {
            var localItemContainer = new ModelHolder<TModel>();
            localItemContainer.ParentItem = item;
            var model = _factory.GetSettingStore<TModel>().Clone(localItemContainer.ParentItem, isTemp);
            var localPrinterSettings = model as PrinterSettings;

            if (localPrinterSettings != null)
            {
                var sourceGuid = localItemContainer.ParentItem.GUID;
                var sourceIsTemp = localItemContainer.ParentItem.IsTemp;

                // Maps each source extruder to its clone so the SEM links of the copied slots can
                // point at the new extruders; Dictionary.Add throws if the same extruder is read
                // twice.
                var extruders = new Dictionary<IExtruder, IExtruder>();
                // Children are found by the source GUID and IsTemp and cloned under the new
                // printer's GUID and IsTemp; ToList takes a snapshot before cloning into the same
                // store.
                foreach (var extruderP in _factory.GetSettingStore<ExtruderPSettings>()
                                                  .ReadByParent(sourceGuid, sourceIsTemp).ToList())
                {
                    var clonedP = _factory.GetSettingStore<ExtruderPSettings>()
                                          .Clone(extruderP, localPrinterSettings.GUID, localPrinterSettings.IsTemp);
                    extruders.Add(extruderP, clonedP);
                }

                foreach (var extruderC in _factory.GetSettingStore<ExtruderCSettings>()
                                                  .ReadByParent(sourceGuid, sourceIsTemp).ToList())
                {
                    var clonedC = _factory.GetSettingStore<ExtruderCSettings>()
                                          .Clone(extruderC, localPrinterSettings.GUID, localPrinterSettings.IsTemp);
                    extruders.Add(extruderC, clonedC);
                }

                var slots = new Dictionary<SlotSettings, SlotSettings>();
                foreach (var slot in _factory.GetSettingStore<SlotSettings>()
                                             .ReadByParent(sourceGuid, sourceIsTemp).ToList())
                {
                    var clonedSlot = _factory.GetSettingStore<SlotSettings>()
                                             .Clone(slot, localPrinterSettings.GUID, localPrinterSettings.IsTemp);
                    slots.Add(slot, clonedSlot);
                }

                // Each SEM of an old slot is rebuilt on the matching cloned slot. Example: a SEM
                // linking slot S1, extruder E1 and material M becomes cloned slot S1', extruder
                // E1' (from the map) and the same M, since materials are not cloned; an extruder
                // missing from the map is kept as is.
                foreach (var slotPair in slots)
                {
                    foreach (var sem in GetSEMsForSlot(slotPair.Key).ToList())
                    {
                        IExtruder localExtruderSettings = GetExtruderBySEM(sem);
                        IMaterial localMaterialSettings = GetMaterialBySEM(sem);
                        if (localExtruderSettings != null &&
                            extruders.TryGetValue(localExtruderSettings, out var clonedExtruder))
                        {
                            localExtruderSettings = clonedExtruder;
                        }

                        CreateAndAddSEMWithModel(slotPair.Value, localExtruderSettings, localMaterialSettings);
                    }
                }

                MarkBaseValueChanged<TModel>(localPrinterSettings.Name);
            }
            else if (model is PlasticSettings modelP)
            {
                MarkBaseValueChanged<TModel>(modelP.Name);
            }
            else if (model is CompositeSettings modelC)
            {
                MarkBaseValueChanged<TModel>(modelC.Name);
            }
            else if (model is ProfileSettings modelProfile)
            {
                // PM settings of the source profile are chosen with the holder's
                // IsContainedInParent and cloned under the new profile's GUID and IsTemp.
                var pmSettings = _factory.GetSettingStore<PMSettings>().ReadAll()
                                         .Where(localItemContainer.IsContainedInParent)
                                         .ToList();
                foreach (var pm in pmSettings)
                    _factory.GetSettingStore<PMSettings>().Clone(pm, modelProfile.GUID, modelProfile.IsTemp);
                MarkBaseValueChanged<TModel>(modelProfile.Name);
            }
            else
                throw new Exception(
                    nameof(CloneItemSettings) + " failed -> type " + typeof(TModel).Name);

            // LowAP runs last, after the clone's children and links exist, and only when the
            // caller asks for it.
            if (lowAp)
            {
                LowAP<TModel>(model);
            }

            return model;
        }

        #endregion
    }
}

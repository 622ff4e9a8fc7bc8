/*
 * Clones, removes, resets and exports settings through per-type stores taken from _factory,
 * keeping child records consistent with their parents. Cloning a printer also copies its extruders
 * and slots and rebuilds each slot's slot-extruder-material links (SEMs) so they point at the
 * copied extruders; cloning a profile copies its PM entries. Removal cascades by type: a printer
 * removes its extruders and slots, a slot removes its SEMs, and materials and extruders are
 * detached from SEMs, with matching session references cleared. Export methods create an export DB
 * at the given path before writing items into it.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using SettingsDB.Factory;
using SettingsDB.Models;
using SettingsDB.Settings;
using SettingsDB.Settings.PrintSettings;
using SettingsDB.Settings.Profile;
using SettingsDB.Settings.ProjectSettings;
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;
using Unity.Interception.Utilities;

namespace SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        /// <summary>
        /// 작업이 진행중이던 모든 Settings를 복제하여 가져옵니다.
        /// </summary>
        public virtual TModel CloneItemSettingsWithoutDB<TModel>(TModel item, bool isTemp, bool lowAp = false) where TModel : class, IBaseSettings
        {
            TModel cloneSettings = null;

            // The type-specific store produces the top-level copy; the branches below only add
            // child copies and change marking for the concrete type.
            cloneSettings = _factory.GetSettingStore<TModel>().CloneWithoutDB(item, isTemp);

            if (cloneSettings is PrinterSettings clonePrinter)
            {
                // Keys are the original extruders of both kinds and values their copies, so the
                // SEMs rebuilt below can be redirected to the cloned printer's own extruders.
                var extruderMapping = new Dictionary<IExtruder, IExtruder>();
                // Children are read with the original item's GUID and IsTemp but cloned under
                // clonePrinter's GUID and IsTemp, attaching the copies to the new printer.
                var extrusionPList = _factory.GetSettingStore<ExtruderPSettings>().ReadByParent(item.GUID, item.IsTemp).ToList();

                foreach (var ep in extrusionPList)
                {
                    var newEP = _factory.GetSettingStore<ExtruderPSettings>().Clone(ep, clonePrinter.GUID, clonePrinter.IsTemp);
                    extruderMapping.Add(ep, newEP);
                }

                var extrusionCList = _factory.GetSettingStore<ExtruderCSettings>().ReadByParent(item.GUID, item.IsTemp).ToList();

                foreach (var ec in extrusionCList)
                {
                    var newEC = _factory.GetSettingStore<ExtruderCSettings>().Clone(ec, clonePrinter.GUID, clonePrinter.IsTemp);
                    extruderMapping.Add(ec, newEC);
                }

                // Pairs each original slot with its copy so the copy can receive the same SEM
                // links as its original.
                var slotMapping = new Dictionary<SlotSettings, SlotSettings>();
                var slotList = _factory.GetSettingStore<SlotSettings>().ReadByParent(item.GUID, item.IsTemp).ToList();

                foreach (var slot in slotList)
                {
                    var newSlot = _factory.GetSettingStore<SlotSettings>().Clone(slot, clonePrinter.GUID, clonePrinter.IsTemp);
                    slotMapping.Add(slot, newSlot);
                }

                foreach (var slotMap in slotMapping)
                {
                    // The SEMs are read from the original slot and recreated on the copied slot in
                    // slotMap.Value.
                    var sems = GetSEMsForSlot(slotMap.Key).ToList();

                    foreach (var sem in sems)
                    {
                        IExtruder extruder = null;
                        IMaterial material = null;

                        extruder = GetExtruderBySEM(sem);
                        material = GetMaterialBySEM(sem);

                        // An extruder absent from the mapping is kept unchanged; the material is
                        // always reused as is, never cloned.
                        if (extruder != null && extruderMapping.TryGetValue(extruder, out var newExtruder))
                            extruder = newExtruder;

                        CreateAndAddSEMWithModel(slotMap.Value, extruder, material);
                    }
                }

                MarkBaseSettingsValueChanged<TModel>(clonePrinter.Name);
            }
            else if (cloneSettings is PlasticSettings cPlasSett)
            {
                MarkBaseSettingsValueChanged<TModel>(cPlasSett.Name);
            }
            else if (cloneSettings is CompositeSettings cCompSett)
            {
                MarkBaseSettingsValueChanged<TModel>(cCompSett.Name);
            }
            else if (cloneSettings is ProfileSettings cProfSett)
            {
                // PM entries are matched over the whole store by ProfileGuid equal to the original
                // profile's GUID, then each is cloned under the copy's GUID and IsTemp.
                var preConditionList = _factory.GetSettingStore<PMSettings>().ReadAll().Where(x => x.ProfileGuid == item.GUID).ToList();

                foreach (var pre in preConditionList)
                {
                    _factory.GetSettingStore<PMSettings>().Clone(pre, cProfSett.GUID, cProfSett.IsTemp);
                }


                MarkBaseSettingsValueChanged<TModel>(cProfSett.Name);
            }
            else
            {
                // Any other type is rejected, but only after the store call above has already
                // produced the clone.
                throw new Exception("STR_ExceptionMessage_SettingTypeCheck");
            }

            // LowAP runs last, after all children and links of the copy exist.
            if (lowAp)
            {
                LowAP(cloneSettings);
            }

            return cloneSettings;
        }

        /// <summary>
        /// 복제한다는 행위가 필요없는 BaseSettingsWithParent에 대한 작업입니다.
        /// </summary>
        public virtual TModel CloneItemSettingsWithParent<TModel>(TModel item, bool isTemp, bool lowAp = false) where TModel : class, IBaseSettingsWithParent
        {
            // The copy keeps the original's ParentGUID, so it stays under the same parent; only
            // the temp flag comes from the caller. Types other than the two extruder kinds throw
            // after this clone has already been made.
            var result = _factory.GetSettingStore<TModel>().Clone(item, item.ParentGUID, isTemp);

            switch (result)
            {
                case ExtruderPSettings eP:
                    MarkParentValueChanged<TModel>(eP.Name);
                    break;
                case ExtruderCSettings eC:
                    MarkParentValueChanged<TModel>(eC.Name);
                    break;
                default:
                    throw new Exception("STR_ExceptionMessage_SettingTypeCheck");
            }

            if (lowAp)
            {
                this.LowAP(result);
            }

            return result;
        }

        /// <summary>
        /// 프린터의 경우 포함하는 익스트루더, 슬롯 셋팅을 함께 지웁니다.
        /// </summary>
        public virtual void RemoveItemSettings<TModel>(TModel item) where TModel : class, IBaseSettings
        {
            // The item leaves its own store first, then dependents are handled by type. PMSettings
            // need no further work, and any type not handled below throws only after this removal
            // has already happened.
            _factory.GetSettingStore<TModel>().Remove(item);

            if (item is PlasticSettings || item is CompositeSettings)
            {
                IMaterial material = (IMaterial)item;
                RemoveMaterialFromSEMs(material);
            }
            else if (item is ProfileSettings pSett) 
            {
                // The session's active profile is cleared when it is this very profile, so the
                // session does not hold a removed item.
                if (SessionModel.Profile == pSett)
                    SessionModel.Profile = null;

                // ToList takes a snapshot of the matches before the recursive removals change the
                // store's collection; each recursive call on a PMSettings item does nothing beyond
                // the store removal.
                foreach (var preCode in _factory.GetSettingStore<PMSettings>().Settings.Where(x => x.ProfileGuid == pSett.GUID).ToList())
                {
                    this.RemoveItemSettings(preCode);
                }

            }
            else if (item is PrinterSettings prSett)
            {
                if (SessionModel.Printer == prSett)
                    SessionModel.Printer = null;

                // Each child is removed through this same method, so removing a slot here in turn
                // removes its SEMs and removing an extruder detaches it from SEMs.
                foreach (var exSettP in _factory.GetSettingStore<ExtruderPSettings>().Settings.Where(x => x.ParentGUID == prSett.GUID).ToList())
                {
                    this.RemoveItemSettings(exSettP);
                }

                foreach (var exSetCto in _factory.GetSettingStore<ExtruderCSettings>().Settings.ToList().Where(x => x.ParentGUID == prSett.GUID).ToList())
                {
                    this.RemoveItemSettings(exSetCto);
                }

                foreach (var sltset in _factory.GetSettingStore<SlotSettings>().Settings.ToList().Where(x => x.ParentGUID == prSett.GUID).ToList())
                {
                    this.RemoveItemSettings(sltset);
                }
            }
            else if (item is SlotSettings slotSett)
            {
                // The slot has already been removed from its store, so this list holds only its
                // remaining siblings under the same parent and temp flag.
                var allSlot = _factory.GetSettingStore<SlotSettings>().ReadByParent(slotSett.ParentGUID, slotSett.IsTemp).ToList();

                // With no slots left under the parent there are no indices to recalculate.
                // The remaining slot indices are recalculated before the removed slot's links are
                // cleared.
                if (allSlot.Count != 0)
                    RecalculateSlotsIndices(slotSett, allSlot);

                var allSems = _factory.GetSettingStore<SlotExtruderMaterialSetting>().ReadAll();

                // Returning here happens after the indices were already recalculated, so only the
                // SEM cleanup is skipped.
                if (allSems == null)
                    return;

                // Every SEM whose PrinterSlotGuid matches the removed slot is removed through
                // RemoveSlotMaterialSetting.
                allSems.Where(x => x.PrinterSlotGuid == slotSett.GUID).ToList().ForEach(RemoveSlotMaterialSetting<TModel>);
            }
            else if (item is SlotExtruderMaterialSetting sEM)
            {
                // SingleOrDefault throws if more than one session SEM shares this GUID; when none
                // matches, the session is left as it is.
                var sessionSem = SessionModel.CurrentSessionSEMs.SingleOrDefault(x => x.GUID == sEM.GUID);
                if (sessionSem != null)
                    SessionModel.RemoveSEMModel(sessionSem);
            }
            else if (item is ExtruderPSettings || item is ExtruderCSettings)
            {
                RemoveOldExtruderFromSEMs((IExtruder)item);
            }
            else if (!(item is PMSettings))
                    throw new Exception("STR_ExceptionMessage_SettingTypeCheck");
        }

        /// <summary>
        /// 비밀번호가 없는 리셋입니다.
        /// </summary>
        public virtual void ResetAll<TModel>(TModel item) where TModel : BaseSettings
        {
            // A printer reset also resets its slots and both extruder kinds; every other type
            // resets only itself.
            item.ResetAllToBase();

            if (item is PrinterSettings pSett)
            {
                GetSlotsByPrinter(pSett).ForEach(x => x.ResetAllToBase());
                GetExtrudersPByPrinter(pSett).ForEach(x => x.ResetAllToBase());
                GetExtrudersCByPrinter(pSett).ForEach(x => x.ResetAllToBase());
            }
        }

        /// <summary>
        /// Junction되어있던 값들을 Parent의 것과 일치시킵니다. <br/>
        /// Printer의 경우 하위에 속해있는 익스트루더, 슬롯 설정도 함께 변경합니다.
        /// </summary>
        public virtual void FixChanges<TModel>(TModel item) where TModel : BaseSettings
        {
            // For a printer the same fix is applied to its slots and both extruder kinds, after
            // the printer itself.
            item.FixChanges();

            if (item is PrinterSettings pSett)
            {
                GetSlotsByPrinter(pSett).ForEach(x => x.FixChanges());
                GetExtrudersPByPrinter(pSett).ForEach(x => x.FixChanges());
                GetExtrudersCByPrinter(pSett).ForEach(x => x.FixChanges());
            }
    }

        /// <summary>
        /// 현재 session에 대해 path 경로에 DB 파일로서 기록합니다.
        /// </summary>
        public virtual void ExportProject(string path, List<EntityWithLayupData> entityWithLayupData, ProjectInfo projectInfo)
        {
            // The export DB is created once at path; every later Export call writes into that same
            // file.
            _initialDataBaseWrapper.CreateExportDB<SessionSettings>(path);

            if (SessionModel.Printer != null)
            {
                this.Export(SessionModel.Printer, path);

                // Materials are taken from the session SEMs, nulls dropped, and deduplicated on
                // the GUID and IsTemp pair, so a material used by several slots is exported once.
                // They are exported only when a printer is set, and only plastic and composite
                // kinds are written.
                var usedMaterials = SessionModel.CurrentSessionSEMs.Select(x => x.Material).Where(x => x != null).GroupBy(x => new { x.GUID, x.IsTemp }).Select(x => x.First()).ToList();

                usedMaterials.OfType<PlasticSettings>().ForEach(x => this.Export(x, path));
                usedMaterials.OfType<CompositeSettings>().ForEach(x => this.Export(x, path));
            }

            if (SessionModel.Profile != null)
            {
                this.Export(SessionModel.Profile, path);
            }

            // The session snapshot is written after the printer, materials and profile it refers
            // to.
            this.Export(new SessionSettings(SessionModel, true), path);

            // Each entity is followed by its layup and mask rules; a null rule list is skipped
            // instead of throwing.
            foreach (var entityLayupdata in entityWithLayupData)
            {
                this.Export(entityLayupdata, path);

                if (entityLayupdata.LayupRules != null)
                {
                    foreach (var layerRule in entityLayupdata.LayupRules)
                    {
                        this.Export(layerRule, path);
                    }
                }

                if (entityLayupdata.MaskRules != null)
                {
                    foreach (var layerRule in entityLayupdata.MaskRules)
                    {
                        this.Export(layerRule, path);
                    }
                }
            }
            // Project info is written last, after all entities.
            this.Export(projectInfo, path);
        }

        /// <summary>
        /// 대상 DB 데이터를 내보냅니다.
        /// </summary>
        public virtual void ExportAllItemSettings<TModel>(string path) where TModel : class, IBaseSettings
        {
            // The list is read before the export DB is created, then all of it is written in one
            // call.
            var settingList = GetItemSettings<TModel>().ToList();

            _initialDataBaseWrapper.CreateExportDB<TModel>(path);

            this.Export<TModel>(settingList, path);
        }

        /// <summary>
        /// 대상 DB 데이터를 내보냅니다.
        /// </summary>
        public virtual void ExportItemSettings<TModel>(TModel item, string path) where TModel : class, IBaseSettings
        {
            // Unlike ExportAllItemSettings, only the given item is written to the new export DB.
            _initialDataBaseWrapper.CreateExportDB<TModel>(path);

            this.Export<TModel>(item, path);
        }
    }
}

using Aura.Util.Extensions;
using SettingsDB.Factory;
using SettingsDB.Helpers;
using SettingsDB.Models;
using SettingsDB.Settings;
using SettingsDB.Stores;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using SettingsDB.Settings.PrintSettings;
using SettingsDB.Properties;
using SettingsDB.Settings.Profile;
using Unity.Interception.Utilities;

namespace SettingsDB.StoreManager
{
	public partial class StoreManager
	{
		#region SELECTED EXTRUDER CHANGED
		///<summary>
		///Удаляет старые СЭМы с экструдером, заменяет новым экструдером сессионные СЭМы
		///</summary>
		///<param name="oldExtruder">старый экструдер</param>
		protected virtual void RemoveOldExtruderFromSEMs(IExtruder oldExtruder)
		{
			var deleteSEMS = _factory.GetSettingStore<SlotExtruderMaterialSetting>().Settings.Where(s => s.ExtruderPGuid == oldExtruder.GUID || s.ExtruderCGuid == oldExtruder.GUID).ToList();

			// Each matching record is cleared before it is removed from the store, so no record
			// keeps links to the removed extruder.
			deleteSEMS.ForEach(s => s.Clear());
			deleteSEMS.ForEach(_factory.GetSettingStore<SlotExtruderMaterialSetting>().Remove);

			// Session SEMs lose only their extruder reference, so the slot and material pairing
			// stays in place.
			SessionModel.CurrentSessionSEMs.Where(s => s.Extruder != null && s.Extruder.GUID.Equals(oldExtruder.GUID)).ForEach(s => s.Extruder = null);
		}
		#endregion

		#region SELECTED MATERIAL CHANGED
		///<summary>
		///Удаляет старые СЭМы с материалом, заменяет новым материалом сессионные СЭМы
		///</summary>
		///<param name="oldMaterial">старый материал</param>
		protected virtual void RemoveMaterialFromSEMs(IMaterial oldMaterial)
		{
			var deleteSEMS = _factory.GetSettingStore<SlotExtruderMaterialSetting>().Settings.Where(s => s.PlasticGuid == oldMaterial.GUID || s.CompositeGuid == oldMaterial.GUID).ToList();

			deleteSEMS.ForEach(s => s.Clear());
			deleteSEMS.ForEach(_factory.GetSettingStore<SlotExtruderMaterialSetting>().Remove);

			SessionModel.CurrentSessionSEMs.Where(s => s.Material != null && s.Material.GUID.Equals(oldMaterial.GUID)).ForEach(s => s.Material = null);
		}
		#endregion

		#region GENERIC GETTERS
		///<summary>
		///Создает список SEM для этого слота
		///</summary>
		///<param name="slot">Слот этих SEM</param>
		///<returns>список SEM</returns>
		protected virtual IEnumerable<SlotExtruderMaterialSetting> GetSEMsForSlot(SlotSettings slot) => _factory.GetSettingStore<SlotExtruderMaterialSetting>().ReadAll().Where(s => s.PrinterSlotGuid.Equals(slot.GUID));

		///<summary>
		///Создает модель из СЭМ
		///</summary>
		///<param name="sem">Данные экструдера</param>
		///<param name="slot">Слот этих SEM</param>
		///<returns>экструдер</returns>
		protected virtual ISEMModel CreateSEMModel(SlotExtruderMaterialSetting sem, SlotSettings slot)
		{
			var extruder = GetExtruderBySEM(sem);
			var material = GetMaterialBySEM(sem);

			var model = new SEMModel(sem, slot, extruder, material);
			return model;
		}

		protected virtual void ReplaceSEMMaterial(IList<IMaterial> materials) => materials.ForEach(ReplaceMaterialInSEMs);

		///<summary>
		///Session SEMs holding a material with this GUID get this instance of it.
		///</summary>
		protected virtual void ReplaceMaterialInSEMs(IMaterial material)
		{
			SessionModel.CurrentSessionSEMs.Where(s => s.Material != null && s.Material.GUID == material.GUID).ToList().ForEach(s => s.Material = material);
		}
		#endregion

		#region UPDATE
		private void AssignAPToSettings<T>(ISettingsStore<T> store, List<T> items) where T : class, IBaseSettings
		{
			var old = store.ReadAll().ToList();
			var olds = items.Select(q => q.GUID).ToList();
			// Only stored records whose GUID appears in items are passed to SetAP. Items that are
			// not in the store yet are skipped.
			var isNeedUpdate = old.Where(q => olds.Any(qwe => qwe.Equals(q.GUID))).ToList();

			if (isNeedUpdate.Count == 0) return;

			isNeedUpdate.ForEach(SetAP);
		}

		[ExcludeFromCodeCoverage]
		public void UpdateToNewAP()
		{	
			var path = Path.Combine(
				Global.CommonApplicationData,
				Global.BelmetoFolder,
				Global.AuraFolder,
				Global.DefaultDatabaseBelmeto
			);
			// Migration runs only when the old database file exists, is not empty and passes
			// CheckMigration. Otherwise nothing is imported and the file is kept.
			if (!File.Exists(path) || new FileInfo(path).Length == 0 || !_initialDataBaseWrapper.CheckMigration(path)) return;
			
			// Printers are imported before profiles and materials, and the session is restored
			// after them. Each later step can then resolve the records imported before it.
			UpdateToNewPrinters(path);

			UpdateToNewProfiles(path);
			UpdateToNewNoChildren<CompositeSettings>(path);
			UpdateToNewNoChildren<PlasticSettings>(path);

			// A printer that is already in the session is not overwritten by the migrated session.
			if (SessionModel.Printer == null) UpdateToNewSessionAP(path);

			SetDefaults();

			// The old database is deleted only after every step has finished, so an exception in
			// an earlier step leaves it in place for the next run.
			File.Delete(path);
		}

		protected virtual void SetDefaults()
		{
			// The session's printer comes first, and the first approved printer is the fallback.
			// The printer can stay null if neither is found.
			if (SessionModel.Printer == null)
			{
				var printer = GetPrinterBySession(_factory.SessionStore.Session);
				if (printer == null)
				{
					var pr = _factory.GetSettingStore<PrinterSettings>().Settings.FirstOrDefault(p => p.IsBelmetoApproved.Total);
					if (pr != null) printer = pr;
				}

				SessionModel.Printer = printer;
			}

			if (SessionModel.Profile == null)
			{
				var profile = GetProfileBySession(_factory.SessionStore.Session);
				if (profile != null)
					SessionModel.Profile = profile;
			}
		}
		#endregion

		#region BRIM

		///<summary> Расстояние brim от детали </summary>
		public virtual double GetBrimDistance()
		{
			if (SessionModel.Profile is null || !SessionModel.Profile.GenerateBrim.Total)
				return 0;
			if (SessionModel.BrimSlot is null)
				return 0;

			var nozzleDm = ((ExtruderPSettings)SessionModel.BrimSlot?.Extruder).NozzleDiameter.Total.ToUM();
			// GetEWPlasticUM returns micrometres, and dividing by 1000 turns that into the unit of
			// BrimDistanceToPart. The result is rounded to 3 places, so 452.7 µm becomes 0.453.
			var brimHt = Math.Round(ExtrusionUtil.GetEWPlasticUM(SessionModel.Profile.BrimEWCoeff.Total, nozzleDm) / 1000d, 3);

			// Brim clearance is loops times line width plus the gap to the part. For example, 5
			// loops at 0.453 plus a gap of 2 gives 4.265.
			return SessionModel.Profile.BrimLoops.Total * brimHt + SessionModel.Profile.BrimDistanceToPart.Total;
		}

		#endregion

		#region SKIRT

		public virtual double GetSkirtDistance()
		{
			if (SessionModel.Profile is null || !SessionModel.Profile.GenerateSkirt.Total)
				return 0;
			// With brim generation on, a skirt is measured only when a brim slot is set, so a
			// missing brim slot gives 0 here. Because of this, the GenerateBrim branch further
			// down only runs while BrimSlot is set.
			if (SessionModel.Profile.GenerateBrim.Total && SessionModel.BrimSlot is null)
				return 0;
			if (SessionModel.SkirtSlot is null)
				return 0;
		
			var nozzleDm = ((ExtruderPSettings)SessionModel.SkirtSlot.Extruder).NozzleDiameter.Total.ToUM();
			var brimHt = Math.Round(ExtrusionUtil.GetEWPlasticUM(SessionModel.Profile.BrimEWCoeff.Total, nozzleDm) / 1000d, 3);

			if (!SessionModel.Profile.GenerateBrim.Total)
				return SessionModel.Profile.SkirtDistance.Total + SessionModel.Profile.SkirtLoops.Total * brimHt;

			var brimND = ((ExtruderPSettings)SessionModel.BrimSlot.Extruder).NozzleDiameter.Total.ToUM();
			var brimBrimHt = Math.Round(ExtrusionUtil.GetEWPlasticUM(SessionModel.Profile.BrimEWCoeff.Total, brimND) / 1000d, 3);

			// Once a brim is generated the skirt sits at a fixed 6 plus the brim width, and
			// SkirtDistance and SkirtLoops are not used. The width comes from the brim slot's
			// nozzle. With 3 brim loops of 0.45 each the result is 6 + 1.35 = 7.35.
			return 6 + brimBrimHt * SessionModel.Profile.BrimLoops.Total;
		}

		#endregion

		#region WIPETOWER
		public virtual ((double x, double y) frontLeftBottom, (double x, double y) rearRightBottom) GetWTBox()
		{
			// A zero box ((0,0),(0,0)) stands for "no wipe tower" whenever there is no profile or
			// the tower is turned off.
			if (SessionModel.Profile is null || !SessionModel.Profile.GenerateWipeTower.Total) return ((0, 0), (0, 0));

			var wtTopLeftBottom = (SessionModel.Profile.WipeTowerPosX.Total, SessionModel.Profile.WipeTowerPosY.Total);
			var wtBottomRightTop = (
				SessionModel.Profile.WipeTowerPosX.Total + SessionModel.Profile.WipeTowerWidth.Total,
				SessionModel.Profile.WipeTowerPosY.Total + SessionModel.Profile.WipeTowerLength.Total
			);

			var nozzleDm = ((ExtruderPSettings)SessionModel.Inset0Slot.Extruder).NozzleDiameter.Total.ToUM();
			var brimHt = Math.Round(ExtrusionUtil.GetEWPlasticUM(SessionModel.Profile.Inset0EWCoeff.Total, nozzleDm) / 1000d, 3);
			// The tower box is grown on every side by its brim loops, using the Inset0 slot's
			// nozzle and Inset0EWCoeff. Inset0Slot is not null-checked before the cast.
			var outerWtLoop = SessionModel.Profile.WipeTowerBrimLoopsCount.Total * brimHt;

			return (
				(wtTopLeftBottom.Item1 - outerWtLoop, wtTopLeftBottom.Item2 - outerWtLoop),
				(wtBottomRightTop.Item1 + outerWtLoop, wtBottomRightTop.Item2 + outerWtLoop)
			);
		}

		#endregion

		#region SLOTS HANDLING
		///<summary>
		///Получает слот по СЭМ
		///</summary>
		///<param name="sem">СЭМ</param>
		///<returns>Слот</returns>
		protected virtual SlotSettings GetSlotBySEM(SlotExtruderMaterialSetting sem) => _factory.GetSettingStore<SlotSettings>().Read(sem.PrinterSlotGuid, sem.IsTemp);
		#endregion GENERIC MODELS GETTERS

		#region SLOTS HANDLING
		///<summary>
		///Получает список слотов для принтера
		///</summary>
		///<param name="printer">Принтер</param>
		///<returns>Список слотов</returns>
		public virtual IEnumerable<SlotSettings> GetSlotsByPrinter(PrinterSettings printer) => printer != null ? (_factory.GetSettingStore<SlotSettings>().ReadByParent(printer.GUID, printer.IsTemp).ToList()) : new List<SlotSettings>();

		///<summary>
		///Создает новый слот и СЭМ у принтера
		///</summary>
		///<param name="printer">Принтер</param>
		public virtual void CreateAndAddNewSlot(PrinterSettings printer)
		{
			var oldSlots = GetSlotsByPrinter(printer).ToList();

			var slot = _factory.GetSettingStore<SlotSettings>().CreateAndAdd(printer.GUID, printer.IsTemp);
			// The new slot's index equals the number of existing slots, so indices stay 0 to n-1.
			// The first slot gets 0.
			slot.SlotIndex.Total = oldSlots.TrueAny() ? oldSlots.Count : 0;

			CreateAndAddSEMWithModel(slot, null, null);
			// FixChanges is called after the SEM is created, so the index is committed together
			// with the new slot's SEM.
			slot.SlotIndex.FixChanges();
		}

		///<summary>
		///Рассчитывает индекс слотов, которые строятся после удаленного
		///</summary>
		///<param name="deletedSlot">Удаленный слот</param>
		///<param name="slots">Список слотов</param>
		protected virtual void RecalculateSlotsIndices(SlotSettings deletedSlot, IEnumerable<SlotSettings> slots)
		{
			foreach (var slot in slots)
			{
				// Only slots after the deleted one move down by one, which closes the gap and
				// keeps the indices contiguous. Slots at the same index are left as they are.
				if (slot.SlotIndex.Total <= deletedSlot.SlotIndex.Total) continue;
				slot.SlotIndex.Total--;
				slot.SlotIndex.FixChanges();
			}
		}
		#endregion
	}
}

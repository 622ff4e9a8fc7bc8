/*
 * Holds a nested static class of string constants inside the partial StoreManager class. Almost
 * every value repeats the identifier it is stored under, so the text is written once here and
 * referred to through the constant. There is no state, no method and no order of calls: nothing
 * here runs, and the values matter only where other code reads them.
 */
using LM;
using LM.Enums;
using SettingsDB.Enums;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;

namespace SettingsDB.StoreManager
{
	// ReSharper disable once InconsistentNaming
	public partial class StoreManager
	{
		#region Private constants
		/// <summary>
		/// These are const fields, so their values are copied into any compiled code that reads
		/// them. A changed string therefore reaches other assemblies only after those assemblies
		/// are rebuilt.
		/// </summary>
		public static class PrivateNames
		{
			/// <summary>
			/// The leading underscore is part of the value, so "_factory" and "factory" are
			/// different, case-sensitive strings.
			/// </summary>
			public const string _factory = "_factory";
			/// <summary>
			/// This is the only entry whose value differs from its identifier: _initialDataBase
			/// holds "_initialDataBaseWrapper". Code must rely on the value, not on the constant's
			/// name.
			/// </summary>
			public const string _initialDataBase = "_initialDataBaseWrapper";
			/// <summary>
			/// From here on each value equals its identifier; for example, SetSessionSlots holds
			/// "SetSessionSlots", the same text nameof(PrivateNames.SetSessionSlots) yields.
			/// Renaming an identifier without its value leaves the two apart.
			/// </summary>
			public const string SetSessionSlots = "SetSessionSlots";
			public const string ReplaceSEMMaterial = "ReplaceSEMMaterial";
			public const string RemoveTempPlastics = "RemoveTempPlastics";
			public const string RemoveTempComposites = "RemoveTempComposites";
			public const string RemoveTempPrinters = "RemoveTempPrinters";
			public const string RemoveTempProfiles = "RemoveTempProfiles";
			public const string GetAllMaterials = "GetAllMaterials";
			public const string GetAllExtruders = "GetAllExtruders";
			public const string Export = "Export";
			public const string RemoveOldExtruderFromSEMs = "RemoveOldExtruderFromSEMs";
			public const string RecalculateSlotsIndices = "RecalculateSlotsIndices";
			public const string InitSessionModel = "InitSessionModel";
			public const string AddExistItem = "AddExistItem";
			public const string GetPrinterBySession = "GetPrinterBySession";
			public const string GetPrinterBySessionOrDefault = "GetPrinterBySessionOrDefault";
			public const string GetComposerA4 = "GetComposerA4";
			public const string GetSEMsForSlot = "GetSEMsForSlot";
			public const string GetExtruderBySEM = "GetExtruderBySEM";
			public const string GetMaterialBySEM = "GetMaterialBySEM";
			public const string GetProfileBySession = "GetProfileBySession";
			public const string CreateAndAddSEMModel = "CreateAndAddSEMModel";
			public const string SessionModelOnPropertyChanged = "SessionModelOnPropertyChanged";
			public const string GetSEMsForPrinter = "GetSEMsForPrinter";
			public const string CreateSEMModel = "CreateSEMModel";
			public const string CreateAndAddSEMWithModel = "CreateAndAddSEMWithModel";
			public const string RemoveMaterialFromSEMs = "RemoveMaterialFromSEMs";
			public const string IsProfileAppropriate = "IsProfileAppropriate";
			public const string HasUnsupportedMaterials = "HasUnsupportedMaterials";
			public const string GetSlotBySEM = "GetSlotBySEM";
			public const string LoadTempItems = "LoadTempItems";
			public const string CheckTempItems = "CheckTempItems";
			public const string AddTempItems = "AddTempItems";
			public const string SetSessionData = "SetSessionData";
			public const string GetEntityWithLayupDatas = "GetEntityWithLayupDatas";
			public const string CheckItemsLicense = "CheckItemsLicense";
			public const string CheckForConflicts = "CheckForConflicts";
			public const string ProcessConflictsAndClearsForTemp = "ProcessConflictsAndClearsForTemp";
			public const string LowAP = "LowAP";
			public const string CheckChildItemsForConflict = "CheckChildItemsForConflict";
			public const string ProcessConflictsAndClears = "ProcessConflictsAndClears";
			public const string FillOldFromNew = "FillOldFromNew";
			public const string UpdateNotAPList = "UpdateNotAPList";
			/// <summary>
			/// UpdateNotAPList is a prefix of UpdateNotAPListBSContainer, so a comparison by prefix
			/// matches both.
			/// </summary>
			public const string UpdateNotAPListBSContainer = "UpdateNotAPListBSContainer";
			public const string UpdateAPList = "UpdateAPList";
			public const string ClonePM = "ClonePM";
			public const string ClearBadLicense = "ClearBadLicense";
			public const string GetPMSettings = "GetPMSettings";
			public const string GetSettingsByLicense = "GetSettingsByLicense";
			public const string SetDefaults = "SetDefaults";
			public const string UpdateToNewPrinters = "UpdateToNewPrinters";
			/// <summary>
			/// UpdateToNew is likewise a prefix of UpdateToNewPrinters, UpdateToNewProfiles,
			/// UpdateToNewNoChildren and UpdateToNewSessionAP.
			/// </summary>
			public const string UpdateToNew = "UpdateToNew";
			public const string UpdateToNewProfiles = "UpdateToNewProfiles";
			public const string SyncAP = "SyncAP";
			public const string UpdateToNewNoChildren = "UpdateToNewNoChildren";
			public const string UpdateToNewSessionAP = "UpdateToNewSessionAP";
			public const string UpdateChildren = "UpdateChildren";
		}
		#endregion
	}
}

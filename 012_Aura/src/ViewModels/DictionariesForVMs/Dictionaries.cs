/*
 * Holds static lookup tables that pair enum values with colors or display text, and license enums
 * with localization resource key names. The localized tables call
 * LocalizationProvider.Instance.GetString once, while the type's static fields are initialized.
 * Each therefore keeps the text of the language active at that moment, and a later language switch
 * does not refresh them. Lists of key-value pairs keep declaration order for display, while the
 * dictionaries give lookup by key.
 */
using System.Collections.Generic;
using System.Drawing;
using SettingsDB.Enums;
using GUILib.Localization;
using Aura.Controls.Primitive;
using Aura.Models.Enums;
using System.Collections.ObjectModel;
using Aura.CORE.Enums;

namespace Aura.ViewModels.DictionariesForVMs
{
	/// <summary>
	/// Not a static class, but all its members are static, so an instance carries no state of its
	/// own.
	/// </summary>
	public class Dictionaries
	{
		/// <summary>
		/// Expression-bodied, so every read builds a new collection of twelve new entries, and
		/// edits to one returned collection never show in the next. It reads converter, declared
		/// below, only when the getter runs, which is after static initialization has set that
		/// field. Each string is #AARRGGBB with alpha first; ConvertFromString returns object,
		/// hence the cast to System.Drawing.Color.
		/// </summary>
		public static ObservableCollection<ColorObject> StandardColorsCollection =>
			new()
			{
				new((Color) converter.ConvertFromString("#88FFFFFF"), "Transparent"),
				new((Color) converter.ConvertFromString("#FF000000"), "Black"),
				new((Color) converter.ConvertFromString("#FFFFFFFF"), "White"),
				new((Color) converter.ConvertFromString("#FFB2BABB"), "Gray"),
				new((Color) converter.ConvertFromString("#FF7DCEA0"), "Green"),
				new((Color) converter.ConvertFromString("#FF76D7C4"), "BlueGreen"),
				new((Color) converter.ConvertFromString("#FF7FB3D5"), "Blue"),
				new((Color) converter.ConvertFromString("#FFBB8FCE"), "Purple"),
				new((Color) converter.ConvertFromString("#FFF06292"), "Pink"),
				new((Color) converter.ConvertFromString("#FFEC7063"), "Red"),
				new((Color) converter.ConvertFromString("#FFE59866"), "Orange"),
				new((Color) converter.ConvertFromString("#FFF7DC6F"), "Yellow"),
			};

		/// <summary>
		/// System.Drawing's ColorConverter, shared by every StandardColorsCollection read.
		/// </summary>
		public static ColorConverter converter = new ColorConverter();

		/// <summary>
		/// Keys run 1 to 8, and a key outside that range makes the indexer throw
		/// KeyNotFoundException, e.g. LayerColors[9]. The second color of the tuple is White in all
		/// eight entries.
		/// </summary>
		public static Dictionary<int, (Color, Color)> LayerColors = new Dictionary<int, (Color, Color)>
		{
			{1, (Color.Yellow, Color.White)},
			{2, (Color.LightGreen, Color.White)},
			{3, (Color.DeepSkyBlue, Color.White)},
			{4, (Color.RoyalBlue, Color.White)},
			{5, (Color.MediumPurple, Color.White)},
			{6, (Color.PaleVioletRed, Color.White)},
			{7, (Color.DarkOrange, Color.White)},
			{8, (Color.DarkSlateGray, Color.White)}
		};

		/// <summary>
		/// Five infill choices in display order, each label read from the InfillPlasticCellular
		/// section under its Type key. A List allows duplicate keys, so nothing here enforces one
		/// entry per InfillType.
		/// </summary>
		public static List<KeyValuePair<InfillType, string>> InfillTypeCollection = new()
		{
			new KeyValuePair<InfillType, string>(InfillType.GRID,
				LocalizationProvider.Instance.GetString("InfillPlasticCellular", "TypeGrid")),
			new KeyValuePair<InfillType, string>(InfillType.LINE,
				LocalizationProvider.Instance.GetString("InfillPlasticCellular", "TypeLine")),
			new KeyValuePair<InfillType, string>(InfillType.TRIANGLES,
				LocalizationProvider.Instance.GetString("InfillPlasticCellular", "TypeTriangles")),
			new KeyValuePair<InfillType, string>(InfillType.ZIGZAG,
				LocalizationProvider.Instance.GetString("InfillPlasticCellular", "TypeZigZag")),
			new KeyValuePair<InfillType, string>(InfillType.Concentric,
				LocalizationProvider.Instance.GetString("InfillPlasticCellular",
					"TypeConcentric"))
		};

		/// <summary>
		/// A plain field, so unlike the get-only properties below it can be reassigned; labels come
		/// from the Printer section.
		/// </summary>
		public static List<KeyValuePair<PostprocessorType, string>> PostprocessorTypes = new List<KeyValuePair<PostprocessorType, string>>
		{
			new KeyValuePair<PostprocessorType, string>(PostprocessorType.SK3,
				LocalizationProvider.Instance.GetString("Printer", "SK3")),
			new KeyValuePair<PostprocessorType, string>(PostprocessorType.MARLIN,
				LocalizationProvider.Instance.GetString("Printer", "Marlin")),
			new KeyValuePair<PostprocessorType, string>(PostprocessorType.PROM,
				LocalizationProvider.Instance.GetString("Printer", "ProM")),
			new KeyValuePair<PostprocessorType, string>(PostprocessorType.NOVA,
				LocalizationProvider.Instance.GetString("Printer", "Nova"))
		};

		/// <summary>
		/// Get-only property: the reference is fixed after initialization, but the List itself
		/// still accepts Add and Remove.
		/// </summary>
		public static List<KeyValuePair<FiberInfillType, string>> FiberInfillTypeCollection { get; } =
			new()
			{
				new KeyValuePair<FiberInfillType, string>(FiberInfillType.SOLID,
					LocalizationProvider.Instance.GetString("InfillFiber", "TypeSolid")),
				new KeyValuePair<FiberInfillType, string>(FiberInfillType.CELLULAR_RHOMBIC,
					LocalizationProvider.Instance.GetString("InfillFiber", "TypeRombicGrid")),
				new KeyValuePair<FiberInfillType, string>(FiberInfillType.CELLULAR_ISOGRID,
					LocalizationProvider.Instance.GetString("InfillFiber", "TypeIsogrid")),
				new KeyValuePair<FiberInfillType, string>(FiberInfillType.CELLULAR_ANISOGRID,
					LocalizationProvider.Instance.GetString("InfillFiber", "TypeAnisogrid")),
				new KeyValuePair<FiberInfillType, string>(FiberInfillType.CELLULAR_TETRAGRID,
					LocalizationProvider.Instance.GetString("InfillFiber", "TypeTetragrid"))
			};

		/// <summary>
		/// Typed as IEnumerable so consumers see only enumeration, though the object underneath is
		/// a List.
		/// </summary>
		public static IEnumerable<KeyValuePair<KinematicsType, string>> KinematicTypeNames { get; } =
			new List<KeyValuePair<KinematicsType, string>>
			{
				new KeyValuePair<KinematicsType, string>(KinematicsType.CoreXY,
					LocalizationProvider.Instance.GetString("Printer", "CoreXY")),
				new KeyValuePair<KinematicsType, string>(KinematicsType.Cartesian,
					LocalizationProvider.Instance.GetString("Printer", "Cartesian"))
			};

		/// <summary>
		/// Two printer models, labelled from the same Printer section as the kinematics and
		/// postprocessor names.
		/// </summary>
		public static IEnumerable<KeyValuePair<PrinterType, string>> PrinterTypeNames { get; } =
			new List<KeyValuePair<PrinterType, string>>
			{
				new KeyValuePair<PrinterType, string>(PrinterType.COMPOSER_A3,
					LocalizationProvider.Instance.GetString("Printer", "ComposerA3")),
				new KeyValuePair<PrinterType, string>(PrinterType.COMPOSER_A4,
					LocalizationProvider.Instance.GetString("Printer", "ComposerA4"))
			};

		/// <summary>
		/// Being a Dictionary, a repeated MaskType in this initializer would throw
		/// ArgumentException during type initialization. Reading an absent MaskType through the
		/// indexer throws KeyNotFoundException.
		/// </summary>
		public static IDictionary<MaskType, string> MaskTypesNamesDict { get; } =
			new Dictionary<MaskType, string>
			{
				{MaskType.SUPPORT_BLOCKER, LocalizationProvider.Instance.GetString("MaskAndLayup", "MaskTypeSupportBlocker")},
				{MaskType.SUPPORT_ENFORCER, LocalizationProvider.Instance.GetString("MaskAndLayup", "MaskTypeSupportEnforcer")},
				{MaskType.INTERNAL_MASK, LocalizationProvider.Instance.GetString("MaskAndLayup", "MaskTypeInternalMask")},
				{MaskType.FULL_MASK, LocalizationProvider.Instance.GetString("MaskAndLayup", "MaskTypeFullMask")}
			};

		/// <summary>
		/// The language labels themselves come from GetString, so they appear in whichever language
		/// was active when this table was built.
		/// </summary>
		public static List<KeyValuePair<Languages, string>> LanguageDict { get; } =
			new List<KeyValuePair<Languages, string>>
			{
				new KeyValuePair<Languages, string>(Languages.zh_CN,
					LocalizationProvider.Instance.GetString("Languages", "Chinese")),
				new KeyValuePair<Languages, string>(Languages.en_US,
					LocalizationProvider.Instance.GetString("Languages", "English")),
			};
	}

	/// <summary>
	/// Values are resource key names, not displayed text. nameof yields the simple property name,
	/// e.g. nameof(Common.LicenseStatusNone) gives "LicenseStatusNone", and compilation fails if
	/// that resource property is renamed or removed.
	/// </summary>
	public static class LicenseDictionaries
    {
        /// <summary>
        /// NONE (no flag) and, below, OK map to an empty key, meaning no text is shown for them.
        /// </summary>
        public static readonly Dictionary<LM.Enums.EditionFlag, string> EditionFlagTextDict = new()
        {
            { LM.Enums.EditionFlag.DEVELOPER, nameof(Aura.Resources.Localization.Common.EditionFlagDevelopersOnly) },
            { LM.Enums.EditionFlag.DISTRIBUTOR, nameof(Aura.Resources.Localization.Common.EditionFlagDistributorsOnly) },
            { LM.Enums.EditionFlag.LEGACY, nameof(Aura.Resources.Localization.Common.EditionFlagLegacyLicense) },
            { LM.Enums.EditionFlag.TRIAL, nameof(Aura.Resources.Localization.Common.EditionFlagTrialLicense) },
            { LM.Enums.EditionFlag.OPEN_FREE, nameof(Aura.Resources.Localization.Common.EditionFlagFreeOpenLicense) },
            { LM.Enums.EditionFlag.NONE, string.Empty}
        };

        /// <summary>
        /// Each failure result maps to its own message key; a result without an entry makes the
        /// indexer throw KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<LM.Enums.LicenseActivationResult, string> ActivationResultDict = new()
        {
            { LM.Enums.LicenseActivationResult.OK, string.Empty },
            { LM.Enums.LicenseActivationResult.TRIAL_EXPIRED, nameof(Aura.Resources.Localization.Common.LicenseActivationResultTrialExpired) },
            { LM.Enums.LicenseActivationResult.FAIL, nameof(Aura.Resources.Localization.Common.LicenseActivationResultFail) },
            { LM.Enums.LicenseActivationResult.LICENSE_SUSPENDED, nameof(Aura.Resources.Localization.Common.LicenseActivationResultSuspended) },
            { LM.Enums.LicenseActivationResult.LICENSE_EXPIRED, nameof(Aura.Resources.Localization.Common.LicenseActivationExpired) }
        };

        /// <summary>
        /// Plain strings, so no compile-time check applies here.
        /// </summary>
        public static readonly Dictionary<LM.Enums.Edition, string> EditionNameDict = new()
        {
            { LM.Enums.Edition.EXT, "AuraEditionExt" },
            { LM.Enums.Edition.NEAT, "AuraEditionNeat" },
            { LM.Enums.Edition.OPEN, "AuraEditionOpen" }
        };

        /// <summary>
        /// Only these four statuses have keys, so a status without an entry makes the indexer throw
        /// KeyNotFoundException. Callers handling other statuses need TryGetValue.
        /// </summary>
        public static readonly Dictionary<LM.Enums.LicenseStatus, string> LicenseStatusDict = new()
        {
            { LM.Enums.LicenseStatus.SUSPENDED, nameof(Aura.Resources.Localization.Common.LicenseStatusSuspended) },
            { LM.Enums.LicenseStatus.EXPIRED, nameof(Aura.Resources.Localization.Common.LicenseStatusExpired) },
            { LM.Enums.LicenseStatus.TRIAL_EXPIRED, nameof(Aura.Resources.Localization.Common.LicenseStatusTrialExpired) },
            { LM.Enums.LicenseStatus.NONE, nameof(Aura.Resources.Localization.Common.LicenseStatusNone) },
        };
    }
}

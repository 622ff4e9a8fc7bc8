/*
 * Builds and hands out the SQLite-backed database adapters, one per settings type. The
 * reader/writer constructor creates eleven shared adapters up front. Each adapter gets its own
 * settings factory and its own SQLiteDataAdapterWrapper, and every wrapper is given the same
 * failure handler. GetAdapter<T>() returns those cached instances. GetAdapter<T>(path) builds a
 * new adapter bound to the given path on every call. The two lookups accept different sets of
 * types, and any type a lookup does not know ends in a plain Exception with no message.
 */
using SettingsDB.DataBase;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using SettingsDB.Settings.ProjectSettings;
using System;
using System.Diagnostics.CodeAnalysis;

namespace SettingsDB.Factory
{
    /// <summary>
    /// Holds one adapter per supported settings type; the dummy constructor leaves all of them
    /// null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class AdapterFactory : IAdapterFactory
    {
        /// <summary>
        /// The eleven fields below are assigned only by the reader/writer constructor, and
        /// GetAdapter&lt;T&gt;() returns them unchanged, so every caller of a given type shares one
        /// instance.
        /// </summary>
        private readonly IDataBaseAdapter<ProfileSettings> _profileDBAdapter;
        private readonly IDataBaseAdapter<CompositeSettings> _compositeDBAdapter;
        private readonly IDataBaseAdapter<ExtruderCSettings> _extruderCsDBAdapter;
        private readonly IDataBaseAdapter<ExtruderPSettings> _extruderPsDBAdapter;
        private readonly IDataBaseAdapter<PlasticSettings> _plasticDBAdapter;
        private readonly IDataBaseAdapter<PrinterSettings> _printerDBAdapter;
        private readonly IDataBaseAdapter<SlotSettings> _slotDBAdapter;
        private readonly IDataBaseAdapter<SessionSettings> _sessionDBAdapter;
        private readonly IDataBaseAdapter<PMSettings> _PMDBAdapter;
        private readonly IDataBaseAdapter<SlotExtruderMaterialSetting> _slotExtruderMaterialSettingAdapter;
        private readonly IDataBaseAdapter<RecentProject> _recentProjectAdapter;
        /// <summary>
        /// Stored only so its handler can be passed to each SQLiteDataAdapterWrapper, both in the
        /// constructor and in the path overload; being private, nothing outside this class can
        /// subscribe.
        /// </summary>
        private event EventHandler<Exception> dbUpdateFail;

        /// <summary>
        /// The bool is never read; it only selects this overload. No adapters are built, so
        /// GetAdapter&lt;T&gt;() returns null for every known type, while GetAdapter&lt;T&gt;(path)
        /// still works because it needs only the stored handler.
        /// </summary>
        public AdapterFactory(bool dummy, EventHandler<Exception> dbUpdateFail)
        {
            this.dbUpdateFail = dbUpdateFail;
        }

        /// <summary>
        /// Constructor for reader / writer
        /// </summary>
        public AdapterFactory(EventHandler<Exception> dbUpdateFail)
        {
            this.dbUpdateFail = dbUpdateFail;
            // Each wrapper is a separate instance, but all of them receive the same handler, so a
            // failure in any adapter is reported to the same place.
            _profileDBAdapter = new DataBaseAdapter<ProfileSettings>(new ProfileSettingsFactory(), new SQLiteDataAdapterWrapper(this.dbUpdateFail));
            _compositeDBAdapter = new DataBaseAdapter<CompositeSettings>(new CompositeSettingsFactory(), new SQLiteDataAdapterWrapper(this.dbUpdateFail));
            _extruderCsDBAdapter = new DataBaseAdapter<ExtruderCSettings>(new ExtruderCSettingsFactory(), new SQLiteDataAdapterWrapper(this.dbUpdateFail));
            _extruderPsDBAdapter = new DataBaseAdapter<ExtruderPSettings>(new ExtruderPSettingsFactory(), new SQLiteDataAdapterWrapper(this.dbUpdateFail));
            _plasticDBAdapter = new DataBaseAdapter<PlasticSettings>(new PlasticSettingsFactory(), new SQLiteDataAdapterWrapper(this.dbUpdateFail));
            _printerDBAdapter = new DataBaseAdapter<PrinterSettings>(new PrinterSettingsFactory(), new SQLiteDataAdapterWrapper(this.dbUpdateFail));
            _slotDBAdapter = new DataBaseAdapter<SlotSettings>(new SlotSettingsFactory(), new SQLiteDataAdapterWrapper(this.dbUpdateFail));
            _sessionDBAdapter = new DataBaseAdapter<SessionSettings>(new SessionSettingsFactory(), new SQLiteDataAdapterWrapper(this.dbUpdateFail));
            _PMDBAdapter = new DataBaseAdapter<PMSettings>(new PMSettingsFactory(), new SQLiteDataAdapterWrapper(this.dbUpdateFail));
            _slotExtruderMaterialSettingAdapter = new DataBaseAdapter<SlotExtruderMaterialSetting>(new SlotExtruderMaterialSettingsFactory(), new SQLiteDataAdapterWrapper(this.dbUpdateFail));
            _recentProjectAdapter = new DataBaseAdapter<RecentProject>(new RecentlyProjectsFactory(), new SQLiteDataAdapterWrapper(this.dbUpdateFail));
            // Runs on the profile adapter alone, and only after all eleven adapters exist; the
            // dummy constructor never reaches it.
            _profileDBAdapter.FillDefaultValueForMigratedColumns();
        }

        /// <summary>
        /// Matches on exact type equality, so a type derived from one of these settings classes
        /// falls through to the throw. Because T equals the matched type, the as-cast cannot yield
        /// null here unless the field itself is null. For example, GetAdapter&lt;PMSettings&gt;()
        /// returns _PMDBAdapter, the same object on every call.
        /// </summary>
        public IDataBaseAdapter<T> GetAdapter<T>() where T : class, IBaseSettings
        {
            Type generic = typeof(T);
            if (generic == typeof(ProfileSettings))
            {
                return _profileDBAdapter as IDataBaseAdapter<T>;
            }
            else if (generic == typeof(CompositeSettings))
            {
                return _compositeDBAdapter as IDataBaseAdapter<T>;
            }
            else if (generic == typeof(ExtruderCSettings))
            {
                return _extruderCsDBAdapter as IDataBaseAdapter<T>;
            }
            else if (generic == typeof(ExtruderPSettings))
            {
                return _extruderPsDBAdapter as IDataBaseAdapter<T>;
            }
            else if (generic == typeof(PlasticSettings))
            {
                return _plasticDBAdapter as IDataBaseAdapter<T>;
            }
            else if (generic == typeof(PrinterSettings))
            {
                return _printerDBAdapter as IDataBaseAdapter<T>;
            }
            else if (generic == typeof(SlotSettings))
            {
                return _slotDBAdapter as IDataBaseAdapter<T>;
            }
            else if (generic == typeof(SessionSettings))
            {
                return _sessionDBAdapter as IDataBaseAdapter<T>;
            }
            else if (generic == typeof(PMSettings))
            {
                return _PMDBAdapter as IDataBaseAdapter<T>;
            }
            else if (generic == typeof(SlotExtruderMaterialSetting))
            {
                return _slotExtruderMaterialSettingAdapter as IDataBaseAdapter<T>;
            }
            else if (generic == typeof(RecentProject))
            {
                return _recentProjectAdapter as IDataBaseAdapter<T>;
            }
            // Reached for any type outside the eleven listed, including LayupRule, MaskRule,
            // EntityWithLayupData and ProjectInfo, which only the path overload serves.
            throw new Exception();
        }

        /// <summary>
        /// Never cached: two calls with the same path and type return two distinct adapters, and
        /// the caller owns each one. RecentProject is not handled here and throws, although the
        /// parameterless lookup supports it.
        /// </summary>
        public IDataBaseAdapter<T> GetAdapter<T>(string path) where T : class, IBaseSettings
        {
            Type generic = typeof(T);
            if (generic == typeof(ProfileSettings))
            {
                return new DataBaseAdapter<ProfileSettings>(new ProfileSettingsFactory(), new SQLiteDataAdapterWrapper(dbUpdateFail), path) as IDataBaseAdapter<T>;
            }
            else if (generic == typeof(CompositeSettings))
            {
                return new DataBaseAdapter<CompositeSettings>(new CompositeSettingsFactory(), new SQLiteDataAdapterWrapper(dbUpdateFail), path) as IDataBaseAdapter<T>;
            }
            else if (generic == typeof(ExtruderCSettings))
            {
                return new DataBaseAdapter<ExtruderCSettings>(new ExtruderCSettingsFactory(), new SQLiteDataAdapterWrapper(dbUpdateFail), path) as IDataBaseAdapter<T>;
            }
            else if (generic == typeof(ExtruderPSettings))
            {
                return new DataBaseAdapter<ExtruderPSettings>(new ExtruderPSettingsFactory(), new SQLiteDataAdapterWrapper(dbUpdateFail), path) as IDataBaseAdapter<T>;
            }
            else if (generic == typeof(PlasticSettings))
            {
                return new DataBaseAdapter<PlasticSettings>(new PlasticSettingsFactory(), new SQLiteDataAdapterWrapper(dbUpdateFail), path) as IDataBaseAdapter<T>;
            }
            else if (generic == typeof(PrinterSettings))
            {
                return new DataBaseAdapter<PrinterSettings>(new PrinterSettingsFactory(), new SQLiteDataAdapterWrapper(dbUpdateFail), path) as IDataBaseAdapter<T>;
            }
            else if (generic == typeof(SlotSettings))
            {
                return new DataBaseAdapter<SlotSettings>(new SlotSettingsFactory(), new SQLiteDataAdapterWrapper(dbUpdateFail), path) as IDataBaseAdapter<T>;
            }
            else if (generic == typeof(SessionSettings))
            {
                return new DataBaseAdapter<SessionSettings>(new SessionSettingsFactory(), new SQLiteDataAdapterWrapper(dbUpdateFail), path) as IDataBaseAdapter<T>;
            }
            else if (generic == typeof(SlotExtruderMaterialSetting))
            {
                return new DataBaseAdapter<SlotExtruderMaterialSetting>(new SlotExtruderMaterialSettingsFactory(), new SQLiteDataAdapterWrapper(dbUpdateFail), path) as IDataBaseAdapter<T>;
            }
            else if (generic == typeof(PMSettings))
            {
                return new DataBaseAdapter<PMSettings>(new PMSettingsFactory(), new SQLiteDataAdapterWrapper(dbUpdateFail), path) as IDataBaseAdapter<T>;
            }
            else if (generic == typeof(EntityWithLayupData))
            {
                return new DataBaseAdapter<EntityWithLayupData>(new EntityWithLayupDataFactory(), new SQLiteDataAdapterWrapper(dbUpdateFail), path) as IDataBaseAdapter<T>;
            }
            else if (generic == typeof(LayupRule))
            {
                return new DataBaseAdapter<LayupRule>(new LayupRuleFactory(), new SQLiteDataAdapterWrapper(dbUpdateFail), path) as IDataBaseAdapter<T>;
            }
            else if (generic == typeof(MaskRule))
            {
                return new DataBaseAdapter<MaskRule>(new MaskRuleFactory(), new SQLiteDataAdapterWrapper(dbUpdateFail), path) as IDataBaseAdapter<T>;
            }
            else if (generic == typeof(ProjectInfo))
            {
                return new DataBaseAdapter<ProjectInfo>(new ProjectInfoFactory(), new SQLiteDataAdapterWrapper(dbUpdateFail), path) as IDataBaseAdapter<T>;
            }
            // Same untyped, messageless failure as the parameterless lookup; callers can't tell
            // from the exception which type was rejected.
            throw new Exception();
        }
    }
}

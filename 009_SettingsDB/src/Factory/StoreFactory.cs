/*
 * Builds one settings store per supported settings type from a single adapter factory and hands
 * them out by type. The constructor pairs each type's adapter from IAdapterFactory with its
 * settings factory and keeps the resulting SettingsStore in a private field; session settings get
 * a SessionStore exposed as a property instead. GetSettingStore picks a field by comparing
 * typeof(T) with each known type, and CreateSessionModel combines the current session from
 * SessionStore with a printer, a profile and a list of models.
 */
using System;
using SettingsDB.Helpers;
using SettingsDB.Models;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using SettingsDB.Stores;
using System.Collections.Generic;
using SettingsDB.Settings.ProjectSettings;

namespace SettingsDB.Factory
{
    public class StoreFactory : IStoreFactory
    {
        /// <summary>
        /// Assigned in the constructor and read by CreateSessionModel to get the current session.
        /// </summary>
        public ISessionStore SessionStore { get; private set; }

        /// <summary>
        /// Built from the same adapter factory as the stores, but not one of the typed stores that
        /// GetSettingStore returns.
        /// </summary>
        public IExportImportHelper ExportImportHelper { get; private set; }

        /// <summary>
        /// Each store field below is typed to one settings class and is returned by GetSettingStore
        /// only when T is exactly that class.
        /// </summary>
        private readonly ISettingsStore<ProfileSettings> profileSettingsStore;

        private readonly ISettingsStore<CompositeSettings> compositeSettingsStore;

        private readonly ISettingsStore<ExtruderCSettings> extruderCSettingsStore;

        private readonly ISettingsStore<ExtruderPSettings> extruderPSettingsStore;

        private readonly ISettingsStore<PlasticSettings> plasticSettingsStore;

        private readonly ISettingsStore<PrinterSettings> printerSettingsStore;

        private readonly ISettingsStore<SlotSettings> slotSettingsStore;

        private readonly ISettingsStore<PMSettings> pmSettingsStore;

        private readonly ISettingsStore<SlotExtruderMaterialSetting> slotExtruderMaterialSettingsStore;

        private readonly ISettingsStore<RecentProject> recentlyProjectsSettingsStore;

        /// <summary>
        /// All adapters and settings factories are created here, once per StoreFactory; if any
        /// GetAdapter call throws, construction stops. No store depends on another, so the order of
        /// assignments does not matter.
        /// </summary>
        public StoreFactory(IAdapterFactory adapterFactory)
        {
            profileSettingsStore = new SettingsStore<ProfileSettings>(adapterFactory.GetAdapter<ProfileSettings>(), 
                new ProfileSettingsFactory());
            
            pmSettingsStore = new SettingsStore<PMSettings>(adapterFactory.GetAdapter<PMSettings>(), 
                new PMSettingsFactory());
            
            compositeSettingsStore = new SettingsStore<CompositeSettings>(adapterFactory.GetAdapter<CompositeSettings>(), 
                new CompositeSettingsFactory());
            
            extruderCSettingsStore = new SettingsStore<ExtruderCSettings>(adapterFactory.GetAdapter<ExtruderCSettings>(), 
                new ExtruderCSettingsFactory());
            
            printerSettingsStore = new SettingsStore<PrinterSettings>(adapterFactory.GetAdapter<PrinterSettings>(), 
                new PrinterSettingsFactory());
            
            ExportImportHelper = new ExportImportHelper(adapterFactory);
            
            // SessionSettings has no entry in GetSettingStore; its store is reached through this
            // property.
            SessionStore = new SessionStore(adapterFactory.GetAdapter<SessionSettings>(), new SessionSettingsFactory());
            
            extruderPSettingsStore = new SettingsStore<ExtruderPSettings>(adapterFactory.GetAdapter<ExtruderPSettings>(), 
                new ExtruderPSettingsFactory());
           
            recentlyProjectsSettingsStore = new SettingsStore<RecentProject>(adapterFactory.GetAdapter<RecentProject>(),
                new RecentlyProjectsFactory());
            
            slotSettingsStore = new SettingsStore<SlotSettings>(adapterFactory.GetAdapter<SlotSettings>(), 
                new SlotSettingsFactory());
            
            slotExtruderMaterialSettingsStore = new SettingsStore<SlotExtruderMaterialSetting>(adapterFactory.GetAdapter<SlotExtruderMaterialSetting>(), 
                new SlotExtruderMaterialSettingsFactory());
            
            plasticSettingsStore = new SettingsStore<PlasticSettings>(adapterFactory.GetAdapter<PlasticSettings>(), 
                new PlasticSettingsFactory());
        }

        /// <summary>
        /// Lookup compares exact types, so a subclass of a listed type falls through to the
        /// Exception at the end. The as cast only changes the static type: for T equal to
        /// ProfileSettings, profileSettingsStore is already an
        /// ISettingsStore&lt;ProfileSettings&gt;, so the cast returns it.
        /// </summary>
        public ISettingsStore<T> GetSettingStore<T>() where T : class, IBaseSettings
        {
            var type = typeof(T);
            
            if (type == typeof(ProfileSettings))
            {
                return profileSettingsStore as ISettingsStore<T>;
            }

            if (type == typeof(CompositeSettings))
            {
                return compositeSettingsStore as ISettingsStore<T>;
            }

            if (type == typeof(ExtruderCSettings))
            {
                return extruderCSettingsStore as ISettingsStore<T>;
            }

            if (type == typeof(ExtruderPSettings))
            {
                return extruderPSettingsStore as ISettingsStore<T>;
            }

            if (type == typeof(PlasticSettings))
            {
                return plasticSettingsStore as ISettingsStore<T>;
            }

            if (type == typeof(PrinterSettings))
            {
                return printerSettingsStore as ISettingsStore<T>;
            }

            if (type == typeof(SlotSettings))
            {
                return slotSettingsStore as ISettingsStore<T>;
            }

            if (type == typeof(SlotExtruderMaterialSetting))
            {
                return slotExtruderMaterialSettingsStore as ISettingsStore<T>;
            }

            if (type == typeof(PMSettings))
            {
                return pmSettingsStore as ISettingsStore<T>;
            }

            if (type == typeof(RecentProject))
            {
                return recentlyProjectsSettingsStore as ISettingsStore<T>;
            }

            // Reached for any type without a store here, including SessionSettings and types such
            // as LayupRule or MaskRule that have factories.
            throw new Exception();
        }

        /// <summary>
        /// The session is read from SessionStore.Session at call time; printer, profile and the
        /// list go to the SessionModel constructor as given.
        /// </summary>
        public SessionModel CreateSessionModel(PrinterSettings printer, ProfileSettings profile, List<ISEMModel> currentSessionSems)
        {
            return new SessionModel(SessionStore.Session, printer, profile, currentSessionSems);
        }
    }
}

/*
 * Exposes the static SessionHelper synchronization routines through an instance that implements
 * ISessionHelperWrapper.
 */
namespace Settings.Session
{
    using Settings.Memento;
    using Settings.Stores;

    public class SessionHelperWrapper : ISessionHelperWrapper
    {
        public void SynchronizePrinter(
            ISessionMemento session,
            ISettingsStore<IPrinterMemento> printerStore,
            ISettingsFactory factory)
        {
            // Every method forwards its arguments unchanged to the static helper of the same name
            // and adds no logic of its own.
            SessionHelper.SynchronizePrinter(session, printerStore, factory);
        }

        public void SynchronizeMaterials(
            ISessionMemento session,
            ISettingsStore<IMaterialPMemento> plasticStore,
            ISettingsStore<IMaterialFMemento> fiberStore,
            ISettingsFactory factory)
        {
            SessionHelper.SynchronizeMaterials(session, plasticStore, fiberStore, factory);
        }

        public void SynchronizeProfile(
            ISessionMemento session,
            ISettingsStore<IProfileMemento> profileStore,
            ISettingsFactory factory)
        {
            SessionHelper.SynchronizeProfile(session, profileStore, factory);
        }
    }
}

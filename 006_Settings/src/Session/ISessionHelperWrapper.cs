/*
 * Synchronizes a session memento with stored printer, material and profile settings. Each method
 * takes the session, the relevant store and a settings factory, and materials take two stores, one
 * for plastic and one for fiber.
 */
namespace Settings.Session
{
    public interface ISessionHelperWrapper
    {
        void SynchronizePrinter(Memento.ISessionMemento session, Stores.ISettingsStore<Memento.IPrinterMemento> printerStore, ISettingsFactory factory);
        void SynchronizeMaterials(Memento.ISessionMemento session, Stores.ISettingsStore<Memento.IMaterialPMemento> plasticStore, Stores.ISettingsStore<Memento.IMaterialFMemento> fiberStore, ISettingsFactory factory);
        void SynchronizeProfile(Memento.ISessionMemento session, Stores.ISettingsStore<Memento.IProfileMemento> profileStore, ISettingsFactory factory);
    }
}

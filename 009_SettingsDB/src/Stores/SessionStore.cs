/*
 * Keeps one persisted session settings record loaded through the adapter. The constructor takes
 * the first stored record and, when there is none, creates a non-temp record with the factory,
 * stores it and reads it back. Every property change on that record then writes the whole record
 * back through Update.
 */
using SettingsDB.DataBase;
using SettingsDB.Factory;
using SettingsDB.Settings;
using System.ComponentModel;
using System.Linq;

namespace SettingsDB.Stores
{
    public class SessionStore : ISessionStore
    {
        public SessionSettings Session { get; private set; }

        private readonly IDataBaseAdapter<SessionSettings> _adapter;
        private readonly SessionSettingsFactory _factory;

        public SessionStore(IDataBaseAdapter<SessionSettings> adapter, SessionSettingsFactory sessionSettingsFactory)
        {
            _adapter = adapter;

            if (Session == null)
            {
                Session = _adapter.GetAll().FirstOrDefault();

                _factory = sessionSettingsFactory;

                if (Session == null)
                {
                    var session = sessionSettingsFactory.CreateSettings(isTemp: false);
                    _adapter.AddToDb(session);
                    // The record is read back from the adapter rather than using the local
                    // instance, so Session is the object the adapter returns.
                    Session = _adapter.GetAll().FirstOrDefault();
                }

                // Session is null here if the adapter returned nothing after the insert, and this
                // line would then throw.
                Session.PropertyChanged += SessionOnPropertyChanged;
            }
        }

        public void Update()
        {
            _adapter.Update(Session);
        }

        /// <summary>
        /// Raised for every property change on Session, so each change costs one adapter Update of
        /// the whole record.
        /// </summary>
        private void SessionOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Update();
        }
    }
}

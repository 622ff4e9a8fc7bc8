/*
 * Forwards PropertyChanged from INotifyPropertyChanged sources to IWeakEventListener objects
 * through WPF's weak event table, so a source does not keep its listeners alive.
 */
using System.ComponentModel;
using System.Windows;

namespace Aura.Managers
{
	public class EventManager : WeakEventManager
	{
		private EventManager()
		{
		}

		/// <summary>
		/// Returns the registered instance, creating and registering one on first use so all calls
		/// share its listener lists.
		/// </summary>
		private static EventManager CurrentManager
		{
			get
			{
				var managerType = typeof(EventManager);
				EventManager manager = (EventManager)GetCurrentManager(managerType);

				// at first use create and register a new manager
				if (manager == null)
				{ 
					manager = new EventManager();
					SetCurrentManager(managerType, manager);
				}

				return manager;
			}
		}

		public static void AddListener(INotifyPropertyChanged source, IWeakEventListener listener)
		{
			CurrentManager.ProtectedAddListener(source, listener);
		}

		public static void RemoveListener(INotifyPropertyChanged source, IWeakEventListener listener)
		{
			CurrentManager.ProtectedRemoveListener(source, listener);
		}

		/// <summary>
		/// Called by the base class when a source gets its first listener; this one handler then
		/// relays each change through DeliverEvent.
		/// </summary>
		protected override void StartListening(object source)
		{
			((INotifyPropertyChanged)source).PropertyChanged += EventHandler;
		}

		protected override void StopListening(object source)
		{
			((INotifyPropertyChanged)source).PropertyChanged -= EventHandler;
		}

		void EventHandler(object sender, PropertyChangedEventArgs e)
		{
			this.DeliverEvent(sender, e);
		}
	}
}

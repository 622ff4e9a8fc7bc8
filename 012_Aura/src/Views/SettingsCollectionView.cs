/*
 * Shows a settings view model's Items as a list of item views, one SettingsCollectionItemView per
 * item, in the same order. It keeps that list in step with the view model through
 * CollectionChanged. When SelectedItem changes, it expands the matching item view. InitView must
 * run before Dispose, because Dispose reads DataContext to unsubscribe.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using Unity.Interception.Utilities;
using Aura.ViewModels;

namespace Aura.Views
{
	/// <summary>
	/// Interaction logic for SettingsCollectionView.xaml
	/// </summary>
	internal partial class SettingsCollectionView : UserControl, IDisposable
	{
		#region backing fields

		/// <summary>
		/// Serves as the list's ItemsSource. Its order must match Items so that Move indices carry
		/// over directly.
		/// </summary>
		private ObservableCollection<SettingsCollectionItemView> _views;
		private bool disposed;

		#endregion //backing fields

		#region Constructors

		public SettingsCollectionView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Meant to run once per view, since each call adds another subscription to both events.
		/// </summary>
		public void InitView<TModel>(SettingsCollectionVM<TModel> dataContext) where TModel : BaseSettings
		{
			DataContext = dataContext;

			//init backing fields
			dataContext.Items.CollectionChanged += ItemsOnCollectionChanged;
			_views = new ObservableCollection<SettingsCollectionItemView>();

			//populate ItemsControl bound collection
			PART_ListBoxMainContainer.ItemsSource = _views;

			foreach (var vm in dataContext.Items)
			{
				var view = new SettingsCollectionItemView {DataContext = vm};
				_views.Add(view);
			}

			// Subscribed after the list is filled, so a selection change always finds the views.
			dataContext.PropertyChanged += DataContextOnPropertyChanged;
		}

		#endregion //Constructors

		#region Event Handler

		private void DataContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The sender must implement ISettingsCollectionVM, or the handler returns without
			// doing anything.
			if (e.PropertyName != "SelectedItem") return;

			var settings = sender as ISettingsCollectionVM;
			if (settings?.SelectedItem == null) return;

			// Matches by object reference on DataContext. It only expands the matching view and
			// never collapses others.
			var view = _views.FirstOrDefault(a => a.DataContext == settings.SelectedItem);
			if (view != null)
				view.PART_Expander.IsExpanded = true;
		}

		private void ItemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Add appends new views at the end and ignores NewStartingIndex. Replace and Reset
			// fall through to the thrown Exception.
			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				foreach (var item in e.NewItems)
				{
					var view = new SettingsCollectionItemView { DataContext = item };					
					_views.Add(view);					
				}				
			}
			else if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				foreach (var oldItem in e.OldItems)
				{
					// If no view matches, FirstOrDefault returns null and Remove(null) changes
					// nothing. The removed view is not disposed here.
					var view = _views.FirstOrDefault(a => a.DataContext == oldItem);					
					_views.Remove(view);					
				}
			}
			else if (e.Action == NotifyCollectionChangedAction.Move)
			{
				_views.Move(e.OldStartingIndex, e.NewStartingIndex);
			}
			else	throw new Exception();
		}

		#endregion //Event Handler

		#region IDisposable Implementation
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The cast below throws if DataContext is null, so InitView must have run first.
		/// </summary>
		void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if (this.disposed) return;
			// If disposing equals true, dispose all managed
			// and unmanaged resources.
			if (disposing)
			{
				((ISettingsCollectionVM) DataContext).PropertyChanged -= DataContextOnPropertyChanged;

				// Items.CollectionChanged can only be reached through a concrete TModel. Only
				// these four types are tried, so the handler stays attached for any other type.
				var printerSettings = DataContext as SettingsCollectionVM<PrinterSettings>;
				if (printerSettings != null)
					printerSettings.Items.CollectionChanged -= this.ItemsOnCollectionChanged;

				var profileSettings = DataContext as SettingsCollectionVM<ProfileSettings>;
				if (profileSettings != null)
					profileSettings.Items.CollectionChanged -= this.ItemsOnCollectionChanged;

				var plasticSettings = DataContext as SettingsCollectionVM<PlasticSettings>;
				if (plasticSettings != null)
					plasticSettings.Items.CollectionChanged -= this.ItemsOnCollectionChanged;

				var compositeSettings = DataContext as SettingsCollectionVM<CompositeSettings>;
				if (compositeSettings != null)
					compositeSettings.Items.CollectionChanged -= this.ItemsOnCollectionChanged;

				// Item views are disposed before the list is cleared, because afterwards they can
				// no longer be reached.
				_views.ForEach(a => a.Dispose());
				_views.Clear();
				
				PART_ListBoxMainContainer.ItemsSource = null;

				// This is cleared only after the unsubscriptions above, since those read
				// DataContext.
				DataContext = null;

				BindingOperations.ClearAllBindings(this);
			}

			disposed = true;
		}

		/// <summary>
		/// The finalizer path only sets the flag and leaves all event subscriptions in place.
		/// </summary>
		~SettingsCollectionView()
		{
			Dispose(false);
		}

		#endregion
	}
}

using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using Aura.ViewModels;

namespace Aura.Views
{
	/// <summary>
	/// Interaction logic for SlotView.xaml
	/// </summary>
	internal sealed partial class SlotView : UserControl
	{
		#region Backing Fields

		/// <summary>
		/// Mirrors datacontext.SlotVMs with the same SlotVM instances and in the same order.
		/// </summary>
		private ObservableCollection<SlotVM> _slotVMs;
		private bool disposed;

		#endregion //Backing Fields

		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="SlotView"/>.
		/// </summary>
		public SlotView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// This subscribes before copying the items, and a second call would subscribe again.
		/// </summary>
		public void InitView(SlotsVM datacontext)
		{
			DataContext = datacontext;
			// The slot controls' menu resets and saves the value in their Tag through this view
			// model's commands, since each control's own DataContext is its slot.
			((ContextMenu)Resources["ValueMenu"]).DataContext = datacontext;
			_slotVMs = new ObservableCollection<SlotVM>();
			lbSlots.ItemsSource = _slotVMs;
			datacontext.SlotVMs.CollectionChanged += SlotVMsOnCollectionChanged;
			foreach (var item in datacontext.SlotVMs)
			{
				_slotVMs.Add(item);
			}
		}

		#endregion //Constructors

		#region Event Handler

		/// <summary>
		/// Add always appends; Reset, Replace and any other action throw.
		/// </summary>
		private void SlotVMsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				foreach (var item in e.NewItems.Cast<SlotVM>())
				{
					_slotVMs.Add(item);
				}
			}
			else if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				foreach (var oldItem in e.OldItems.Cast<SlotVM>())
				{
					_slotVMs.Remove(oldItem);
				}
			}
			else if (e.Action == NotifyCollectionChangedAction.Move)
			{
				// This relies on _slotVMs keeping the same order as SlotVMs.
				_slotVMs.Move(e.OldStartingIndex, e.NewStartingIndex);
			}
			else throw new Exception();
		}

		#endregion //Event Handler

		#region IDisposable Implementation
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if (this.disposed) return;
			// If disposing equals true, dispose all managed
			// and unmanaged resources.
			if (disposing)
			{
				// DataContext must still be a SlotsVM here, or the cast below throws.
				_slotVMs.Clear();
				((SlotsVM)this.DataContext).SlotVMs.CollectionChanged -= SlotVMsOnCollectionChanged;				
				
				BindingOperations.ClearAllBindings(this);
				lbSlots.ItemsSource = null;
			}

			disposed = true;
		}

		~SlotView()
		{
			Dispose(false);
		}

		#endregion
	}
}

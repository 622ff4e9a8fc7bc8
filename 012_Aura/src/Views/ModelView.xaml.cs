using System;
using System.Windows.Controls;
using System.Windows.Data;
using Aura.ViewModels;

namespace Aura.Views
{
	/// <summary>
	/// Interaction logic for ModelView.xaml
	/// </summary>
	public sealed partial class ModelView : UserControl
	{
		private bool disposed;

		public ModelView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// datacontext must not be null, because its MaskVms go straight to the nested mask list.
		/// </summary>
		public void InitView(ModelVM datacontext)
		{
			DataContext = datacontext;
			MaskCollection.InitView(datacontext.MaskVms);
		}

		#region IDisposable Implementation
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if (disposed) return;
			// If disposing equals true, dispose all managed
			// and unmanaged resources.
			if (disposing)
			{
				BindingOperations.ClearAllBindings(this);
				// The nested list is disposed and the field set to null, so InitView must not run
				// after Dispose.
				MaskCollection.Dispose();
				MaskCollection = null;
			}
			// Set on the finalizer path too, so a later Dispose returns at once.
			disposed = true;
		}

		~ModelView()
		{
			Dispose(false);
		}

		#endregion
	}
}

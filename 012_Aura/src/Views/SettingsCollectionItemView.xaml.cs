/*
 * Wraps one settings item in an expander and builds the matching detail view only the first time
 * the expander opens. The handler picks the view type from the runtime type of the data context,
 * which is checked against four settings item view models. It initialises that view and sets it as
 * the expander's content. Dispose passes disposal on to whichever view was created and then clears
 * this control's own bindings.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Aura.Controls;
using Aura.ViewModels;

namespace Aura.Views
{
  public partial class SettingsCollectionItemView : SelectableUserControl, IDisposable
  {
    private UIElement _view;
    private bool disposed;

    public SettingsCollectionItemView()
    {
      InitializeComponent();
    }

    private void PART_Expander_OnExpanded(object sender, RoutedEventArgs e)
    {
      // Expanded is a routed event, so expanders nested inside the content also raise it here.
      // Only the event that comes from this expander itself is handled.
      if (!ReferenceEquals(e.OriginalSource, sender))
      {
        return;
      }

      // If content is already set, the view was built on an earlier expand and is reused.
      if (((ExpanderExtended)sender).Content != null)
      {
        return;
      }

      //{plastic}
      SettingsItemVMPlastic vmplastic = DataContext as SettingsItemVMPlastic;
      if (vmplastic != null)
      {
        SettingsItemPlasticView view = new SettingsItemPlasticView();
        view.InitView(vmplastic);

        _view = view;
      }

      //{composite}
      SettingsItemVMComposite vmcomposite = DataContext as SettingsItemVMComposite;
      if (vmcomposite != null)
      {
        SettingsItemCompositeView view = new SettingsItemCompositeView();
        view.InitView(vmcomposite);

        _view = view;
      }

      //{printer}
      SettingsItemVMPrinter vmprinter = DataContext as SettingsItemVMPrinter;
      if (vmprinter != null)
      {
        SettingsItemPrinterView view = new SettingsItemPrinterView();
        view.InitView(vmprinter);

        _view = view;
      }

      //{profileview}
      SettingsItemVMProfile vmprofile = DataContext as SettingsItemVMProfile;
      if (vmprofile != null)
      {
        SettingsItemProfileView view = new SettingsItemProfileView();
        view.InitView(vmprofile);

        _view = view;
      }

      // A data context that matches none of the types leaves the content empty, and the checks run
      // again on the next expand.
      if (_view == null)
      {
        return;
      }
      ((ExpanderExtended)sender).Content = _view;
    }

    #region dispose

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposed)
      {
        return;
      }

      if (disposing)
      {
        // _view is typed as UIElement, so each concrete view type is tested to reach its Dispose.
        if (_view is SettingsItemProfileView profileview)
        {
          profileview.Dispose();
        }

        else if (_view is SettingsItemPrinterView printerview)
        {
          printerview.Dispose();
        }

        else if (_view is SettingsItemPlasticView plasticview)
        {
          plasticview.Dispose();
        }

        else if (_view is SettingsItemCompositeView compositeview)
        {
          compositeview.Dispose();
        }

        _view = null;
        BindingOperations.ClearAllBindings(this);
      }

      disposed = true;
    }

    ~SettingsCollectionItemView()
    {
      Dispose(false);
    }

    #endregion
  }
}

/*
 * Gives an Expander a set of bindable dependency properties: three Prism commands, three text
 * values, a border thickness, a color with a flag to show it, and a selection flag. The
 * code-behind only loads the XAML. All behavior comes from whatever the XAML template and the
 * owning view bind to these properties.
 */
#region using

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Prism.Commands;

#endregion
namespace Aura.Views
{
	/// <summary>
	/// Interaction logic for MaskExpander.xaml
	/// </summary>
	public partial class MaskExpander : Expander
	{
		#region Constructors

		public MaskExpander()
		{
			this.InitializeComponent();
		}

		#endregion //Constructors

		#region Properties

		/// <summary>
		/// No metadata is passed, so the default is null. Values must be DelegateCommand instances,
		/// because the registered type is checked on every set.
		/// </summary>
		public static readonly DependencyProperty RemoveCommandProperty =
			DependencyProperty.Register("RemoveCommand", typeof (DelegateCommand), typeof (MaskExpander));

		/// <summary>
		/// WPF bindings and XAML call GetValue/SetValue on the DependencyProperty directly. Logic
		/// added to this wrapper, or to any wrapper below, would be skipped for bound values.
		/// </summary>
		public DelegateCommand RemoveCommand
		{
			get { return (DelegateCommand) GetValue(RemoveCommandProperty); }
			set { SetValue(RemoveCommandProperty, value); }
		}

		public static readonly DependencyProperty UpCommandProperty =
			DependencyProperty.Register("UpCommand", typeof (DelegateCommand), typeof (MaskExpander));

		public DelegateCommand UpCommand
		{
			get { return (DelegateCommand) GetValue(UpCommandProperty); }
			set { SetValue(UpCommandProperty, value); }
		}

		public static readonly DependencyProperty DownCommandProperty =
			DependencyProperty.Register("DownCommand", typeof (DelegateCommand), typeof (MaskExpander));

		public DelegateCommand DownCommand
		{
			get { return (DelegateCommand) GetValue(DownCommandProperty); }
			set { SetValue(DownCommandProperty, value); }
		}

		public static readonly DependencyProperty AdditionalTextProperty =
			DependencyProperty.Register("AdditionalText", typeof (string), typeof (MaskExpander));

		public string AdditionalText
		{
			get { return (string) GetValue(AdditionalTextProperty); }
			set { SetValue(AdditionalTextProperty, value); }
		}

		/// <summary>
		/// An explicit null default gives the same result as passing no metadata, as with
		/// AdditionalText.
		/// </summary>
		public static readonly DependencyProperty MaskTypeTextProperty =
           	DependencyProperty.Register("MaskTypeText", typeof (string), typeof (MaskExpander), new PropertyMetadata(null));

		public string MaskTypeText
		{
			get { return (string) GetValue(MaskTypeTextProperty); }
			set { SetValue(MaskTypeTextProperty, value); }
		}

		public static readonly DependencyProperty ModelNameProperty =
		DependencyProperty.Register("ModelName", typeof (string), typeof (MaskExpander), new PropertyMetadata(null));

		public string ModelName
		{
			get { return (string) GetValue(ModelNameProperty); }
			set { SetValue(ModelNameProperty, value); }
		}

		/// <summary>
		/// The default Thickness(1, 0, 1, 1) is left, top, right, bottom, so the top edge gets no
		/// thickness.
		/// </summary>
		public static readonly DependencyProperty ExpandSiteThicknessProperty =
		DependencyProperty.Register("ExpandSiteThickness", typeof (Thickness), typeof (MaskExpander), new PropertyMetadata(new Thickness(1, 0, 1, 1)));

		public Thickness ExpandSiteThickness
		{
			get { return (Thickness)GetValue(ExpandSiteThicknessProperty); }
			set { SetValue(ExpandSiteThicknessProperty, value); }
		}

		/// <summary>
		/// With no metadata, the default is default(Color), whose alpha is zero, so the color is
		/// fully transparent.
		/// </summary>
		public static readonly DependencyProperty LeftColorProperty =
			DependencyProperty.Register("LeftColor", typeof (Color), typeof (MaskExpander));

		public Color LeftColor
		{
			get { return (Color) GetValue(LeftColorProperty); }
			set { SetValue(LeftColorProperty, value); }
		}

		/// <summary>
		/// With no metadata, the default is false.
		/// </summary>
		public static readonly DependencyProperty ShowColorProperty =
			DependencyProperty.Register("ShowColor", typeof (bool), typeof (MaskExpander));

		public bool ShowColor
		{
			get { return (bool) GetValue(ShowColorProperty); }
			set { SetValue(ShowColorProperty, value); }
		}

		public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected",
			typeof (bool), typeof (MaskExpander), new PropertyMetadata(false));

		public bool IsSelected
		{
			get { return (bool) GetValue(IsSelectedProperty); }
			set { SetValue(IsSelectedProperty, value); }
		}

		#endregion //Properties

	}
}

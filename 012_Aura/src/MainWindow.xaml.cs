/*
 * Builds the main window's object graph once. The licence, store, update, hotkey and settings
 * managers come from the caller; the viewport layout, the model, viewport, slicing and code-viewer
 * managers, and every view model are made here and handed to each other. Each view model is
 * registered as a tab, and licence messages and errors are shown in dialogs owned by this window.
 * The session and project parts of the class are wired before the data context is set and the XAML
 * is loaded, and gestures are bound after that, because both read commands those parts create.
 */
using System.Windows;
using Prism.Commands;
using System.Windows.Input;
using Aura.CORE;
using Aura.Managers;
using Aura.Managers.Model;
using Aura.ViewModels;
using Aura.ViewModels.LicenseVMs;
using Aura.ViewModels.PreferencesViewModel;
using Aura.ViewModels.SessionVM;
using Aura.ViewModels.UpdateWindowVMs;
using Aura.Views;
using LM;
using SettingsDB.Enums;
using SettingsDB.StoreManager;

namespace Aura
{
    /// <summary>
    /// The main window: it makes the viewport, the managers and the view models once and joins
    /// the events and callbacks that they leave to their owner.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The first five fields come from the caller; the fields assigned with new are made by the
        /// window itself.
        /// </summary>
        private readonly LicenseManager _licenseManager;
        private readonly StoreManager _storeManager;
        private readonly UpdateManager _updateManager;
        private readonly HotkeysManager _hotkeysManager;
        private readonly ISettingsManager _settingsManager;
        /// <summary>
        /// Shared by the viewport, slicing and code-viewer managers made in the constructor.
        /// </summary>
        private readonly AuraViewportLayout _viewportLayout = new AuraViewportLayout();
        private readonly ModelManager _modelManager = new ModelManager();
        private readonly AuraViewportManager _viewportManager;
        private readonly SlicingManager _slicingManager;
        private readonly CodeViewerManager _codeViewerManager = new CodeViewerManager();

        public ToolBarVM ToolBar { get; }
        public StatusBarVM StatusBar { get; } = new StatusBarVM();
        public PrintInformationVM PrintInformation { get; } = new PrintInformationVM();
        public ModelsCollectionVM Models { get; }
        public SessionVM Session { get; }
        public SendReportVM Report { get; }
        public TabsVM Tabs { get; }

        /// <summary>
        /// The viewport, shown beside the selected tab's view.
        /// </summary>
        public AuraViewportLayout Viewport => _viewportLayout;

        public DelegateCommand OpenLicenseCommand { get; }
        public DelegateCommand OpenUpdateCommand { get; }
        public DelegateCommand OpenPreferencesCommand { get; }
        public DelegateCommand ExitCommand { get; }

        public MainWindow(LicenseManager licenseManager, StoreManager storeManager, UpdateManager updateManager,
            HotkeysManager hotkeysManager, ISettingsManager settingsManager)
        {
            _licenseManager = licenseManager;
            _storeManager = storeManager;
            _updateManager = updateManager;
            _hotkeysManager = hotkeysManager;
            _settingsManager = settingsManager;

            // The slicing manager and code viewer take the viewport manager, so it has to be made
            // first.
            _viewportManager = new AuraViewportManager(_viewportLayout, _modelManager);
            _slicingManager = new SlicingManager(_viewportLayout, _viewportManager);
            _codeViewerManager.Initialize(_viewportManager);
            ToolBar = new ToolBarVM(_modelManager, _viewportManager);

            // Starts with the session's current profile; later profile changes reach it through
            // OnSessionModelChanged in the session part of this class.
            Models = new ModelsCollectionVM(_modelManager, _storeManager.SessionModel.Profile, _licenseManager);
            var plastics = new SettingsCollectionPlasticVM();
            var composites = new SettingsCollectionCompositeVM();
            var printers = new SettingsCollectionPrinterVM();
            var profiles = new SettingsCollectionProfileVM();
            // All four collections get the same managers, and OpenErrorLicenseWindow as their way
            // to show a licence error.
            plastics.Initialize(_storeManager, _settingsManager, _licenseManager, OpenErrorLicenseWindow);
            composites.Initialize(_storeManager, _settingsManager, _licenseManager, OpenErrorLicenseWindow);
            printers.Initialize(_storeManager, _settingsManager, _licenseManager, OpenErrorLicenseWindow);
            profiles.Initialize(_storeManager, _settingsManager, _licenseManager, OpenErrorLicenseWindow);
            Session = new SessionVM(_storeManager, _licenseManager, _modelManager, _viewportManager, _slicingManager, _codeViewerManager, PrintInformation);
            Report = new SendReportVM(_licenseManager, _storeManager, _modelManager);

            // Tabs are added in this order, and each tab's Name is the text of its enum value.
            Tabs = new TabsVM(_licenseManager);
            AddTab(TabsVM.ViewModels.SUPPORT, Report);
            AddTab(TabsVM.ViewModels.PLASTICS, plastics);
            AddTab(TabsVM.ViewModels.COMPOSITES, composites);
            AddTab(TabsVM.ViewModels.PRINTERS, printers);
            AddTab(TabsVM.ViewModels.PROFILES, profiles);
            AddTab(TabsVM.ViewModels.MODELS, Models);
            AddTab(TabsVM.ViewModels.SLICING, Session);

            // The licence library calls back from its own thread; views are made on the window's.
            _licenseManager.LicenseChanged += (s, e) => Dispatcher.Invoke(() =>
            {
                // The store takes the new edition first, then adjusts settings to the edition
                // package, and only then is the tab list refreshed.
                _storeManager.SetNewEdition(_licenseManager.Edition, _licenseManager.EditionPackage);
                _storeManager.UpdateSettingsByLicense(_licenseManager.EditionPackage);
                Tabs.EditionChanged();
            });
            // This delegate is assigned rather than added to, so this is its only handler.
            _licenseManager.LicenseManagerMessageSent = (s, message) =>
                Dispatcher.Invoke(() => ShowDialog(new LicenseWindow(), new LicenseVM(_licenseManager, message)));

            OpenLicenseCommand = new DelegateCommand(OpenLicenseWindow);
            OpenUpdateCommand = new DelegateCommand(OpenUpdateWindow);
            // Gestures are bound again after the preferences dialog closes, so edited hotkeys take
            // effect at once.
            OpenPreferencesCommand = new DelegateCommand(() =>
            {
                ShowDialog(new PreferencesWindow(), new PreferencesVM(_hotkeysManager, _settingsManager));
                BindGestures();
            });
            ExitCommand = new DelegateCommand(Close);

            // InitSession and InitProjects create commands and handlers that the XAML bindings and
            // BindGestures read. These properties raise no change notification, so they must be
            // set before DataContext and InitializeComponent.
            InitSession();
            InitProjects();
            DataContext = this;
            InitializeComponent();
            // The About window gets no data context.
            CommandBindings.Add(new CommandBinding(AuraCommands.OpenAbout, (s, e) => ShowDialog(new AboutWindow(), null)));
            BindGestures();

            Tabs.SelectViewModelCommand.Execute(TabsVM.ViewModels.SLICING);
        }

        /// <summary>
        /// The key bindings, made from the current gestures at start and again when the
        /// preferences window closes.
        /// </summary>
        private void BindGestures()
        {
            // Clearing first keeps an old gesture from staying bound beside its replacement after
            // the hotkeys change.
            InputBindings.Clear();
            BindGesture(_hotkeysManager.ExitGesture, ExitCommand);
            // The enum value is passed as the command parameter, so this gesture selects the
            // plastics tab.
            BindGesture(_hotkeysManager.PlasticsGesture, Tabs.SelectViewModelCommand, TabsVM.ViewModels.PLASTICS);
            BindGesture(_hotkeysManager.FibersGesture, Tabs.SelectViewModelCommand, TabsVM.ViewModels.COMPOSITES);
            BindGesture(_hotkeysManager.PrintersGesture, Tabs.SelectViewModelCommand, TabsVM.ViewModels.PRINTERS);
            BindGesture(_hotkeysManager.ProfilesGesture, Tabs.SelectViewModelCommand, TabsVM.ViewModels.PROFILES);
            BindGesture(_hotkeysManager.SlicingGesture, Tabs.SelectViewModelCommand, TabsVM.ViewModels.SLICING);
            BindGesture(_hotkeysManager.SupportGesture, Tabs.SelectViewModelCommand, TabsVM.ViewModels.SUPPORT);
            BindGesture(_hotkeysManager.ModelsGesture, Tabs.SelectViewModelCommand, TabsVM.ViewModels.MODELS);
            BindGesture(_hotkeysManager.NewProjectGesture, NewProjectCommand);
            BindGesture(_hotkeysManager.OpenProjectGesture, OpenProjectCommand);
            BindGesture(_hotkeysManager.SaveProjectGesture, SaveProjectCommand);
            BindGesture(_hotkeysManager.OpenModelGesture, OpenModelCommand);
            BindGesture(_hotkeysManager.GenerateGesture, Session.GenerateCommand);
            BindGesture(_hotkeysManager.SaveCodeToFileGesture, Session.SaveCodeCommand);
            BindGesture(_hotkeysManager.OpenGCodeGesture, Session.OpenGCodeCommand);
        }

        private void AddTab(TabsVM.ViewModels viewModel, System.ComponentModel.INotifyPropertyChanged vm)
        {
            Tabs.Tabs.Add(new TabItem { ViewModel = viewModel, VM = vm, Name = viewModel.ToString() });
        }

        private void BindGesture(Gesture gesture, ICommand command, object parameter = null)
        {
            // A gesture that is null or has Key.None is left unbound, so a cleared hotkey does
            // nothing.
            if (gesture != null && gesture.Key != Key.None)
                InputBindings.Add(new KeyBinding(command, gesture.Key, gesture.ModifierKeys) { CommandParameter = parameter });
        }

        private bool? ShowDialog(Window window, object dataContext)
        {
            // The data context is set before showing, and the owner keeps the modal dialog over
            // this window; the result is the dialog's own.
            window.DataContext = dataContext;
            window.Owner = this;
            return window.ShowDialog();
        }

        /// <summary>
        /// The collection view models and project opening call this with a licence error code and
        /// an optional message.
        /// </summary>
        private void OpenErrorLicenseWindow(LicenseErrorCode code, string message)
        {
            ShowDialog(new LicenseWindow(), new LicenseVM(_licenseManager, code, message));
        }

        private void OpenLicenseWindow()
        {
            ShowDialog(new LicenseWindow(), new LicenseVM(_licenseManager));
        }

        private void OpenUpdateWindow()
        {
            // With update info, the window is given SaveProjectIfChanged, which asks to save a
            // changed project and returns false on cancel. Without it, the window shows the
            // localized no-update text.
            var vm = _updateManager.UpdateInfo != null
                ? new UpdateWindowVM(_updateManager, SaveProjectIfChanged)
                : new UpdateWindowVM(GUILib.Localization.LocalizationProvider.Instance.GetString("Update", "NoUpdate"));
            ShowDialog(new UpdateWindow(), vm);
        }
    }
}

/*
 * Drives the slicing tab. It mirrors the session's SEMs as SEMVMs, awaits the slicing of the
 * enabled models with progress and cancellation, and hands the result to the print information and
 * the code viewer. Generate and OpenGCode enter the code view, and OnUnload leaves it. The
 * _isInCodeView flag keeps the viewer from being entered twice. ShowCodeLayers must run once the
 * viewer holds layers; until then LayerCount is 0 and no layer or simulation setter renders
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using Aura.Engine.Util.Services;
using Aura.GuiModels.CodeViewer;
using Aura.GuiModels.Enums;
using Aura.Managers;
using Aura.Managers.Model;
using Aura.Util;
using Prism.Commands;
using SettingsDB.Models;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using SettingsDB.StoreManager;
using SlicingEngine;
using LicenseManager = LM.LicenseManager;

namespace Aura.ViewModels.SessionVM
{
    /// <summary>
    /// The slicing tab: the session's printer, profile and slots, and the generation of G-code.
    /// </summary>
    public class SessionVM : INotifyPropertyChanged
    {
        private const string GCodeFilter = "G-code (*.gcode)|*.gcode";

        private readonly StoreManager _storeManager;
        private readonly LicenseManager _licenseManager;
        private readonly ModelManager _modelManager;
        private readonly AuraViewportManager _viewportManager;
        private readonly SlicingManager _slicingManager;
        private readonly CodeViewerManager _codeViewerManager;
        /// <summary>
        /// Replaced at each Generate. CancelCommand cancels whichever source is current, and does
        /// nothing before the first generation because the field is still null.
        /// </summary>
        private CancellationTokenSource _cancellation;
        private GenerationResult _result;
        private int _progress;
        private bool _isInCodeView;
        private bool _isOneLayer;
        private bool _isHighlightMotion;
        /// <summary>
        /// Motion index the simulation draws up to. ShowCodeLayers sets it to the last motion so
        /// the whole print shows.
        /// </summary>
        private int _simulationStep;

        public ISessionModel Session { get; }
        /// <summary>
        /// Printers and Profiles query the store on each read rather than keeping a copy.
        /// </summary>
        public IEnumerable<PrinterSettings> Printers => _storeManager.GetAllPrinters();
        public IEnumerable<ProfileSettings> Profiles => _storeManager.GetItemSettings<ProfileSettings>();
        public ObservableCollection<SEMVM> SEMs { get; } = new ObservableCollection<SEMVM>();
        public PrintInformationVM PrintInformation { get; }

        public DelegateCommand GenerateCommand { get; }
        public DelegateCommand CancelCommand { get; }
        public DelegateCommand SaveCodeCommand { get; }
        public DelegateCommand OpenGCodeCommand { get; }

        /// <summary>
        /// A slot's material is to be edited in its settings tab.
        /// </summary>
        public event EventHandler<IMaterial> EditMaterialRaised;

        public int Progress
        {
            get => _progress;
            private set { _progress = value; OnPropertyChanged(); }
        }

        public GenerationResult Result
        {
            get => _result;
            // The setter re-evaluates SaveCodeCommand, which is enabled only while a result
            // exists.
            private set { _result = value; OnPropertyChanged(); SaveCodeCommand.RaiseCanExecuteChanged(); }
        }

        #region Code viewer
        /// <summary>
        /// Each pairs a layer index with the height the code viewer gives for it. SetLayer writes
        /// both, so they stay in step.
        /// </summary>
        public LayerIndexAndHeightInMm StartLayer { get; } = new LayerIndexAndHeightInMm();
        public LayerIndexAndHeightInMm EndLayer { get; } = new LayerIndexAndHeightInMm();
        public LayerIndexAndHeightInMm OneLayer { get; } = new LayerIndexAndHeightInMm();
        public int LayerCount { get; private set; }
        public int LastMotion { get; private set; }

        /// <summary>
        /// Each setter stores the value and re-renders at once. The code-viewer setters raise no
        /// PropertyChanged; only ShowCodeLayers announces these values.
        /// </summary>
        public int StartLayerIndex { get => StartLayer.LayerIndex; set { SetLayer(StartLayer, value); ShowLayers(); } }
        public int EndLayerIndex { get => EndLayer.LayerIndex; set { SetLayer(EndLayer, value); ShowLayers(); } }
        public int OneLayerIndex { get => OneLayer.LayerIndex; set { SetLayer(OneLayer, value); ShowLayers(); } }
        public bool IsOneLayer { get => _isOneLayer; set { _isOneLayer = value; ShowLayers(); } }
        public bool IsHighlightMotion { get => _isHighlightMotion; set { _isHighlightMotion = value; ShowLayers(); } }
        public int SimulationStep { get => _simulationStep; set { _simulationStep = value; ShowLayers(); } }
        #endregion

        public SessionVM(StoreManager storeManager, LicenseManager licenseManager, ModelManager modelManager,
            AuraViewportManager viewportManager, SlicingManager slicingManager, CodeViewerManager codeViewerManager,
            PrintInformationVM printInformation)
        {
            _storeManager = storeManager;
            _licenseManager = licenseManager;
            _modelManager = modelManager;
            _viewportManager = viewportManager;
            _slicingManager = slicingManager;
            _codeViewerManager = codeViewerManager;
            PrintInformation = printInformation;
            Session = _storeManager.SessionModel;

            GenerateCommand = new DelegateCommand(Generate);
            CancelCommand = new DelegateCommand(() => _cancellation?.Cancel());
            SaveCodeCommand = new DelegateCommand(SaveCode, () => Result != null);
            OpenGCodeCommand = new DelegateCommand(OpenGCode);

            FillSEMs();
            // Any change to the session's SEM list rebuilds every SEMVM instead of patching single
            // entries.
            Session.CurrentSessionSEMs.CollectionChanged += (s, e) => FillSEMs();
        }

        /// <summary>
        /// One SEMVM per SEM of the session, rebuilt whenever the session's SEMs change.
        /// </summary>
        private void FillSEMs()
        {
            // Each old view model is unsubscribed before it is dropped by the clear.
            foreach (var vm in SEMs)
                vm.Unsubscribe();
            SEMs.Clear();
            foreach (var sem in Session.CurrentSessionSEMs)
            {
                var vm = new SEMVM();
                vm.Initialize(_storeManager, sem, _licenseManager);
                // The request is forwarded with the SEMVM as sender, so listeners here see which
                // slot asked.
                vm.EditMaterialRaised += (s, material) => EditMaterialRaised?.Invoke(s, material);
                SEMs.Add(vm);
            }
        }

        /// <summary>
        /// Slices the enabled parts with the session; the result fills the print information and
        /// the code viewer and is kept for saving.
        /// </summary>
        private async void Generate()
        {
            // A new source for each run, so a cancel from an earlier run does not carry over.
            _cancellation = new CancellationTokenSource();
            var generation = new GenerationService();
            generation.PercentProgressChanged += (s, percent) => Progress = percent;
            // Only models with IsEnabled set are sliced. Failures come back as the tuple's
            // exception rather than being thrown.
            var (result, ex) = await _slicingManager.GenerateAsync(_modelManager.Models.Where(a => a.IsEnabled).ToList(),
                Session, _licenseManager.Edition, generation, _cancellation.Token);
            // On failure, Result, the print information and the code view keep what the previous
            // run left.
            if (ex != null)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            Result = result;
            // Time is split into whole hours and leftover minutes. For example, 5000 s gives
            // 5000/3600 = 1 h, and 5000 % 3600 = 1400, 1400/60 = 23 min.
            PrintInformation.Initialize(result.SlotPrintDatas, result.PartMass, (int)(result.Time / 3600), (int)(result.Time % 3600 / 60));
            // The layers of every group in the result are flattened into one list for the viewer,
            // together with the generated blocks.
            _codeViewerManager.FillCodeEntities(result.PrintLayers.SelectMany(m => m.PrintLayers).ToList(), result.GeneratedBlocks);
            EnterViewCode();
        }

        private void SaveCode()
        {
            // The G-code is written only when the dialog returns true. A cancelled or closed
            // dialog leaves no file.
            var (saved, path) = DialogHelper.SaveFileDialog(string.Empty, GCodeFilter);
            if (saved == true)
                File.WriteAllText(path, Result.GCode);
        }

        private void OpenGCode()
        {
            var (opened, paths) = DialogHelper.OpenFileDialog(string.Empty, GCodeFilter, false);
            if (opened != true)
                return;
            // Only the first chosen path is parsed. Parsing is handed to the viewport manager as a
            // work unit of the code-viewer init type, and the code view is entered right after the
            // hand-off.
            _viewportManager.AddWorkUnit(new ParseGCodeWorkUnit(paths[0]), WorkerType.INIT_CODE_VIEWER);
            EnterViewCode();
        }

        /// <summary>
        /// The flag prevents a second EnterViewCode call on the viewer, for example when Generate
        /// runs again while the code view is already showing.
        /// </summary>
        private void EnterViewCode()
        {
            if (!_isInCodeView)
                _codeViewerManager.EnterViewCode();
            _isInCodeView = true;
        }

        /// <summary>
        /// Leaving the tab leaves the code viewer.
        /// </summary>
        public void OnUnload()
        {
            // Leaves the viewer only if it was entered. Clearing the flag lets the next Generate
            // or OpenGCode enter it again.
            if (_isInCodeView)
                _codeViewerManager.ExitViewCode();
            _isInCodeView = false;
            PrintInformation.OnUnload();
        }

        /// <summary>
        /// The code viewer holds new layers: the range spans them all and the simulation shows the
        /// whole print.
        /// </summary>
        public void ShowCodeLayers()
        {
            LayerCount = _codeViewerManager.NumLayers;
            // LastMotion is the index of the final motion: 120 motions give 119, and an empty list
            // gives -1.
            LastMotion = _codeViewerManager.SimToolpath.MotionList.Count - 1;
            _simulationStep = LastMotion;
            // Layers count from 1 here. Start and one-layer are set to 1 and end to LayerCount, so
            // the range covers every layer.
            SetLayer(StartLayer, 1);
            SetLayer(EndLayer, LayerCount);
            SetLayer(OneLayer, 1);
            // The backing field and SetLayer bypass the property setters, so each changed property
            // is announced by name here. A single render follows.
            foreach (var name in new[] { nameof(LayerCount), nameof(LastMotion), nameof(StartLayerIndex), nameof(EndLayerIndex), nameof(OneLayerIndex), nameof(SimulationStep) })
                OnPropertyChanged(name);
            ShowLayers();
        }

        private void SetLayer(LayerIndexAndHeightInMm layer, int index)
        {
            layer.LayerIndex = index;
            // The height always comes from the viewer for the given index, never from the caller.
            layer.HeightInMm = _codeViewerManager.GetMicroLayerHeight(index);
        }

        /// <summary>
        /// Shows the layer range, or the one layer, and the print simulation up to the chosen
        /// motion on those layers (the simulation counts layers from 0). Nothing is shown before
        /// the code viewer holds layers.
        /// </summary>
        private void ShowLayers()
        {
            // Guards the re-render that each code-viewer setter triggers.
            if (LayerCount == 0)
                return;
            if (IsOneLayer)
                _codeViewerManager.UpdateOneLayerForGeometry(OneLayer);
            else
                _codeViewerManager.UpdateRangeModeForGeometry(StartLayer, EndLayer);
            // The range bounds are passed on even in one-layer mode.
            _codeViewerManager.StartLayerBeforeMove = StartLayer.LayerIndex;
            _codeViewerManager.EndLayerBeforeMove = EndLayer.LayerIndex;
            // In one-layer mode, min and max are both the single layer. Otherwise they are the
            // range ends, for example 3 and 10.
            int min = IsOneLayer ? OneLayer.LayerIndex : StartLayer.LayerIndex;
            int max = IsOneLayer ? OneLayer.LayerIndex : EndLayer.LayerIndex;
            _codeViewerManager.RenderBlockReferences(min, max);
            // The range shifts down by one for the simulation: layers 3 to 10 become 2 to 9.
            _codeViewerManager.RenderSimulation(IsHighlightMotion, SimulationStep, min - 1, max - 1);
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string caller = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
        }
        #endregion
    }
}

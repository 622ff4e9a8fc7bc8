using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Aura.GuiModels.Enums;
using Aura.Models.Enums;
using Aura.Util;
using Aura.ViewModels;
using devDept;
using devDept.Eyeshot.Entities;
using SettingsDB.Models;
using SettingsDB.Settings;

namespace Aura
{
    /// <summary>
    /// The slicing tab's wiring: the code viewer's styles and finished work, the printer's bed, the
    /// profile handed to the parts, the jump to a material's tab and the slicing hotkeys.
    /// </summary>
    public partial class MainWindow
    {
        private void InitSession()
        {
            // The simulation draws each motion style (travels, plastic and fiber moves) in its
            // colour; all of them start shown.
            _codeViewerManager.Styles = new Dictionary<string, Color>
            {
                [BlockType.Travel.ToString()] = ColorHelper.LIGHT_GRAY,
                [BlockType.MoveP.ToString()] = ColorHelper.ORANGE,
                [BlockType.MoveF.ToString()] = ColorHelper.BLUE
            };
            _codeViewerManager.PrintSimLayers = _codeViewerManager.Styles.Keys.ToDictionary(name => name, name => true);
            _viewportManager.WorkCompleted += OnWorkCompleted;

            _storeManager.SessionModel.PropertyChanged += OnSessionModelChanged;
            SetPlatformFrame(_storeManager.SessionModel.Printer);
            Session.EditMaterialRaised += (s, material) => Tabs.SelectViewModelCommand.Execute(
                material is CompositeSettings ? TabsVM.ViewModels.COMPOSITES : TabsVM.ViewModels.PLASTICS);

            BindGesture(_hotkeysManager.GenerateGesture, Session.GenerateCommand);
            BindGesture(_hotkeysManager.SaveCodeToFileGesture, Session.SaveCodeCommand);
            BindGesture(_hotkeysManager.OpenGCodeGesture, Session.OpenGCodeCommand);
        }

        /// <summary>
        /// A parsed G-code file goes on to be grouped into layers; grouped or generated layers go
        /// to the code viewer.
        /// </summary>
        private void OnWorkCompleted(WorkUnit workUnit, WorkerType workerType)
        {
            if (workUnit is ParseGCodeWorkUnit parsed)
            {
                _codeViewerManager.FillGCodeEntities(parsed.CodeBlocks);
                return;
            }
            var layers = workUnit is CodeViewerWorkUnit generated ? generated.MacroLayerVisualData : ((GroupCodeBlocksWorkUnit)workUnit).MacroLayerVisualData;
            // A G-code file without layer lines gives no layers, and the viewer throws: its message
            // is shown, as for the file operations.
            try
            {
                _codeViewerManager.SetVisualData(layers, BlockModes.GEOMETRY);
                Session.ShowCodeLayers();
            }
            catch (System.Exception e)
            {
                System.Windows.MessageBox.Show(e.Message);
            }
        }

        private void OnSessionModelChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ISessionModel.Printer))
                SetPlatformFrame(_storeManager.SessionModel.Printer);
            if (e.PropertyName == nameof(ISessionModel.Profile))
                foreach (var model in Models)
                    model.SetProfile(_storeManager.SessionModel.Profile);
        }

        /// <summary>
        /// The bed is a flat plate of the printer's area, from the origin.
        /// </summary>
        private void SetPlatformFrame(PrinterSettings printer)
        {
            _viewportManager.RemovePlatformFrame();
            _viewportManager.PlatformFrame = printer == null ? null : Mesh.CreateBox(printer.AreaSizeX.Total, printer.AreaSizeY.Total, 0);
            _viewportManager.CreatePlatformFrame();
        }
    }
}

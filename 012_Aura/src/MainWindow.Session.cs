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
    /// profile handed to the parts and the jump to a material's tab.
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
            Session.EditMaterialRaised += (s, material) =>
            {
                // The material's tab, if the edition opens it, expands the material's item.
                Tabs.SelectViewModelCommand.Execute(material is CompositeSettings ? TabsVM.ViewModels.COMPOSITES : TabsVM.ViewModels.PLASTICS);
                if (Tabs.SelectedTabItem.VM is SettingsCollectionPlasticVM plastics)
                    plastics.SelectedItem = plastics.Items.FirstOrDefault(a => ReferenceEquals(a.Model, material));
                else if (Tabs.SelectedTabItem.VM is SettingsCollectionCompositeVM composites)
                    composites.SelectedItem = composites.Items.FirstOrDefault(a => ReferenceEquals(a.Model, material));
            };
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
                Models.SetProfile(_storeManager.SessionModel.Profile);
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

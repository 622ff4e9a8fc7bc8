using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Aura.CORE;
using Aura.CORE.Enums;
using Aura.Extensions;
using Aura.Models.Enums;
using Aura.Properties;
using Aura.Util;
using Aura.ViewModels;
using Aura.ViewModels.WelcomeWindowVMs;
using Aura.Views;
using devDept.Eyeshot.Translators;
using devDept.Geometry;
using GUILib.Localization;
using Prism.Commands;
using SettingsDB;
using SettingsDB.Enums;
using SettingsDB.Settings;
using SettingsDB.Settings.ProjectSettings;

namespace Aura
{
    /// <summary>
    /// Projects and models: the welcome window, new, open and save project, open models, and the
    /// question whether to save a changed project first.
    /// </summary>
    public partial class MainWindow
    {
        private const string ModelFilter = "STL (*.stl)|*.stl";
        private static readonly string ProjectFilter = $"*{Global.ExtensionProject}|*{Global.ExtensionProject}";

        /// <summary>
        /// Older projects are read by the settings converter, as session files are.
        /// </summary>
        private static readonly string OpenProjectFilter = $"*{Global.ExtensionProject};*.aus|*{Global.ExtensionProject};*.aus";

        private string _projectPath;

        /// <summary>
        /// The parts as last opened or saved: copies that share each part's mesh, with copies of
        /// its rules, the mesh and the rule lists written into them at that time.
        /// </summary>
        private List<EntityAssembly> _savedModels = new List<EntityAssembly>();

        public DelegateCommand NewProjectCommand { get; private set; }
        public DelegateCommand OpenProjectCommand { get; private set; }
        public DelegateCommand SaveProjectCommand { get; private set; }
        public DelegateCommand OpenModelCommand { get; private set; }

        private void InitProjects()
        {
            NewProjectCommand = new DelegateCommand(() => { if (SaveProjectIfChanged()) NewProject(); });
            OpenProjectCommand = new DelegateCommand(() => { var path = PickProject(); if (path != null) OpenProject(path); });
            SaveProjectCommand = new DelegateCommand(() => SaveProject());
            OpenModelCommand = new DelegateCommand(() => { var (ok, paths) = PickModels(); if (ok) OpenModels(paths); });
            // A dialog needs its owner shown, so the welcome window waits for the main window.
            if (Preferences.Default.ShowWelcomeOnStart)
                ContentRendered += (s, e) => ShowWelcomeWindow();
        }

        private void ShowWelcomeWindow()
        {
            var window = new WelcomeWindow();
            var commands = new WelcomeWindowCommands(SaveProjectIfChanged, NewProject, PickModels, OpenModels, PickProject, OpenProject,
                SaveProjectIfChanged, new DelegateCommand(window.Close), OpenUpdateWindow, () => _licenseManager.ActivateTrial(), OpenLicenseWindow);
            ShowDialog(window, new WelcomeWindowVM(_licenseManager, _storeManager, _updateManager, commands));
        }

        private (bool, string[]) PickModels()
        {
            var (ok, paths) = DialogHelper.OpenFileDialog(null, ModelFilter, true);
            return (ok == true, paths);
        }

        /// <summary>
        /// Null when saving the changed project or the file dialog is cancelled.
        /// </summary>
        private string PickProject()
        {
            return SaveProjectIfChanged() ? DialogHelper.OpenFileDialog(null, OpenProjectFilter, false).Item2?[0] : null;
        }

        /// <summary>
        /// The parts go, and the session's printer, profile and materials are the store's again.
        /// </summary>
        private void NewProject()
        {
            _modelManager.Models.Clear();
            _storeManager.ClearTempSettings();
            _projectPath = null;
            KeepSavedModels();
        }

        /// <summary>
        /// The plate and the session change only once the file is read and may be opened; a
        /// project that is not opened leaves the error status.
        /// </summary>
        private void OpenProject(string path)
        {
            var opened = false;
            FileOperation(FileStatus.OPENING_PROJECT, FileStatus.OPENING_PROJECT_COMPLETE, () =>
            {
                var entities = Path.GetExtension(path) == Global.ExtensionProject ? OpenDBProject(path) : OpenJsonProject(path);
                if (entities == null)
                    return;
                _modelManager.Models.Clear();
                _storeManager.UpdateRecentlyProjectsByOpenProjectPath(path);
                foreach (var entity in entities)
                    _modelManager.Models.Add(new EntityAssembly(entity, _viewportLayout.Layers.First()));
                _projectPath = path;
                KeepSavedModels();
                opened = true;
            });
            if (!opened)
                StatusBar.SetStatus(FileStatus.ERROR);
        }

        /// <summary>
        /// The store clears a previous project's temporary settings itself when it opens a
        /// project file; a converted one replaces them here, once read.
        /// </summary>
        private IList<EntityWithLayupData> OpenJsonProject(string path)
        {
            var (settings, slotIndexes, entities) = SettingsConverter.ImportMemento.OpenJsonProject(path);
            _storeManager.ClearTempSettings();
            _storeManager.SetSessionForJson(settings, slotIndexes);
            return entities;
        }

        /// <summary>
        /// A licence code other than OK is shown and acted on; then the project's settings may be
        /// updated to the store's newer versions, as the project file or the user says.
        /// </summary>
        private IList<EntityWithLayupData> OpenDBProject(string path)
        {
            var (entities, code) = _storeManager.OpenDBProject(path, _licenseManager.EditionPackage, _licenseManager.HasPremium);
            if (code != LicenseErrorCode.OK)
                OpenErrorLicenseWindow(code, null);
            if (code.HasFlag(LicenseErrorCode.INVALID_LICENSE))
                return null;
            if (code.HasFlag(LicenseErrorCode.DISABLED_MASKS))
            {
                foreach (var entity in entities)
                {
                    entity.MaskRules.Clear();
                    entity.EnableMaskData = false;
                }
            }
            if (code.HasFlag(LicenseErrorCode.RESET_TO_BASE))
                _storeManager.ResetDowngradeSettings();

            var (needUpdate, printers, profiles, plastics, composites) = _storeManager.CheckForUpdateTempSettings();
            var info = _storeManager.GetProjectInfo(path);
            if (needUpdate && info.UpdateSettingFromNewAP == RepeatQuestion.ASK)
            {
                var question = new UpdateProjectToNewAPDialogVM(printers: printers, profiles: profiles, composites: composites, plastics: plastics);
                ShowDialog(new UpdateProjectToNewAPDialog(), question);
                info.SetUpdateSettingFromNewAP(question.RepeatQuestion);
                _storeManager.UpdateProjectInfoInFile(path, info);
                needUpdate = question.Result;
            }
            if (needUpdate && info.UpdateSettingFromNewAP != RepeatQuestion.Never)
                _storeManager.UpdateTempSettings();
            return entities;
        }

        /// <summary>
        /// False when the file dialog is cancelled or the project could not be written.
        /// </summary>
        private bool SaveProject()
        {
            var (ok, path) = DialogHelper.SaveFileDialog(null, ProjectFilter, Path.GetFileNameWithoutExtension(_projectPath));
            return ok == true && FileOperation(FileStatus.SAVING_PROJECT, FileStatus.SAVING_PROJECT_COMPLETE, () =>
            {
                // The opened project's info, with its remembered answers, is written back with new
                // thumbnails; a new project gets a new one.
                var info = _storeManager.GetProjectInfo(_projectPath)
                    ?? new ProjectInfo(Guid.NewGuid(), null, null, null, Path.GetFileNameWithoutExtension(path), "", RepeatQuestion.ASK);
                info.ThumbnailBitmap56 = Thumbnail(56);
                info.ThumbnailBitmap80 = Thumbnail(80);
                info.ThumbnailBitmap256 = Thumbnail(256);
                _storeManager.ExportProject(path, _modelManager.Models.Select(a => a.ToEntityWithLayupData()).ToList(), info);
                _storeManager.UpdateRecentlyProjectsByOpenProjectPath(path);
                _projectPath = path;
                KeepSavedModels();
            });
        }

        private System.Drawing.Bitmap Thumbnail(int size)
        {
            return _viewportLayout.RenderToBitmap(new System.Drawing.Size(size, size));
        }

        /// <summary>
        /// Asks to save the project when it changed; false cancels what was about to happen.
        /// </summary>
        private bool SaveProjectIfChanged()
        {
            if (_modelManager.Models.Count == _savedModels.Count &&
                _modelManager.Models.Zip(_savedModels).All(a => a.First.ToEntityWithLayupData().EqualsWithoutTemp(a.Second)))
                return true;
            var answer = MessageBox.Show(LocalizationProvider.Instance.GetString("Common", "SaveProjectChangesText"),
                LocalizationProvider.Instance.GetString("Common", "SaveProjectChangesCaption"), MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
            return answer == MessageBoxResult.No || answer == MessageBoxResult.Yes && SaveProject();
        }

        private void KeepSavedModels()
        {
            _savedModels = _modelManager.Models.Select(a =>
            {
                var saved = new EntityAssembly(a.EntityModel, a.IsEnabled, a.IsSelected, false, false) { IsFrozen = a.IsFrozen };
                saved.SetGuid(a.GUID);
                saved.SetLayupRules(a.LayupRulesExt.Select(r => { var rule = new LayupRule(r); rule.SetGuid(r.GUID); return rule; }).ToList());
                saved.MaskRulesExt.AddRange(a.MaskRulesExt.Select(m => new MaskRuleExt(m)));
                saved.EnableLayupData = a.EnableLayupData;
                saved.EnableMaskData = a.EnableMaskData;
                saved.ToEntityWithLayupData();
                return saved;
            }).ToList();
        }

        /// <summary>
        /// Each STL file becomes a part, moved as the import dialog says.
        /// </summary>
        private void OpenModels(string[] paths)
        {
            var (ontoPlatform, platformCenter) = DialogHelper.OpenModelImportConfirmationDialog();
            foreach (var path in paths)
            {
                FileOperation(FileStatus.OPENING_MODEL, FileStatus.OPENING_MODEL_COMPLETE, () =>
                {
                    using var stream = File.OpenRead(path);
                    var reader = new ReadSTL(stream);
                    reader.DoWork();
                    foreach (var entity in reader.Entities)
                    {
                        var model = new EntityModel(entity, Path.GetFileNameWithoutExtension(path), ModelType.STL, _viewportLayout.Layers.First());
                        var (min, max, printer) = (model.Entity.BoxMin, model.Entity.BoxMax, _storeManager.SessionModel.Printer);
                        model.Entity.Translate(new Vector3D(
                            platformCenter ? printer.AreaSizeX.Total / 2.0 - (min.X + max.X) / 2 : 0,
                            platformCenter ? printer.AreaSizeY.Total / 2.0 - (min.Y + max.Y) / 2 : 0,
                            ontoPlatform ? -min.Z : 0));
                        _modelManager.Models.Add(new EntityAssembly(model, true, false, false, false));
                    }
                });
            }
        }

        /// <summary>
        /// Runs a file operation between its status messages; a failure shows its message and the
        /// error status, and gives false.
        /// </summary>
        private bool FileOperation(FileStatus start, FileStatus complete, Action operation)
        {
            StatusBar.SetStatus(start);
            try
            {
                operation();
            }
            catch (Exception e)
            {
                StatusBar.SetStatus(FileStatus.ERROR);
                MessageBox.Show(e.Message);
                return false;
            }
            StatusBar.SetStatus(complete);
            return true;
        }
    }
}

/*
 * Builds the recent projects panel of the welcome window. The store's recent list is sorted newest
 * first and split into five date groups. Within each group, entries whose file is gone are removed
 * from the store, and the rest are paired with their stored project info. Each non-empty group
 * becomes a RecentGroupVM of RecentFileVM items that open their path through the shared welcome
 * window commands, and empty groups stay null.
 */
using Aura.CORE;
using LM.Enums;
using Prism.Commands;
using SettingsDB.Settings;
using SettingsDB.Settings.ProjectSettings;
using SettingsDB.StoreManager;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;

using GUILib.Localization;
using System.Runtime.CompilerServices;
using System.Text;
using Aura.Util;
using System.Windows.Interop;
using System.Windows;

namespace Aura.ViewModels.WelcomeWindowVMs
{
    public class RecentFilesVM
    {
        public RecentGroupVM Today { get; private set; }
        public RecentGroupVM Yesterday { get; private set; }
        public RecentGroupVM ThisWeek { get; private set; }
        public RecentGroupVM ThisMonth { get; private set; }
        public RecentGroupVM Older { get; private set; }

        SettingsDB.StoreManager.StoreManager _storeManager;
        public RecentFilesVM(SettingsDB.StoreManager.StoreManager storeManager, WelcomeWindowCommands wwCommands)
        {
            _storeManager = storeManager;

            // A null result from the store is accepted here and treated as an empty list by
            // ConvertProjectsToVM.
            var recentlyProjects = storeManager.GetRecentlyProjects()?
                .OrderByDescending(a => a.Date)
                .ToList();
            ConvertProjectsToVM(recentlyProjects, wwCommands);
        }

        /// <summary>
        /// Besides filtering, this changes the store: each recent entry whose path no longer exists
        /// is deleted, so building the view model prunes stale history. The input order is kept.
        /// </summary>
        private List<(RecentProject, ProjectInfo)> GetProjectInfo(List<RecentProject> projects)
        {
            List<(RecentProject, ProjectInfo)> array = new List<(RecentProject, ProjectInfo)>();

            foreach (var recentProject in projects)
            {
                if (!File.Exists(recentProject.Path))
                {
                    _storeManager.RemoveRecentlyProject(recentProject);
                    continue;
                }
                var projectInfo = _storeManager.GetProjectInfo(recentProject.Path);
                array.Add((recentProject, projectInfo));
            }
            return array;
        }

        private void ConvertProjectsToVM(List<RecentProject> projects, WelcomeWindowCommands wwCommands)
        {
            List<RecentProject> listToday = new List<RecentProject>();
            List<RecentProject> listYesterday = new List<RecentProject>();
            List<RecentProject> listThisWeek = new List<RecentProject>();
            List<RecentProject> listThisMonth = new List<RecentProject>();
            List<RecentProject> listOlder = new List<RecentProject>();

            List<(RecentProject, ProjectInfo)> array;
            foreach (var project in projects ?? new List<RecentProject>())
            {
                // Buckets are tested from newest to oldest with strict comparisons against
                // midnight boundaries, so each project lands in the first one it passes. The week
                // starts on the last Sunday because DayOfWeek counts Sunday as 0. On a Wednesday
                // the limit is Sunday 00:00, and on Sunday or Monday the week bucket stays empty
                // because Today and Yesterday already cover that range. The month starts on the
                // first day at 00:00, which on the 15th is Today minus 14 days. A date exactly at
                // a boundary falls to the next older bucket.
                if (project.Date > DateTime.Today)
                    listToday.Add(project);
                else if (project.Date > DateTime.Today.AddDays(-1))
                    listYesterday.Add(project);
                else if (project.Date > DateTime.Today.AddDays(-(int)DateTime.Now.DayOfWeek))
                    listThisWeek.Add(project);
                else if (project.Date > DateTime.Today.AddDays(-(DateTime.Now.Day - 1)))
                    listThisMonth.Add(project);
                else
                    listOlder.Add(project);
            }


            // Group properties are assigned only for non-empty groups; the others stay null.
            array = GetProjectInfo(listToday);
            if (array.Count > 0)
                Today = new RecentGroupVM(LocalizationProvider.Instance.GetString("WelcomeWindow", "Today"),
                                          array,
                                          wwCommands);
            array = GetProjectInfo(listYesterday);
            if (array.Count > 0)
                Yesterday = new RecentGroupVM(LocalizationProvider.Instance.GetString("WelcomeWindow", "Yesterday"),
                                              array,
                                              wwCommands);
            array = GetProjectInfo(listThisWeek);
            if (array.Count > 0)
                ThisWeek = new RecentGroupVM(LocalizationProvider.Instance.GetString("WelcomeWindow", "ThisWeek"),
                                              array,
                                              wwCommands);
            array = GetProjectInfo(listThisMonth);
            if (array.Count > 0)
                ThisMonth = new RecentGroupVM(LocalizationProvider.Instance.GetString("WelcomeWindow", "ThisMonth"),
                                              array,
                                              wwCommands);
            array = GetProjectInfo(listOlder);
            if (array.Count > 0)
                Older = new RecentGroupVM(LocalizationProvider.Instance.GetString("WelcomeWindow", "Older"),
                                              array,
                                              wwCommands);
        }
    }

    /// <summary>
    /// One entry in a date group; all display fields are fixed at construction.
    /// </summary>
    public class RecentFileVM
    {
        public string FileName { get; private set; }
        public string FileOpenDate { get; private set; }
        public string FilePath { get; private set; }
        public BitmapSource Thumbnail56 { get; private set; }
        public string ToolTip { get; private set; }

        public DelegateCommand OpenProjectCommand { get; }

        public RecentFileVM(RecentProject recentProject, ProjectInfo projectInfo, WelcomeWindowCommands wwCommands)
        {
            OpenProjectCommand = new DelegateCommand(() => wwCommands.OpenProjectByPath.Execute(recentProject.Path));
                
            // The open date is formatted with the invariant culture, so it does not follow the
            // user's regional settings.
            FileOpenDate = recentProject.Date.ToString(CultureInfo.InvariantCulture);
            FilePath = recentProject.Path;
            // Without stored project info, the file name minus its extension is shown; for
            // example, a path ending in bracket.prj shows as bracket.
            var name = projectInfo == null
                 ? Path.GetFileNameWithoutExtension(recentProject.Path)
                 : projectInfo.ProjectName;

            this.FileName = name;
            // A missing thumbnail falls back to the packaged logo image; otherwise the stored
            // bitmap is converted at size 56.
            if (projectInfo?.ThumbnailBitmap56 == null)
            {
                var uri = new Uri("pack://application:,,,/GUILib;component/Images/Files/Logo/Logo-black.png", UriKind.Absolute);
                Thumbnail56 = new BitmapImage(uri);
            }
            else
            {
                Thumbnail56 = Aura.Util.BitmapConverter.BitmapToBitmapSource(projectInfo.ThumbnailBitmap56, 56);
            }

            // The tooltip has two lines: the localized open prompt with the name, then the full
            // path.
            ToolTip = LocalizationProvider.Instance.GetString("WelcomeWindow", "OpenProject") + " " + name + "\n" + recentProject.Path;
        }
    }

    public class RecentGroupVM
    {
        public string Name { get; private set; }
        public ObservableCollection<RecentFileVM> RecentlyProjects { get; private set; }

        /// <summary>
        /// Wraps each pair in a RecentFileVM in the order given, which is newest first.
        /// </summary>
        public RecentGroupVM(string name, List<(RecentProject recentProject, ProjectInfo projectInfo)> recentlyProjects, WelcomeWindowCommands wwCommands)
        {
            Name = name;
            this.RecentlyProjects = new ObservableCollection<RecentFileVM>(recentlyProjects.Select(a => new RecentFileVM(a.recentProject, a.projectInfo, wwCommands)));
        }
    }
}

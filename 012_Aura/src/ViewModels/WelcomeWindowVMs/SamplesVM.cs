/*
 * Lists the sample projects offered on the welcome window. The folders scanned depend on the
 * selected printer type and on the license. Each edition flag that is set adds its own subfolder,
 * and a premium license adds a premium subfolder inside each of those. Changing PrinterType clears
 * and rebuilds SampleFiles before notifying. Each file found becomes a SampleFileVM whose command
 * opens it through the shared welcome window commands.
 */
using Aura.CORE;
using Aura.Extensions;
using LM;
using LicenseManager = LM.LicenseManager;
using LM.Enums;
using Prism.Commands;
using SettingsDB;
using SettingsDB.Settings.ProjectSettings;
using SettingsDB.StoreManager;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Aura.ViewModels.WelcomeWindowVMs
{
    public class SamplesVM : INotifyPropertyChanged
    {
        private StoreManager _storeManager;
        private LicenseManager _licenseManager;
        private WelcomeWindowCommands _wwCommands;

        /// <summary>
        /// Starts at the enum's default value, which is the printer type used for the first load in
        /// the constructor.
        /// </summary>
        private CORE.Enums.PrinterType _printerType;
        public CORE.Enums.PrinterType PrinterType
        {
            get
            {
                return this._printerType;
            }
            // Reloads even when the value is unchanged; the samples are replaced before
            // PropertyChanged is raised, so listeners see the new list.
            set
            {
                this._printerType = value;
                LoadSamples(_wwCommands);
                OnPropertyChanged(nameof(PrinterType));
            }
        }

        public ObservableCollection<SampleFileVM> SampleFiles { get; private set; }

        public SamplesVM(StoreManager storeManager, LicenseManager licenseManager, WelcomeWindowCommands wwCommands)
        {
            _storeManager = storeManager;
            _licenseManager = licenseManager;
            _wwCommands = wwCommands;

            SampleFiles = new ObservableCollection<SampleFileVM>();
            LoadSamples(wwCommands);
        }

        private void LoadSamples(WelcomeWindowCommands wwCommands)
        {
            // The root is a fixed folder under the machine-wide application data directory, built
            // from Global constants.
            var samplesDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                 Global.BelmetoFolder, Global.AuraFolder, Global.SamplesDirectory);

            // Cleared in place rather than replaced, so a view bound to SampleFiles keeps the same
            // collection.
            SampleFiles.Clear();
            // Only SEEKER_3 adds files from the printer folder itself. The Composer types just
            // move the root for the edition folders, and any other type leaves the edition folders
            // directly under the samples root. Example: NEAT with premium on SEEKER_3 reads the
            // Seeker folder, its NEAT subfolder and the premium folder inside that.
            if (PrinterType == CORE.Enums.PrinterType.SEEKER_3)
            {
                samplesDir = Path.Combine(samplesDir, Global.Seeker3SamplesDirectory);
                SampleFiles.AddRange<SampleFileVM>(GetSamplesFromPath(samplesDir, wwCommands));
            }
            else if (PrinterType == CORE.Enums.PrinterType.COMPOSER_A3)
            {
                samplesDir = Path.Combine(samplesDir, Global.ComposerA3SamplesDirectory);
            }
            else if (PrinterType == CORE.Enums.PrinterType.COMPOSER_A4 )
            {
                samplesDir = Path.Combine(samplesDir, Global.ComposerA4SamplesDirectory);
            }


            // Edition flags are checked independently in the order NEAT, EXT, OPEN, so an edition
            // combining several flags collects samples from each matching subfolder in turn.
            if (_licenseManager.Edition.HasFlag(Edition.NEAT))
            {
                var samplesNeatDir = Path.Combine(samplesDir, Global.NeatSamplesDirectory);
                SampleFiles.AddRange<SampleFileVM>(GetSamplesFromPath(samplesNeatDir, wwCommands));

                if (_licenseManager.HasPremium)
                {
                    samplesNeatDir = Path.Combine(samplesNeatDir, Global.PremiumSamplesDirectory);
                    SampleFiles.AddRange<SampleFileVM>(GetSamplesFromPath(samplesNeatDir, wwCommands));
                }
            }
            if (_licenseManager.Edition.HasFlag(Edition.EXT))
            {
                var samplesSeekerDir = Path.Combine(samplesDir, Global.ExtSamplesDirectory);
                SampleFiles.AddRange<SampleFileVM>(GetSamplesFromPath(samplesSeekerDir, wwCommands));
                if (_licenseManager.HasPremium)
                {
                    samplesSeekerDir = Path.Combine(samplesSeekerDir, Global.PremiumSamplesDirectory);
                    SampleFiles.AddRange<SampleFileVM>(GetSamplesFromPath(samplesSeekerDir, wwCommands));
                }
            }
            if (_licenseManager.Edition.HasFlag(Edition.OPEN))
            {
                var samplesOpenDir = Path.Combine(samplesDir, Global.OpenSamplesDirectory);
                SampleFiles.AddRange<SampleFileVM>(GetSamplesFromPath(samplesOpenDir, wwCommands));
                if (_licenseManager.HasPremium)
                {
                    samplesOpenDir = Path.Combine(samplesOpenDir, Global.PremiumSamplesDirectory);
                    SampleFiles.AddRange<SampleFileVM>(GetSamplesFromPath(samplesOpenDir, wwCommands));
                }
            }
        }

        /// <summary>
        /// A missing directory yields an empty list. Only the top level is read and every file is
        /// taken whatever its extension, so the scan of a parent never picks up its premium
        /// subfolder.
        /// </summary>
        private List<SampleFileVM> GetSamplesFromPath(string path, WelcomeWindowCommands wwCommands)
        {
            var array = new List<SampleFileVM>();
            if (Directory.Exists(path))
            {
                var files = Directory.GetFiles(path);
                foreach (var file in files)
                {
                    var filePath = Path.Combine(path, file);
                    // The existence check drops a file that was deleted between listing and
                    // reading.
                    if (File.Exists(filePath))
                    {
                        var projectInfo = _storeManager.GetProjectInfo(filePath);
                        array.Add(new SampleFileVM(projectInfo, filePath, wwCommands));
                    }
                }
            }
            return array;
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }

    public class SampleFileVM
    {
        public string FileName { get; private set; }
        public BitmapSource Thumbnail80 { get; private set; }

        public DelegateCommand OpenProjectCommand { get; }

        /// <summary>
        /// Falls back to the name "Sample" when the project info or its name is missing, and to a
        /// logo image from this application's resources when there is no thumbnail. A stored
        /// thumbnail is converted at size 80.
        /// </summary>
        public SampleFileVM(ProjectInfo projectInfo, string filePath, WelcomeWindowCommands wwCommands)
        {
            OpenProjectCommand = new DelegateCommand(() => wwCommands.OpenProjectByPath.Execute(filePath));

            if (projectInfo?.ProjectName == null)
                FileName = "Sample";
            else
                FileName = projectInfo.ProjectName;
            if (projectInfo?.ThumbnailBitmap80 == null)
            {
                var uri = new Uri("pack://application:,,,/Controls/Resources/Images/Logo-black.png", UriKind.Absolute);
                Thumbnail80 = new BitmapImage(uri);
            }
            else
            {
                Thumbnail80 = Aura.Util.BitmapConverter.BitmapToBitmapSource(projectInfo.ThumbnailBitmap80, 80);
            }
        }
    }
}

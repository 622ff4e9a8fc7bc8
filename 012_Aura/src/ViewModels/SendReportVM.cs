using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Aura.Engine.Util;
using Aura.Managers.Model;
using LicenseManager = LM.LicenseManager;
using Prism.Commands;
using SettingsDB;
using SettingsDB.Enums;
using SettingsDB.Settings.ProjectSettings;
using SettingsDB.StoreManager;

namespace Aura.ViewModels
{
    /// <summary>
    /// The support tab: a report to the maker, sent by e-mail with an optional project.
    /// </summary>
    public class SendReportVM : INotifyPropertyChanged
    {
        /// <summary>
        /// The mailbox that receives the reports; it also sends them, as Emailer logs in as the
        /// sender.
        /// </summary>
        private const string ReportAddress = "report@example.com";

        private readonly LicenseManager _licenseManager;
        private readonly StoreManager _storeManager;
        private readonly ModelManager _modelManager;
        private string _attachedProject;
        private string _result;

        /// <summary>
        /// The user's address, where the answer goes.
        /// </summary>
        public string EMail { get; set; }

        public string MachineSN { get; set; }

        public string ReportText { get; set; }

        /// <summary>
        /// What became of the last attach or send.
        /// </summary>
        public string Result
        {
            get => _result;
            private set
            {
                _result = value;
                OnPropertyChanged();
            }
        }

        public DelegateCommand AttachProjectCommand { get; }
        public DelegateCommand SendReportCommand { get; }

        public SendReportVM(LicenseManager licenseManager, StoreManager storeManager, ModelManager modelManager)
        {
            _licenseManager = licenseManager;
            _storeManager = storeManager;
            _modelManager = modelManager;
            AttachProjectCommand = new DelegateCommand(AttachProject);
            SendReportCommand = new DelegateCommand(SendReport);
        }

        /// <summary>
        /// Called each time the support tab is selected, before its view is built.
        /// </summary>
        public void OnLoad()
        {
            Result = null;
        }

        /// <summary>
        /// The store writes the session's settings and the models on the plate into a project file
        /// in the temp folder, which the next report carries.
        /// </summary>
        private void AttachProject()
        {
            var path = Path.Combine(Path.GetTempPath(), "report" + Global.ExtensionProject);
            var info = new ProjectInfo(Guid.NewGuid(), new Bitmap(56, 56), new Bitmap(80, 80), new Bitmap(256, 256),
                Path.GetFileNameWithoutExtension(path), "", RepeatQuestion.ASK);
            _storeManager.ExportProject(path, _modelManager.Models.Select(a => a.ToEntityWithLayupData()).ToList(), info);
            _attachedProject = path;
            Result = path;
        }

        /// <summary>
        /// Emailer blocks for its pause and the mail exchange, so it runs off the UI thread; what
        /// stops it is shown rather than thrown.
        /// </summary>
        private async void SendReport()
        {
            try
            {
                var mail = new Emailer.EmailerStruct
                {
                    To = ReportAddress,
                    From = ReportAddress,
                    ReplyTo = EMail,
                    Version = typeof(SendReportVM).Assembly.GetName().Version.ToString(),
                    MachineSN = MachineSN,
                    Body = ReportText,
                    Attach = _attachedProject,
                    LicenseId = _licenseManager.GetLicenseId(),
                    Edition = _licenseManager.EditionToString(),
                    EditionFlag = _licenseManager.EditionFlagToString(),
                    EditionPackage = _licenseManager.EditionPackageToString(),
                    HasPremium = _licenseManager.HasPremium
                };
                await Task.Run(() => new Emailer().MailTo(mail));
                _attachedProject = null;
                Result = "Sent.";
            }
            catch (Exception ex)
            {
                Result = ex.Message;
            }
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

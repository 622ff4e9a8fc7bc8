/*
 * Backs a dialog that lists printers, profiles, composites and plastics and asks for an
 * update-or-reject answer. Each command stores the answer in Result, turns it into a standing
 * RepeatQuestion choice when Remember is set, and closes the window passed as its parameter.
 */
using System.Collections.Generic;
using System.Windows;
using Prism.Commands;
using SettingsDB.Enums;

namespace Aura.ViewModels
{
    public class UpdateProjectToNewAPDialogVM
    {
        public List<string> Printers { get; private set; }
        public List<string> Profiles { get; private set; }
        public List<string> Composites { get; private set; }
        public List<string> Plastics { get; private set; }
        public DelegateCommand<Window> UpdateCommand { get; private set; }
        public DelegateCommand<Window> RejectCommand { get; private set; }
        public bool Remember { get; set; }
        public RepeatQuestion RepeatQuestion { get; private set; }

        public bool Result { get; private set; }

        public UpdateProjectToNewAPDialogVM(List<string> printers, List<string> profiles, List<string> composites,
            List<string> plastics)
        {
            UpdateCommand = new DelegateCommand<Window>(OnUpdateExecute);
            RejectCommand = new DelegateCommand<Window>(OnRejectExecute);

            // The lists are kept as the references passed in, not copied.
            Printers = printers;
            Profiles = profiles;
            Composites = composites;
            Plastics = plastics;
        }

        private void OnUpdateExecute(Window window)
        {
            Result = true;

            // RepeatQuestion is assigned only when Remember is set; otherwise it keeps whatever
            // value it already had.
            if (Remember)
                RepeatQuestion = RepeatQuestion.Always;

            // The window comes from the command parameter, so a null parameter makes this throw
            // after Result has already been set.
            window.Close();
        }

        private void OnRejectExecute(Window window)
        {
            Result = false;

            if (Remember)
                RepeatQuestion = RepeatQuestion.Never;

            window.Close();
        }
    }
}

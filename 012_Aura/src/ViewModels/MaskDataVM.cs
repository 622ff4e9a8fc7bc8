/*
 * Wraps one mask rule for display, with its priority label, a fiber-generation flag taken from the
 * current profile, and commands. Up and Down go through ModelManager. Clone and Remove go through
 * the assembly that currently contains the rule. The wrapper listens to the profile's
 * AllowGenerateFiber so the UI re-reads IsAllowGenerateFiber. SetProfile and Dispose detach that
 * handler.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Aura.CORE;
using Aura.Managers.Model;
using GUILib.Localization;
using LM;
using LicenseManager = LM.LicenseManager;
using LM.Enums;
using Prism.Commands;
using SettingsDB.Settings.Profile;
using SettingsDB.ValueGeneric;

namespace Aura.ViewModels
{
    public class MaskDataVM : INotifyPropertyChanged, IDisposable
    {
        private readonly LicenseManager _licenseManager;
        private ModelManager _modelManager;
        private bool _isDisposed;
        private ProfileSettings _profile;

        public Edition Edition => _licenseManager.Edition;

        public CORE.MaskRuleExt Model { get; private set; }
        public string PriorityString => LocalizationProvider.Instance.GetString("Common", "PriorityForConcat") + Model.Priority;
        /// <summary>
        /// This is false when no profile is set.
        /// </summary>
        public bool IsAllowGenerateFiber =>_profile!=null && _profile.AllowGenerateFiber.Total;

        public DelegateCommand UpCommand { get; private set; }
        public DelegateCommand DownCommand { get; private set; }
        public DelegateCommand CloneCommand { get; private set; }
        public DelegateCommand RemoveCommand { get; private set; }

        public MaskDataVM(CORE.MaskRuleExt model, ModelManager modelManager, ProfileSettings profile, LicenseManager licenseManager)
        {
            _modelManager = modelManager;
            _licenseManager = licenseManager;
            _profile = profile;
            if (_profile != null)
                _profile.AllowGenerateFiber.PropertyChanged += AllowGenerateFiberOnPropertyChanged;
            Model = model;
 

            UpCommand = new DelegateCommand(() => { _modelManager.UpPriorityToMask(model); },
                () => ! _isDisposed && model.Priority > 1);
            DownCommand = new DelegateCommand(() => { _modelManager.DownPriorityToMask(model); },
                () => !_isDisposed && !_modelManager.IsMaxPriority(model));
            // The part that holds the mask makes the copy, which goes last, or takes the mask off.
            CloneCommand = new DelegateCommand(() => Part.MaskRulesExt.Add(Part.CloneMask(model)));
            RemoveCommand = new DelegateCommand(() => Part.RemoveMask(model));
            // Any property change on the model, whatever its name, re-raises PriorityString.
            model.PropertyChanged += (s, e) => OnPropertyChanged(nameof(PriorityString));
        }

        /// <summary>
        /// This is looked up on each use, as the first model in ModelManager.Models whose
        /// MaskRulesExt contains this rule. First throws if none holds it.
        /// </summary>
        private EntityAssembly Part => _modelManager.Models.First(a => a.MaskRulesExt.Contains(Model));
        public void SetProfile(ProfileSettings profile)
        {
            // The handler is detached from the old profile before attaching to the new one, so the
            // replaced profile no longer raises events here.
            if (_profile != null)
                _profile.AllowGenerateFiber.PropertyChanged -= AllowGenerateFiberOnPropertyChanged;

            _profile = profile;

            if (_profile != null)
                _profile.AllowGenerateFiber.PropertyChanged += AllowGenerateFiberOnPropertyChanged;

            OnPropertyChanged(nameof(IsAllowGenerateFiber));
        }

        private void AllowGenerateFiberOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(IsAllowGenerateFiber));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string caller = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
        }

        public void Dispose()
        {
            if(_isDisposed) return;

            if (_profile != null)
                _profile.AllowGenerateFiber.PropertyChanged -= AllowGenerateFiberOnPropertyChanged;


            // Calling Dispose a second time returns early and does nothing.
            _isDisposed = true;
        }
    }
}

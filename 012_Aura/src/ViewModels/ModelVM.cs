/*
 * Wraps one EntityAssembly for display and editing, and exposes commands that change the model
 * manager's shared Models collection. The constructor reads the license's premium flag once and
 * builds a mask collection view model from the assembly's mask rules. Clone appends a copy of this
 * assembly, and Remove deletes this same instance. AddAsMask builds its masks with _profile at the
 * moment it runs, so the value SetProfile stores applies to masks made afterwards.
 */
using Aura.CORE;
using Aura.Managers.Model;
using LM;
using LicenseManager = LM.LicenseManager;
using Prism.Commands;
using SettingsDB.Settings.Profile;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Unity.Interception.Utilities;

namespace Aura.ViewModels {
    public class ModelVM : INotifyPropertyChanged {

        private ModelManager _modelManager;

        private LicenseManager _licenseManager;

        private ProfileSettings _profile;

        private bool _hasPremium;
        /// <summary>
        /// The constructor sets this once from the license manager, so later license changes reach
        /// it only through this setter.
        /// </summary>
        public bool HasPremium {
            get {
                return _hasPremium;
            }
            set {
                _hasPremium = value;
                OnPropertyChanged();
            }
        }

        public EntityAssembly Model { get; private set; }
        public MaskDataCollectionVM MaskVms { get; private set; }

        public DelegateCommand CloneCommand { get; }
        public DelegateCommand RemoveCommand { get; }
        public DelegateCommand AddAsMaskCommand { get; }

        public ModelVM(EntityAssembly assembly, ModelManager modelManager, ProfileSettings profile, LicenseManager licenseManager) {
            this._modelManager = modelManager;
            this._licenseManager = licenseManager;

            HasPremium = licenseManager.HasPremium;

            this.Model = assembly;
            this.MaskVms = new MaskDataCollectionVM(Model.MaskRulesExt, _modelManager, profile, _licenseManager);
            _profile = profile;

            // The clone is cast back to EntityAssembly before it is added; Remove matches the
            // Model reference held by this instance.
            CloneCommand = new DelegateCommand(() => _modelManager.Models.Add((EntityAssembly)Model.Clone()));
            RemoveCommand = new DelegateCommand(() => _modelManager.Models.Remove(Model));
            // The part becomes the first mask of each other selected part.
            AddAsMaskCommand = new DelegateCommand(() => _modelManager.Models.Where(a => a.IsSelected && a != Model)
                .ForEach(a => a.MaskRulesExt.Insert(0, a.GetEntityModelsAsMasks(Model.EntityModel, _profile))));
        }

        /// <summary>
        /// The mask collection and the masks made later take the new profile.
        /// </summary>
        public void SetProfile(ProfileSettings profile) {
            _profile = profile;
            MaskVms.SetProfile(profile);
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the HasPremium setter raises a
        /// change for "HasPremium".
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) {

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}

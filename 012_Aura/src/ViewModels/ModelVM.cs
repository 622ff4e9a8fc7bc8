using Aura.CORE;
using Aura.Managers.Model;
using LM;
using LicenseManager = LM.LicenseManager;
using SettingsDB.Settings.Profile;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Aura.ViewModels {
    public class ModelVM : INotifyPropertyChanged {

        private ModelManager _modelManager;

        private LicenseManager _licenseManager;

        private bool _hasPremium;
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

        /// <summary>
        /// Licence state is read once here; later changes in the licence manager are not picked up
        /// by this view model.
        /// </summary>
        public ModelVM(EntityAssembly assembly, ModelManager modelManager, ProfileSettings profile, LicenseManager licenseManager) {
            this._modelManager = modelManager;
            this._licenseManager = licenseManager;

            HasPremium = licenseManager.HasPremium;

            // Model must be assigned before the mask collection is built, because that collection
            // is created from its mask rules.
            this.Model = assembly;
            this.MaskVms = new MaskDataCollectionVM(Model.MaskRulesExt, _modelManager, profile, _licenseManager);
        }

        /// <summary>
        /// Only the mask collection receives the new profile.
        /// </summary>
        public void SetProfile(ProfileSettings profile) {
            MaskVms.SetProfile(profile);
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) {

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}

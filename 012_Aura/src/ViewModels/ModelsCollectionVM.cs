using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Linq;
using Aura.CORE;
using Aura.Managers.Model;
using LicenseManager = LM.LicenseManager;
using SettingsDB.Settings.Profile;

namespace Aura.ViewModels
{
    /// <summary>
    /// Mirrors the model manager's parts one view model per part, in the same order. It raises
    /// only Add, Remove and Move, which is all the models view follows: a replaced part is
    /// removed and added, and a reset of the parts removes their view models one by one.
    /// </summary>
    public class ModelsCollectionVM : ObservableCollection<ModelVM>
    {
        private readonly ModelManager _modelManager;
        private ProfileSettings _profile;
        private readonly LicenseManager _licenseManager;

        public ModelsCollectionVM(ModelManager modelManager, ProfileSettings profile, LicenseManager licenseManager)
        {
            _modelManager = modelManager;
            _profile = profile;
            _licenseManager = licenseManager;

            foreach (var model in _modelManager.Models)
                Add(new ModelVM(model, _modelManager, _profile, _licenseManager));
            _modelManager.Models.CollectionChanged += OnModelsCollectionChanged;
        }

        /// <summary>
        /// The parts' view models, and those made later, take the session's new profile.
        /// </summary>
        public void SetProfile(ProfileSettings profile)
        {
            _profile = profile;
            foreach (var model in this)
                model.SetProfile(profile);
        }

        /// <summary>
        /// Leaving the models tab ends the editing of layup rules.
        /// </summary>
        public void OnUnload()
        {
            _modelManager.IsLayupMode = false;
        }

        private void OnModelsCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (var model in args.NewItems.Cast<EntityAssembly>())
                        Add(new ModelVM(model, _modelManager, _profile, _licenseManager));
                    break;

                case NotifyCollectionChangedAction.Remove:
                    foreach (var model in args.OldItems.Cast<EntityAssembly>())
                        Remove(this.First(vm => vm.Model == model));
                    break;

                case NotifyCollectionChangedAction.Replace:
                    for (int i = 0; i < args.OldItems.Count; i++)
                    {
                        int index = IndexOf(this.First(vm => vm.Model == args.OldItems[i]));
                        RemoveAt(index);
                        Insert(index, new ModelVM((EntityAssembly)args.NewItems[i], _modelManager, _profile, _licenseManager));
                    }
                    break;

                case NotifyCollectionChangedAction.Move:
                    Move(args.OldStartingIndex, args.NewStartingIndex);
                    break;

                case NotifyCollectionChangedAction.Reset:
                    while (Count > 0)
                        RemoveAt(Count - 1);
                    foreach (var model in _modelManager.Models)
                        Add(new ModelVM(model, _modelManager, _profile, _licenseManager));
                    break;
            }
        }
    }
}

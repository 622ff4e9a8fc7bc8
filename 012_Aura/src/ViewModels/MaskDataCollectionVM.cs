/*
 * Keeps an observable list of MaskDataVM wrappers in step with a list of MaskRuleExt models. The
 * constructor builds one wrapper per model, and after that the model list's CollectionChanged
 * events add, remove, move or clear wrappers. After each such event, every wrapper's Up and Down
 * commands re-query whether they can run, because one item's change shifts the others' priorities.
 * SetProfile pushes a new profile to every existing wrapper.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using Aura.CORE;
using Aura.Managers.Model;
using LM;
using SettingsDB.Settings.Profile;
using Unity.Interception.Utilities;

namespace Aura.ViewModels
{
    public class MaskDataCollectionVM : ObservableCollection<MaskDataVM>
    {
        private readonly LicenseManager _licenseManager;
        private readonly ModelManager _modelManager;
        private ProfileSettings _profile;

        public ObservableCollection<MaskRuleExt> Models { get; private set; }

        public MaskDataCollectionVM(ObservableCollection<MaskRuleExt> models, ModelManager modelManager,
            ProfileSettings profile, LicenseManager licenseManager)
        {
            _modelManager = modelManager;
            _profile = profile;
            _licenseManager = licenseManager;

            Models = models;
            Models.ForEach(a => Add(new MaskDataVM(a, _modelManager, _profile, licenseManager)));
            Models.CollectionChanged += OnMaskDataCollectionChanged;
        }


        public void SetProfile(ProfileSettings profile)
        {
            _profile= profile;
            foreach (MaskDataVM maskDataVm in this)
            {
                maskDataVm.SetProfile(_profile);

            }
        }


        private void OnMaskDataCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Reset:
                    // After a Reset the handler unsubscribes, so later changes to Models are no
                    // longer mirrored here.
                    Clear();
                    Models.CollectionChanged -= OnMaskDataCollectionChanged;
                    break;

                case NotifyCollectionChangedAction.Add:
                    // Priority is treated as a 1-based position, so a new rule with Priority 3 is
                    // inserted at index 2. An index past Count makes Insert throw.
                    foreach (var a in args.NewItems.Cast<MaskRuleExt>()) Insert(a.Priority -1, new MaskDataVM(a, _modelManager, _profile, _licenseManager));
                    break;

                case NotifyCollectionChangedAction.Remove:
                    foreach (var oldItem in args.OldItems.Cast<MaskRuleExt>())
                    {
                        // Wrappers are matched by Equals on their model, and Single throws unless
                        // exactly one matches. Each removed wrapper is disposed so it detaches
                        // from the profile.
                        var a = this.Single(vm => vm.Model.Equals(oldItem));
                        Remove(a);
                        a.Dispose();
                    }

                    break;

                case NotifyCollectionChangedAction.Move:
                    Move(args.OldStartingIndex, args.NewStartingIndex);
                    break;
            }

            // This runs for every action, including Replace, which otherwise changes nothing here.
            UpdateCommands();
        }

        private void UpdateCommands()
        {
            foreach (var vm in this)
            {
                vm.UpCommand.RaiseCanExecuteChanged();
                vm.DownCommand.RaiseCanExecuteChanged();
            }
        }
    }
}

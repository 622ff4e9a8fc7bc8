using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Aura.CORE;
using Aura.CORE.Enums;

namespace Aura.Managers.Model
{
    /// <summary>
    /// Holds the parts on the plate and the editing mode (masks or whole models, layup rules),
    /// and reorders a part's masks. A part's masks are kept in priority order, priority 1 first.
    /// </summary>
    public class ModelManager : INotifyPropertyChanged
    {
        private MaskMode _mode = MaskMode.Full;
        private bool _isLayupMode;

        public ObservableCollection<EntityAssembly> Models { get; } = new ObservableCollection<EntityAssembly>();

        public MaskMode Mode
        {
            get { return _mode; }
            private set
            {
                _mode = value;
                OnPropertyChanged();
            }
        }

        public bool IsLayupMode
        {
            get { return _isLayupMode; }
            set
            {
                _isLayupMode = value;
                OnPropertyChanged();
            }
        }

        public void SetMode(MaskMode mode)
        {
            Mode = mode;
        }

        /// <summary>
        /// Swaps the mask with the one of the next higher priority (one lower number); a mask
        /// already at priority 1 stays.
        /// </summary>
        public void UpPriorityToMask(MaskRuleExt mask)
        {
            SwapPriority(mask, mask.Priority - 1);
        }

        /// <summary>
        /// Swaps the mask with the one of the next lower priority (one higher number); the last
        /// mask stays.
        /// </summary>
        public void DownPriorityToMask(MaskRuleExt mask)
        {
            SwapPriority(mask, mask.Priority + 1);
        }

        /// <summary>
        /// True when the mask has the highest priority number of its part, so it is the last one.
        /// </summary>
        public bool IsMaxPriority(MaskRuleExt mask)
        {
            var masks = GetMasksOf(mask);
            return masks == null || mask.Priority >= masks.Max(a => a.Priority);
        }

        private void SwapPriority(MaskRuleExt mask, int priority)
        {
            var masks = GetMasksOf(mask);
            var other = masks?.FirstOrDefault(a => a.Priority == priority);
            if (other == null)
                return;

            other.Priority = mask.Priority;
            mask.Priority = priority;
            masks.Move(masks.IndexOf(mask), masks.IndexOf(other));
        }

        private ObservableCollection<MaskRuleExt> GetMasksOf(MaskRuleExt mask)
        {
            return Models.FirstOrDefault(a => a.MaskRulesExt.Contains(mask))?.MaskRulesExt;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

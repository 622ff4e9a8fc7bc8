/*
 * Describes a switch from one extruder slot to another, together with the feeder type in use and a
 * force flag. The setters are private, so the values are fixed once the public constructor has
 * run.
 */
using Aura.Models.Enums;

namespace Aura.Engine.PostProcessor.Blocks
{
    public class ChangeExtruder : PPBlock
    {
        #region Private fields

        private int _oldSlotIndex;
        private int _newSlotIndex;
        private bool _forceSwitch;
        private FeederType _feederType;

        #endregion

        #region Public properties

        public int OldSlotIndex { get => _oldSlotIndex; private set => _oldSlotIndex = value; }
        public int NewSlotIndex { get => _newSlotIndex; private set => _newSlotIndex = value; }
        public bool ForceSwitch { get => _forceSwitch; private set => _forceSwitch = value; }
        public FeederType CurrentFeederType { get => _feederType; private set => _feederType = value; }

        #endregion

        #region ctor

        protected ChangeExtruder()
        {
        }

        /// <summary>
        /// The new slot comes first and the old slot third, and forceSwitch defaults to false.
        /// </summary>
        public ChangeExtruder(int newSlotIndex, FeederType feederType, int oldSlotIndex, bool forceSwitch = false)
        {
            OldSlotIndex = oldSlotIndex;
            NewSlotIndex = newSlotIndex;
            ForceSwitch = forceSwitch;
            CurrentFeederType = feederType;
        }

        #endregion

        #region Public functions

        /// <summary>
        /// Every switch counts as a fixed 4.5 seconds, whatever the slots or feeder type.
        /// </summary>
        public override double GetSeconds() => 4.5;

        #endregion
    }
}

/*
 * Chooses the extruder-coordinate string for a slot and feeder type by overriding a method of the
 * Marlin post-processor. The lookup goes by the slot's slicing type, then the feeder type, then
 * the slot index from 0 to 3, and each matching combination gets its own string from
 * StringCipher.hp. Any combination that matches nothing ends in an exception instead of a returned
 * value.
 */
using Aura.Engine.PostProcessor.Blocks;
using Aura.Engine.PostProcessor.PostProcessors;
using Aura.Models;
using Aura.Models.Entities.PrintData;
using Aura.Models.Enums;
using System;

namespace Aura.Engine.PostProcessor.PostProcessors
{
    /// <summary>
    /// Inherits everything from PostProcessorMarlin and changes only how extruder coordinates are
    /// chosen.
    /// </summary>
    public class PostProcessorNova : PostProcessorMarlin
    {
        /// <summary>
        /// Callers never receive null, because every unmatched path throws. For example, a PLASTIC
        /// slot with index 2 and a plastic feeder yields hp(38910), while the same slot with a
        /// fiber feeder throws.
        /// </summary>
        protected override string ExtruderCoordinate(SlotData slot, FeederType feederType)
        {
            // Null marks "no match yet" and is checked once after the switch.
            string result = null;
            // Slicing types other than PLASTIC and COMPOSITE match no case and go straight to the
            // throw.
            switch (slot.SlicingType)
            {
                case SlotSlicingType.PLASTIC:
                    // Two-color slicing (plastic slots) only maps the plastic feeder; a fiber feeder
                    // leaves the result null and throws.
                    if (feederType == FeederType.PLASTIC)
                    {
                        // Indexes outside 0 to 3 match no case and leave the result null.
                        switch (slot.Index)
                        {
                            case 0:
                                result = StringCipher.hp(38850);
                                break;
                            case 1:
                                result = StringCipher.hp(38908);
                                break;
                            case 2:
                                result = StringCipher.hp(38910);
                                break;
                            case 3:
                                result = StringCipher.hp(38904);
                                break;
                        }
                    }
                    break;
                // The same index maps to different strings per feeder: index 1 gives hp(38900) for
                // fiber but hp(38428) for plastic.
                case SlotSlicingType.COMPOSITE:
                    // Four-color slicing (composite slots): the fiber and plastic checks are
                    // independent ifs; a feeder type that is neither leaves the result null.
                    if (feederType == FeederType.FIBER)
                    {
                        switch (slot.Index)
                        {
                            case 0:
                                result = StringCipher.hp(38906);
                                break;
                            case 1:
                                result = StringCipher.hp(38900);
                                break;
                            case 2:
                                result = StringCipher.hp(38902);
                                break;
                            case 3:
                                result = StringCipher.hp(38896);
                                break;
                        }
                    }
                    if (feederType == FeederType.PLASTIC)
                    {
                        switch (slot.Index)
                        {
                            case 0:
                                result = StringCipher.hp(38898);
                                break;
                            case 1:
                                result = StringCipher.hp(38428);
                                break;
                            case 2:
                                result = StringCipher.hp(38551);
                                break;
                            case 3:
                                result = StringCipher.hp(38545);
                                break;
                        }
                    }
                    break;
            }
            // The message is formatted with the slot index, the slicing type and the feeder type,
            // in that order.
            if (result == null)
                throw new Exception(string.Format(StringCipher.hp(38547), slot.Index, slot.SlicingType, feederType));
            return result;
        }
    }
}

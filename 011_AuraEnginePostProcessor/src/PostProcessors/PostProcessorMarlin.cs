/*
 * Turns abstract print blocks into Marlin-style G-code text, with one override per block type that
 * returns the text for that block. Many overrides also read or change the shared _printerState:
 * the current slot, entity type, speed, tracked position and extruder coordinate mode. They also
 * change per-slot consumption counters, so the output of a block depends on the blocks before it.
 * ChangeExtruder picks the slot that Move and Travel use, CurrentEntityType tags later extrusion,
 * and SetExtruderMode decides whether extrusion words carry running totals or deltas.
 * ExtruderCoordinate maps a slot's slicing type and feeder to the axis letter that every
 * extrusion-writing override appends.
 */
using System;
using Aura.Engine.PostProcessor.Blocks;
using Aura.Engine.Util;
using Aura.Models.Entities.PrintData;
using Aura.Models.Enums;
using MSClipperLib;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Aura.Engine.PostProcessor.PostProcessors
{
    /// <summary>
    /// The marlin-specific post-processor.
    /// </summary>
    public class PostProcessorMarlin : PostProcessor
    {
        #region Add code blocks

        protected override string GetBlockCode(Acceleration block)
        {
            // Formatting uses the invariant culture, so decimal values keep a dot separator
            // whatever the machine locale is.
            return string.Format(CultureInfo.InvariantCulture, "M204 S{0}", block.Value);
        }

        protected override string GetBlockCode(BedHeatupFast block)
        {
            return string.Format(CultureInfo.InvariantCulture, "M190 S{0}", block.Temperature); // Fast wait
        }

        protected override string GetBlockCode(BedHeatupSlow block)
        {
            return string.Format(CultureInfo.InvariantCulture, "M140 S{0}", block.Temperature); // No wait
        }

        protected override string GetBlockCode(ChamberHeatupFast block)
        {
            // The chamber index goes in the T parameter, the same as in the non-waiting variant
            // below.
            return string.Format(CultureInfo.InvariantCulture, "M191 S{0} T{1}", block.Temperature, block.ChamberIndex); // Fast wait
        }

        protected override string GetBlockCode(ChamberHeatupSlow block)
        {
            // Only the non-waiting chamber command carries the heat-up speed, in H.
            return string.Format(CultureInfo.InvariantCulture, "M141 S{0} T{1} H{2}", block.Temperature, block.ChamberIndex, block.ChamberHeatupSpeed); // No wait
        }

        protected override string GetBlockCode(ChangeExtruder block)
        {
            // The slot is stored before any text is built, because Move and Travel look up their
            // slot through CurrentSlot rather than through a field of their own block.
            _printerState.CurrentSlot = block.NewSlotIndex;
            // Enum.GetName gives the member name, or null for an undefined value, which
            // string.Format then prints as nothing.
            var feederTypeName = Enum.GetName(typeof(FeederType), block.CurrentFeederType);

            // A forced switch writes M0 with the slot in S instead of a plain T tool change, and
            // both forms append the feeder name in U.
            if(block.ForceSwitch)
            {
                return string.Format(CultureInfo.InvariantCulture, "M0 S{0}  U{1}", block.NewSlotIndex, feederTypeName);
            }
            else
            {
                return string.Format(CultureInfo.InvariantCulture, "T{0}  U{1}", block.NewSlotIndex, feederTypeName);
            }
        }

        protected override string GetBlockCode(Comment block)
        {
            string str = string.Empty;
            // Each text entry becomes its own ';' line wrapped in newlines, for example entries
            // "a" and "b" give "\n;a\n\n;b\n". An empty Text list yields an empty string.
            foreach (string cont in block.Text)
                str += "\n;" +cont + "\n";
            return str;
        }

        protected override string GetBlockCode(CustomText block)
        {
            // Every trailing newline is removed before one is appended, so "G28\n\n" and "G28"
            // both come out as "G28\n".
            return block.Text.TrimEnd('\n') + "\n"; // Adding one new line to the end
        }

        protected override string GetBlockCode(Cut block)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("\n;End of Gcode"); // Add a comment
            // Unlike CustomText, the cut code is left with no trailing newline after trimming.
            sb.Append(block.Code.TrimEnd('\n'));
            return sb.ToString();
        }

        protected override string GetBlockCode(Delay block)
        {
            // TimeAmount is scaled by 1000 for the P value. The "#.##" format drops trailing
            // zeros, so 1.5 gives "G4 P1500", and a zero time leaves nothing after P.
            return string.Format(CultureInfo.InvariantCulture, "G4 P{0:#.##}", block.TimeAmount * 1000);
        }

        protected override string GetBlockCode(CurrentEntityType block)
        {
            // The entity type is stored for every type, even overhang micro infill and fiber
            // preparation, which emit only ";".
            // Later extrusion updates are tagged with it.
            _printerState.CurrentEntityType = block.EntityType;

            // BRIM and SKIRT share the SKIRT label. Any EntityType without a case here throws, so
            // a new entity type needs a case before it reaches this method.
            switch (block.EntityType)
            {
                case EntityType.BRIM:
                    return "\n;TYPE:SKIRT";
                case EntityType.SKIRT:
                    return "\n;TYPE:SKIRT";
                case EntityType.MICRO_INFILL_P:
                    return "\n;TYPE:MOVE_TRANSITION";
                case EntityType.SUPPORT_THICK:
                    return "\n;TYPE:SUPPORT_BASE";
                case EntityType.SUPPORT_INTERFACE:
                    return "\n;TYPE:SUPPORT_INTERFACE";
                case EntityType.SUPPORT_THIN:
                    return "\n;TYPE:SOLID_SUPPORT";
                case EntityType.INSET0:
                    return "\n;TYPE:WALL-OUTER";
                case EntityType.INFILL_CELLULAR_P:
                    return "\n;TYPE:FILL";
                case EntityType.INFILL_SOLID_P:
                    return "\n;TYPE:SOLID_FILL";
                case EntityType.INFILL_FIBER:
                    return "\n;TYPE:REINFORCE_FILL";
                case EntityType.OVERHANG_SOLID_INFILL:
                    return "\n;TYPE:CROWN";
                case EntityType.INSET_XP:
                    return "\n;TYPE:WALL-INNER_FILL";
                case EntityType.INSET_XF:
                    return "\n;TYPE:REINFORCE_CONTOUR";
                case EntityType.OVERHANG_MICRO_INFILL:
                    return ";";
                case EntityType.FIBER_PREPARATION:
                    return ";";
                case EntityType.WIPE_TOWER:
                    return "\n;TYPE:OOZE_SHIELD";
                default:
                    throw new Exception("Unknown entity type");
            }
        }

        protected override string GetBlockCode(Extrude block)
        {
            // Unlike Move and Retract, the speed is recorded without first comparing it to the
            // current value.
            _printerState.UpdateSpeed(block.Speed);

            SlotData slot = _printerState.GetSlotById(block.SlotIndex);

            // Counters are updated before formatting, so in Absolute mode the value written is the
            // running total that already includes this block's delta.
            slot.UpdatePlasticExtrusion(block.ExtrusionDeltaPlastic, _printerState.CurrentEntityType);
            slot.UpdateFiberExtrusion(block.ExtrusionDeltaFiber, _printerState.CurrentEntityType);

            StringBuilder sb = new StringBuilder();
            // For example, a speed of 40 gives "G1 F2400".
            sb.Append(string.Format(CultureInfo.InvariantCulture, "G1 F{0}", block.Speed * 60)); // Speed is measured in mm/min

            // On composite slots each feeder's axis is written only when its delta exceeds 0.0001
            // in magnitude, so a zero fiber delta writes no fiber word. Plastic slots always write
            // E, even for a zero delta. Other slicing types get only the feed rate.
            if (slot.SlicingType == SlotSlicingType.COMPOSITE)
            {
                if (Math.Abs(block.ExtrusionDeltaPlastic) > 0.0001)
                {
                    sb.Append(ExtruderCoordinate(slot, FeederType.PLASTIC));
                    switch (_printerState.ExtruderCoordinateMode)
                    {
                        //Absolute ExtrusionAmountPlastic
                        case CoordinateMode.Absolute:
                            sb.AddDigit(slot.Consumption.ExtrusionAmountPlastic, 5);
                            break;
                        //Relative ExtrusionAmountPlastic
                        case CoordinateMode.Relative:
                            sb.AddDigit(block.ExtrusionDeltaPlastic, 5);
                            break;
                    }
                }

                if (Math.Abs(block.ExtrusionDeltaFiber) > 0.0001)
                {
                    sb.Append(ExtruderCoordinate(slot, FeederType.FIBER));
                    switch (_printerState.ExtruderCoordinateMode)
                    {
                        case CoordinateMode.Absolute:
                            sb.AddDigit(slot.Consumption.ExtrusionAmountFiber, 5);
                            break;
                        case CoordinateMode.Relative:
                            sb.AddDigit(block.ExtrusionDeltaFiber, 5);
                            break;
                    }
                }
            }
            else if (slot.SlicingType == SlotSlicingType.PLASTIC)
            {
                sb.Append(ExtruderCoordinate(slot, FeederType.PLASTIC));
                switch (_printerState.ExtruderCoordinateMode)
                {
                    case CoordinateMode.Absolute:
                        sb.AddDigit(slot.Consumption.ExtrusionAmountPlastic, 5);
                        break;
                    case CoordinateMode.Relative:
                        sb.AddDigit(block.ExtrusionDeltaPlastic, 5);
                        break;
                }
            }

            sb.Append(" ; speed = ");
            sb.Append('\n');
            return sb.ToString();
        }

        protected override string GetBlockCode(ExtruderHeatupFast block)
        {
            var slot = _printerState.GetSlotById(block.SlotIndex);
            // T takes the Index of the slot resolved through GetSlotById, not the block's
            // SlotIndex directly.
            return string.Format(CultureInfo.InvariantCulture, "M109 S{0} T{1}", block.Temperature, slot.Index); // Fast wait
        }

        protected override string GetBlockCode(ExtruderHeatupSlow block)
        {
            var slot = _printerState.GetSlotById(block.SlotIndex);
            return string.Format(CultureInfo.InvariantCulture, "M104 S{0} T{1}", block.Temperature, slot.Index); // No wait
        }

        protected override string GetBlockCode(FanOn block)
        {
            var fan = _printerState.GetFanById(block.FanIndex);
            // The percent is scaled onto 0–255, where 100 gives 255. The S word is then read back
            // from fan.PowerPercent rather than from the block.
            fan.UpdateFanPercent(block.FanSpeedPercent * 255 / 100);
            return string.Format(CultureInfo.InvariantCulture, "M106 P{0} S{1}", fan.Index, fan.PowerPercent);
        }

        protected override string GetBlockCode(Home block)
        {
            // Only the tracked position is updated to the homing end point. The emitted G28 homes
            // all axes.
            _printerState.UpdatePosition(block.ToHome.EndPoint);
            return "G28";
        }

        protected override string GetBlockCode(CurrentLayer block)
        {
            // {1} is TotalTimeLeft and {0} is LayerNumber, so layer 12 with a value of 30 gives
            // "M117 Layer: 30:12 ..." and then a new line "M73 L12".
            return String.Format("M117 Layer: {1}:{0} ;(layers left:current layer) \nM73 L{0}", block.LayerNumber, block.TotalTimeLeft, block.LayerNumber);
        }

        protected override string GetBlockCode(CurrentMacroLayer block)
        {
            // L and D both format argument {0}, so macro layer 4 gives "M69 L4 D4". The "#.###"
            // format keeps at most three decimals.
            return String.Format("M69 L{0:#.###} D{0:#.###}", block.MacroLayerNumber);
        }

        protected override string GetBlockCode(LayersCount block)
        {
            // As with macro layers, the single count fills both L and D.
            return String.Format("M153 L{0:#.###} D{0:#.###}", block.Count);
        }

        protected override string GetBlockCode(Jerk block)
        {
            // One jerk value is written for both X and Y, and the returned line ends with its own
            // newline.
            var result = new StringBuilder();
            result.Append("M205");
            result.Append(" X");
            result.AddDigit(block.Value, 3);
            result.Append(" Y");
            result.AddDigit(block.Value, 3);
            result.Append("\n");

            return result.ToString();
        }

        protected override string GetBlockCode(Move block)
        {
            // The slot comes from CurrentSlot, which ChangeExtruder sets, so offsets and slicing
            // type follow the last tool change.
            var slot = _printerState.GetSlotById(_printerState.CurrentSlot);

            // Speed is stored only when it differs by more than 0.0001, which treats tiny float
            // differences as equal.
            if (Math.Abs(_printerState.Speed - block.RequiredSpeed) > 0.0001)
            { 
                _printerState.UpdateSpeed(block.RequiredSpeed);
            }

            // As in Extrude, consumption is updated before formatting so that absolute output
            // includes this move.
            slot.UpdatePlasticExtrusion(block.ExtrusionDeltaPlastic, _printerState.CurrentEntityType);
            slot.UpdateFiberExtrusion(block.ExtrusionDeltaFiber, _printerState.CurrentEntityType);

            var result = new StringBuilder();

            var pos = block.Segment.EndPoint;

            result.Append("G1");

            // End-point coordinates are divided by 1000 and the slot offset is subtracted. For
            // example, X=12345 with OffsetX 2 gives 10.345, and the truncated thousandths value
            // newX=10345 is compared with the tracked position to decide whether X is written at
            // all.
            var x = pos.X / 1000.0 - slot.OffsetX;
            var newX = (int)(x * 1000);
            if (newX != _printerState.Position.X)
            {
                result.Append(" X");
                result.AddDigit(x, 3);
                result.Append(" ");
            };

            var y = pos.Y / 1000.0 - slot.OffsetY;
            var newY = (int)(y * 1000);
            if (newY != _printerState.Position.Y)
            {
                result.Append(" Y");
                result.AddDigit(y, 3);
                result.Append(" ");
            };

            var z = pos.Z / 1000.0 - slot.OffsetZ;
            var newZ = (int)(z * 1000);
            if (newZ != _printerState.Position.Z)
            {
                // A Z change adds its own F2500 before the Z word, and the feed-rate word built
                // from RequiredSpeed is still appended later in the same line.
                result.Append(" F2500 Z");
                result.AddDigit(z, 3);
                result.Append(" ");
            }

            // Here composite feeders are written only for positive deltas, unlike Extrude's
            // magnitude test, so a negative delta changes the counters but writes no axis word.
            if (slot.SlicingType == SlotSlicingType.COMPOSITE) 
            {
                if (block.ExtrusionDeltaPlastic > 0)
                {
                    result.Append(ExtruderCoordinate(slot, FeederType.PLASTIC));
                    switch (_printerState.ExtruderCoordinateMode)
                    {
                        case CoordinateMode.Absolute:
                            result.AddDigit(slot.Consumption.ExtrusionAmountPlastic, 5);
                            break;
                        case CoordinateMode.Relative:
                            result.AddDigit(block.ExtrusionDeltaPlastic, 5);
                            break;
                    }
                    result.Append(" ");
                }
                if (block.ExtrusionDeltaFiber > 0)
                {
                    result.Append(ExtruderCoordinate(slot, FeederType.FIBER));
                    switch (_printerState.ExtruderCoordinateMode)
                    {
                        case CoordinateMode.Absolute:
                            result.AddDigit(slot.Consumption.ExtrusionAmountFiber, 5);
                            break;
                        case CoordinateMode.Relative:
                            result.AddDigit(block.ExtrusionDeltaFiber, 5);
                            break;
                    }
                    result.Append(" ");
                }
            }
            else if (slot.SlicingType == SlotSlicingType.PLASTIC) 
            {
                result.Append(ExtruderCoordinate(slot, FeederType.PLASTIC));
                switch (_printerState.ExtruderCoordinateMode)
                {
                    case CoordinateMode.Absolute:
                        result.AddDigit(slot.Consumption.ExtrusionAmountPlastic, 5);
                        break;
                    case CoordinateMode.Relative:
                        result.AddDigit(block.ExtrusionDeltaPlastic, 5);
                        break;
                }
                result.Append(" ");
            }

            // The test uses the raw end point, while the stored point is the offset, truncated one
            // built above, which later Move and Travel blocks compare against.
            if (_printerState.Position != block.Segment.EndPoint)
            {
                _printerState.UpdatePosition(new IntPoint(newX, newY, newZ));
            }

            result.Append("F");
            // The feed rate is cast to int after multiplying by 60, so 33.3 gives 1998.
            result.AddDigit((int)(block.RequiredSpeed * 60), 3);
            result.Append("\n");
            return result.ToString();
        }

        protected override string GetBlockCode(Parking block)
        {
            var result = new StringBuilder();

            // Parking writes no G-code for this firmware.
            result.Append("");

            return result.ToString();
        }

        protected override string GetBlockCode(Unparking block)
        {
            var result = new StringBuilder();

            // Unparking also writes nothing.
            result.Append("");

            return result.ToString();
        }

        protected override string GetBlockCode(EndReinforcedPolygon block)
        {
            return "; ReinforcedPolygonEnd\n";
        }

        protected override string GetBlockCode(StartReinforcedPolygon block)
        {
            // The invariant culture keeps the length's decimal separator a dot.
            return "; ReinforcedPolygonStart: PolygonLength: " + block.PolygonLength.ToString(CultureInfo.InvariantCulture) + "\n";
        }

        protected override string GetBlockCode(ResetExtrusion block)
        {
            // The reset applies only in Absolute mode. It switches to relative with M83, zeroes
            // the axis with G92 and returns to M82, giving for example "M83 \nG92 E0 \nM82\n". In
            // Relative mode, or when no branch matches, it returns empty and the counters are left
            // unchanged.
            if (_printerState.ExtruderCoordinateMode == CoordinateMode.Absolute)
            {
                SlotData slot = _printerState.GetSlotById(block.SlotIndex);

                if (slot.SlicingType == SlotSlicingType.COMPOSITE)
                {
                    if (block.FeederType == FeederType.PLASTIC)
                    {
                        slot.ResetPlasticExtrusion();
                        // The counter is zeroed in step with G92, so the next absolute extrusion
                        // value starts again from this block's delta.
                        return "M83 \n" + "G92" + ExtruderCoordinate(slot, FeederType.PLASTIC) + "0 \nM82\n";
                    }
                    if (block.FeederType == FeederType.FIBER)
                    {
                        slot.ResetFiberExtrusion();
                        return "M83 \n" + "G92" + ExtruderCoordinate(slot, FeederType.FIBER) + "0 \nM82\n";
                    }
                }
                else if (slot.SlicingType == SlotSlicingType.PLASTIC)
                {
                    slot.ResetPlasticExtrusion();
                    return "M83 \n" + "G92" + ExtruderCoordinate(slot, FeederType.PLASTIC) + "0 \nM82\n";
                }
            }

            return "";
        }

        protected override string GetBlockCode(Retract block)
        {
            // The slot comes from the block's SlotIndex, not from CurrentSlot as Move and Travel
            // use.
            var slot = _printerState.GetSlotById(block.SlotIndex);
            
            if (Math.Abs(_printerState.Speed - block.Speed) > 0.0001)
            {
                _printerState.UpdateSpeed(block.Speed);
            }
            
            // The retract delta is subtracted from the plastic counter before the sign check
            // below, so a non-positive delta still reaches the counter even though no text is
            // emitted.
            slot.UpdatePlasticExtrusion(-block.RetractDelta, _printerState.CurrentEntityType);

            var result = new StringBuilder();

            if(block.RetractDelta <= 0)
            {
                return String.Empty;
            }

            // Plastic and composite slots both retract only the plastic axis. Other slicing types
            // produce just the trailing comment text.
            switch (slot.SlicingType)
            {
                case SlotSlicingType.PLASTIC:
                case SlotSlicingType.COMPOSITE:
                    result.Append("G1");
                    result.Append(" F");
                    result.AddDigit((double)(block.Speed * 60), 3);
                    result.Append(ExtruderCoordinate(slot, FeederType.PLASTIC));

                    switch (_printerState.ExtruderCoordinateMode)
                    {
                        case CoordinateMode.Absolute:
                            result.AddDigit(slot.Consumption.ExtrusionAmountPlastic, 5);
                            break;
                        case CoordinateMode.Relative:
                            // In relative mode the word is the negated delta, so a retract of 0.8
                            // writes -0.8.
                            result.AddDigit(-block.RetractDelta, 5);
                            break;
                    }
                    break;
            }

            result.Append(" ; speed = ");
            result.Append("\n");
            return result.ToString();
        }

        protected override string GetBlockCode(SetExtruderMode block)
        {
            // The mode is stored before the switch, so it is already in the state when an
            // unrecognized value throws.
            _printerState.ExtruderCoordinateMode = block.Mode;

            switch(block.Mode)
            {
                case CoordinateMode.Absolute: return "M82";
                case CoordinateMode.Relative: return "M83";
                default: throw new Exception("Coordinate mode not recognized in PostProcessorMarlin");
            }
        }

        protected override string GetBlockCode(SetAbsolutePositioning block)
        {
            return "G90";
        }

        protected override string GetBlockCode(SetUnitsToMM block)
        {
            return "G21";
        }

        protected override string GetBlockCode(SynchronizeMotions block)
        {
            return "M400";
        }

        protected override string GetBlockCode(Travel block)
        {
            // Travel leaves the extrusion counters alone, and the same offset and truncation logic
            // as Move decides which axes appear.
            var slot = _printerState.GetSlotById(_printerState.CurrentSlot);

            if (Math.Abs(_printerState.Speed - block.RequiredSpeed) > 0.0001) //(a != b) <==> (Math.Abs(a - b) > *''Error margin''*)
            { 
                _printerState.UpdateSpeed(block.RequiredSpeed);
            }
            
            var result = new StringBuilder();

            var pos = block.Segment.EndPoint;

            result.Append("G1");

            var x = pos.X / 1000.0 - slot.OffsetX;
            var newX = (int)(x * 1000);
            if (newX != _printerState.Position.X)
            {
                result.Append(" X");
                result.AddDigit(x, 3);
                result.Append(" ");
            };

            var y = pos.Y / 1000.0 - slot.OffsetY;
            var newY = (int)(y * 1000);
            if (newY != _printerState.Position.Y)
            {
                result.Append(" Y");
                result.AddDigit(y, 3);
                result.Append(" ");
            };

            var z = pos.Z / 1000.0 - slot.OffsetZ;
            var newZ = (int)(z * 1000);
            if (newZ != _printerState.Position.Z)
            {
                result.Append(" F2500 Z");
                result.AddDigit(z, 3);
                result.Append(" ");
            }

            result.Append("F");
            result.AddDigit((int)(block.RequiredSpeed * 60), 3);
            result.Append(" ; TRAVEL\n");
            // Unlike Move, the tracked position is updated on every travel, using the offset,
            // truncated coordinates.
            _printerState.UpdatePosition(new IntPoint(newX, newY, newZ));

            return result.ToString();
        }
        #endregion
        
        #region Supplementary

        protected override string ExtruderCoordinate(SlotData slot, FeederType feederType)
        {
            // Null means no axis letter matched, which triggers the exception below.
            string coordinate = null;

            // Plastic slots map only the plastic feeder to " E". Composite slots map plastic to "
            // E" and fiber to " F", and the leading space lets callers append the word directly.
            // Every other combination throws.
            switch (slot.SlicingType)
            {
                case SlotSlicingType.PLASTIC:
                    if (feederType != FeederType.PLASTIC)
                        break;
                    coordinate = " E";
                    break;
                case SlotSlicingType.COMPOSITE:
                    // For a composite slot's fiber feeder the letter is set here, and the next
                    // check then exits the switch so the value is kept.
                    if (feederType == FeederType.FIBER)
                    {
                        coordinate = " F";
                    }
                    if (feederType != FeederType.PLASTIC)
                    {
                        break;
                    }
                    coordinate = " E";
                    break;
            }

            if (coordinate == null)
            {
                throw new Exception(
                    string.Format(
                        "Cannot find extruder axis for slot #{0} of slicing type {1} (trying to get data for feeder {2})",
                        slot.Index, slot.SlicingType, feederType)
                );
            }
            return coordinate;
        }
        #endregion
    }
}

/*
 * Turns slicer blocks into PRoM firmware text, with one overridden GetBlockCode per block type,
 * each returning CRLF-terminated lines or an empty string. The shared _printerState carries the
 * current slot, entity type, speed, position and extruder coordinate mode from one call to the
 * next, so blocks must arrive in print order. ChangeExtruder sets the slot that Move and Travel
 * use, CurrentEntityType tags later extrusion, and SetExtruderMode decides whether extruder words
 * carry running totals or deltas. Motion blocks subtract the slot offsets, skip unchanged axes and
 * first ask GetExtrusionResetCode whether a counter is about to wrap, prepending a G92 when it is.
 */
using Aura.Engine.PostProcessor.Blocks;
using Aura.Engine.Util;
using Aura.Models.Entities.PrintData;
using Aura.Models.Enums;
using MSClipperLib;
using System;
using System.Globalization;
using System.Text;

namespace Aura.Engine.PostProcessor.PostProcessors
{
	/// <summary>
	/// Post-processor for PRoM firmware
	/// </summary>
	public class PostProcessorProm : PostProcessor
	{
		/// <summary>
		/// Period used by HasIntegerChanged: when the whole-number part of a slot's extrusion
		/// counter would drop after taking this modulus, a G92 reset is written before the move.
		/// </summary>
		private const int ExtrusionWrap = 100000;

		/// <summary>
		/// The fast and slow chamber blocks produce the same "CH:" line, so the firmware receives
		/// no hint of the heat-up mode.
		/// </summary>
		protected override string GetBlockCode(ChamberHeatupFast block)
		{
			return string.Format(CultureInfo.InvariantCulture, $"CH:{block.Temperature},c\r\n");
		}

		protected override string GetBlockCode(ChamberHeatupSlow block)
		{
			return string.Format(CultureInfo.InvariantCulture, $"CH:{block.Temperature},c\r\n");
		}

		/// <summary>
		/// Both bed heat-up variants write the same "B:" line with the target temperature.
		/// </summary>
		protected override string GetBlockCode(BedHeatupFast block)
		{
			return string.Format(CultureInfo.InvariantCulture, $"B:{block.Temperature}\r\n");
		}

		protected override string GetBlockCode(BedHeatupSlow block)
		{
			return string.Format(CultureInfo.InvariantCulture, $"B:{block.Temperature}\r\n");
		}

		protected override string GetBlockCode(ChangeExtruder block)
		{
			// CurrentSlot is stored before any output, because Move and Travel read it later to
			// pick the offsets and the extruder letter.
			this._printerState.CurrentSlot = block.NewSlotIndex;
			var extruderIndex = this._printerState.GetSlotById(block.NewSlotIndex).Index + 1;
			var feeder = Enum.GetName(typeof(FeederType), block.CurrentFeederType);

			// T{0}:{1}
			// Where {0} is the extruder number (1 based index), and {1} is the feeder type (plastic, fiber)
			return string.Format(CultureInfo.InvariantCulture, "T{0}:{1}\r\n", extruderIndex, feeder);
		}

		protected override string GetBlockCode(Comment block)
		{
			// Each entry of Text becomes its own ";"-prefixed line. An empty Text returns an empty
			// string, so nothing is written.
			var comments = string.Empty;

			foreach (var c in block.Text)
			{
				comments += ";" + c + "\r\n";
			}

			return comments;
		}

		protected override string GetBlockCode(CustomText block)
		{
			// All trailing CR and LF characters are stripped and exactly one CRLF is added back,
			// so "abc\r\n\r\n" becomes "abc\r\n" and an empty text becomes a bare line break.
			return block.Text.TrimEnd("\r\n".ToCharArray()) + "\r\n";
		}

		protected override string GetBlockCode(Cut block)
		{
			var sb = new StringBuilder();
			sb.AppendLine(";--CUT--");
			// No final line break is added here: GetCode ends every block's text with one.
			sb.Append(block.Code.TrimEnd("\r\n".ToCharArray()));
			return sb.ToString();
		}

		protected override string GetBlockCode(CurrentEntityType block)
		{
			// The type is stored before the mapping below, so even the types that write nothing
			// still reach the consumption updates in later Move, Extrude and Retract blocks. An
			// unlisted type throws after this assignment has already been made.
			this._printerState.CurrentEntityType = block.EntityType;

			// Specific entities
			if (block.EntityType == EntityType.BRIM)
			{
				return ";TYPE:BRIM\r\n";
			}
			if (block.EntityType == EntityType.SUPPORT_THICK)
			{
				return ";TYPE:SUPPORT\r\n";
			}
			if (block.EntityType == EntityType.SUPPORT_INTERFACE)
			{
				return ";TYPE:SUPPORT-INTERFACE\r\n";
			}
			if (block.EntityType == EntityType.SKIRT)
			{
				return ";TYPE:SKIRT\r\n";
			}

			if (block.EntityType == EntityType.WIPE_TOWER)
			{
				// These types switch the state but add no marker line to the output.
				return "";
			}
			if (block.EntityType == EntityType.OVERHANG_SOLID_INFILL)
			{
				return "";
			}

			if (block.EntityType == EntityType.FIBER_PREPARATION)
			{
				return "";
			}
			if (block.EntityType == EntityType.MICRO_INFILL_P)
			{
				return "";
			}
			if (block.EntityType == EntityType.INSET0)
			{
				// Only the outer wall gets WALL-OUTER; both inner inset types share WALL-INNER,
				// and both cellular plastic and fiber infill map to FILL.
				return ";TYPE:WALL-OUTER\r\n";
			}
			if (block.EntityType == EntityType.INSET_XP)
			{
				return ";TYPE:WALL-INNER\r\n";
			}
			if (block.EntityType == EntityType.INSET_XF)
			{
				return ";TYPE:WALL-INNER\r\n";
			}
			if (block.EntityType == EntityType.INFILL_CELLULAR_P)
			{
				return ";TYPE:FILL\r\n";
			}
			if (block.EntityType == EntityType.INFILL_FIBER)
			{
				return ";TYPE:FILL\r\n";
			}

			if (block.EntityType == EntityType.INFILL_SOLID_P)
			{
				return "";
			}
			if (block.EntityType == EntityType.SUPPORT_THIN)
			{
				return "";
			}
			if (block.EntityType == EntityType.OVERHANG_MICRO_INFILL)
			{
				return "";
			}

			throw new Exception("Unknown entity type");
		}

		protected override string GetBlockCode(Delay block)
		{
			// The delay value is written with the invariant culture, so a fractional amount always
			// uses a dot.
			return string.Format(CultureInfo.InvariantCulture, "D:{0}\r\n", block.TimeAmount);
		}

		protected override string GetBlockCode(Extrude block)
		{
			// The slot comes from the block itself, not from CurrentSlot as in Move and Travel.
			var SlotData = this._printerState.GetSlotById(block.SlotIndex);

			// The wrap check runs on the counters before this block's deltas are added; if it
			// fires, the counter is reset first and the absolute value written below counts from
			// that reset.
			var ext = GetExtrusionResetCode(SlotData, block.ExtrusionDeltaPlastic, block.ExtrusionDeltaFiber);

			this._printerState.UpdateSpeed(block.Speed);

			SlotData.UpdatePlasticExtrusion(block.ExtrusionDeltaPlastic, this._printerState.CurrentEntityType);
			SlotData.UpdateFiberExtrusion(block.ExtrusionDeltaFiber, this._printerState.CurrentEntityType);

			var sb = new StringBuilder();
			sb.Append(ext);
			// Speed is multiplied by 60 to turn a per-second value into per-minute, so 25 becomes
			// F1500. The extruder words follow on the same G1 line.
			sb.Append(string.Format(CultureInfo.InvariantCulture, "G1 F{0}", block.Speed * 60));

			// An extruder word appears only when its delta is above 0.0001 in size, either sign.
			// With Absolute mode the slot's running total is written, with Relative the delta, and
			// with any other mode only the axis letter.
			if (Math.Abs(block.ExtrusionDeltaPlastic) > 0.0001)
			{
				sb.Append(" " + ExtruderCoordinate(SlotData, FeederType.PLASTIC) + "");
				if (this._printerState.ExtruderCoordinateMode == CoordinateMode.Absolute)
				{
					sb.AddDigit(SlotData.Consumption.ExtrusionAmountPlastic, 5);
				}
				else if (this._printerState.ExtruderCoordinateMode == CoordinateMode.Relative)
				{
					sb.AddDigit(block.ExtrusionDeltaPlastic, 5);
				}
			}

			if (Math.Abs(block.ExtrusionDeltaFiber) > 0.0001)
			{
				sb.Append(" " + ExtruderCoordinate(SlotData, FeederType.FIBER) + "");
				if (this._printerState.ExtruderCoordinateMode == CoordinateMode.Absolute)
				{
					sb.AddDigit(SlotData.Consumption.ExtrusionAmountFiber, 5);
				}
				else if (this._printerState.ExtruderCoordinateMode == CoordinateMode.Relative)
				{
					sb.AddDigit(block.ExtrusionDeltaFiber, 5);
				}
			}

			sb.Append("\r\n");

			return sb.ToString();
		}

		protected override string GetBlockCode(ExtruderHeatupFast block)
		{
			var SlotData = this._printerState.GetSlotById(block.SlotIndex);
			// The heater address depends on the slot index: index 0 gives e150 and index 2 gives
			// e156. The slow variant below uses the next number, e151 and e157.
			return string.Format(CultureInfo.InvariantCulture, $"T:e{150 + (3 * SlotData.Index)},{block.Temperature}\r\n");
		}

		protected override string GetBlockCode(ExtruderHeatupSlow block)
		{
			var SlotData = this._printerState.GetSlotById(block.SlotIndex);
			return string.Format(CultureInfo.InvariantCulture, $"T:e{151 + (3 * SlotData.Index)},{block.Temperature}\r\n");
		}

		protected override string GetBlockCode(FanOn block)
		{
			var fan = this._printerState.GetFanById(block.FanIndex);
			// A 0-100 request is scaled to 0-255 with integer arithmetic before being passed to
			// the fan state, so 50 gives 127.
			fan.UpdateFanPercent(block.FanSpeedPercent * 255 / 100);
			return string.Format(CultureInfo.InvariantCulture, $"FM:{fan.Index},{fan.PowerPercent}\r\n");
		}

		protected override string GetBlockCode(Home block)
		{
			// Only the tracked position changes here: the firmware receives a comment marker and
			// no motion command.
			this._printerState.UpdatePosition(block.ToHome.EndPoint);
			return ";HOME\r\n";
		}

		protected override string GetBlockCode(CurrentLayer block)
		{
			// Each layer change writes two comment lines carrying the same number.
			return string.Format(";AURA_LAYER_CHANGE({0})\r\n;LAYER:{0}\r\n", block.LayerNumber);
		}

		protected override string GetBlockCode(CurrentMacroLayer block)
		{
			return string.Format(";AURA_MACRO_LAYER_CHANGE({0})\r\n;MACRO_LAYER:{0}\r\n", block.MacroLayerNumber);
		}

		protected override string GetBlockCode(LayersCount block)
		{
			return string.Format(";AURA_LAYERS_COUNT:{0}\r\n", block.Count);
		}

		protected override string GetBlockCode(Move block)
		{
			// The slot comes from CurrentSlot, so a Move before any ChangeExtruder uses whatever
			// slot the state starts with.
			var SlotData = this._printerState.GetSlotById(this._printerState.CurrentSlot);

			var ext = GetExtrusionResetCode(SlotData, block.ExtrusionDeltaPlastic, block.ExtrusionDeltaFiber);

			// Check if it is needed to update the speed
			if (Math.Abs(this._printerState.Speed - block.RequiredSpeed) > 0.0001)
			{
				this._printerState.UpdateSpeed(block.RequiredSpeed);
			}

			SlotData.UpdatePlasticExtrusion(block.ExtrusionDeltaPlastic, this._printerState.CurrentEntityType);
			SlotData.UpdateFiberExtrusion(block.ExtrusionDeltaFiber, this._printerState.CurrentEntityType);

			//This post-processor was updated on 2019-01-24 to use explicit State position 
			//instead of using object previous position.
			//reason is to avoid wrong or missing positioning in advanced slicing
			//(ideally, slicing should be fixed to always load or restore position when required)

			var sb = new StringBuilder();
			sb.Append(ext);

			var p = block.Segment.EndPoint;
			// Segment coordinates are integer thousandths; dividing by 1000 gives units to which
			// the slot offset applies. For p.X 12345 and OffsetX 2 the written value is 10.345.
			double pX = (p.X / 1000d) - SlotData.OffsetX;
			double pY = (p.Y / 1000d) - SlotData.OffsetY;
			double pZ = (p.Z / 1000d) - SlotData.OffsetZ;

			//Update X-Y-Z Position
			sb.Append("G1 ");
			// Axes are compared as truncated thousandths against the tracked position, and only
			// changed axes are written. The truncated values are kept for the position update at
			// the end.
			var xx = (int)(pX * 1000);
			if (xx != this._printerState.Position.X)
			{
				sb.Append("X");
				sb.AddDigit(pX, 3);
				sb.Append(" ");
			}

			var yy = (int)(pY * 1000);
			if (yy != this._printerState.Position.Y)
			{
				sb.Append("Y");
				sb.AddDigit(pY, 3);
				sb.Append(" ");
			}

			var zz = (int)(pZ * 1000);
			if (zz != this._printerState.Position.Z)
			{
				sb.Append("Z");
				sb.AddDigit(pZ, 3);
				sb.Append(" ");
			}

			// Unlike Extrude, only positive deltas add an extruder word here, so a zero or
			// negative delta leaves the line as pure motion.
			if (block.ExtrusionDeltaPlastic > 0)
			{
				sb.Append(ExtruderCoordinate(SlotData, FeederType.PLASTIC) + "");
				if (this._printerState.ExtruderCoordinateMode == CoordinateMode.Absolute)
				{
					sb.AddDigit(SlotData.Consumption.ExtrusionAmountPlastic, 5);
				}
				else if (this._printerState.ExtruderCoordinateMode == CoordinateMode.Relative)
				{
					sb.AddDigit(block.ExtrusionDeltaPlastic, 5);
				}
				sb.Append(" ");
			}

			if (block.ExtrusionDeltaFiber > 0)
			{
				sb.Append(ExtruderCoordinate(SlotData, FeederType.FIBER) + "");
				if (this._printerState.ExtruderCoordinateMode == CoordinateMode.Absolute)
				{
					sb.AddDigit(SlotData.Consumption.ExtrusionAmountFiber, 5);
				}
				else if (this._printerState.ExtruderCoordinateMode == CoordinateMode.Relative)
				{
					sb.AddDigit(block.ExtrusionDeltaFiber, 5);
				}
				sb.Append(" ");
			}

			sb.Append("F");
			// Speed times 60, truncated to an integer: a RequiredSpeed of 25.7 gives 1542.
			sb.AddDigit((int)(block.RequiredSpeed * 60), 3);
			sb.Append("\r\n");

			// The stored position is replaced with the offset-corrected truncated point only when
			// it differs from the raw segment end point.
			if (this._printerState.Position != block.Segment.EndPoint)
			{
				//block is read from layer directly and has incorrect position
				//cancel update position done by state machine and copy end-point
				this._printerState.UpdatePosition(new IntPoint(xx, yy, zz));
			}

			return sb.ToString();
		}

		protected override string GetBlockCode(ResetExtrusion block)
		{
			// In relative mode nothing is reset and no line is written. A slot whose slicing type
			// is neither COMPOSITE nor PLASTIC resets no counter but still emits G92.
			if (this._printerState.ExtruderCoordinateMode == CoordinateMode.Absolute)
			{
				var slot = this._printerState.GetSlotById(block.SlotIndex);

				if (slot.SlicingType == SlotSlicingType.COMPOSITE)
				{
					if (block.FeederType == FeederType.PLASTIC)
					{
						slot.ResetPlasticExtrusion();
					}
					else if (block.FeederType == FeederType.FIBER)
					{
						slot.ResetFiberExtrusion();
					}
				}
				else if (slot.SlicingType == SlotSlicingType.PLASTIC)
				{
					slot.ResetPlasticExtrusion();
				}

				return GenerateResetExtrusionCode(slot, block.FeederType);
			}

			return "";
		}

		protected override string GetBlockCode(Retract block)
		{
			// The slot comes from the block, not from CurrentSlot.
			var slot = _printerState.GetSlotById(block.SlotIndex);

			// Check state and update Speed if needed
			if (Math.Abs(this._printerState.Speed - block.Speed) > 0.0001)
			{
				this._printerState.UpdateSpeed(block.Speed);
			}

			// The retract amount is taken from the plastic counter whatever its sign, even when no
			// line is written below.
			var extrusionUpdate = -block.RetractDelta;
			slot.UpdatePlasticExtrusion(extrusionUpdate, this._printerState.CurrentEntityType);

			var sb = new StringBuilder();

			// A zero or negative RetractDelta returns an empty string. Otherwise a G1 with speed
			// times 60 and the plastic word is written: the new running total in Absolute mode,
			// the negated delta in Relative mode.
			if (block.RetractDelta > 0)
			{
				sb.Append("G1 F");
				sb.AddDigit(block.Speed * 60, 3);

				sb.Append(" " + ExtruderCoordinate(slot, FeederType.PLASTIC) + "");
				if (this._printerState.ExtruderCoordinateMode == CoordinateMode.Absolute)
				{
					sb.AddDigit(slot.Consumption.ExtrusionAmountPlastic, 5);
				}
				else if (this._printerState.ExtruderCoordinateMode == CoordinateMode.Relative)
				{
					sb.AddDigit(-block.RetractDelta, 5);
				}

				sb.Append("\r\n");
			}

			return sb.ToString();
		}

		protected override string GetBlockCode(SetExtruderMode block)
		{
			// The mode is stored before the check, so an unknown mode is kept in the state even
			// though the call throws. The M82 and M83 markers are written only as comments; the
			// stored mode decides how extruder words are written.
			this._printerState.ExtruderCoordinateMode = block.Mode;

			if (block.Mode == CoordinateMode.Absolute)
			{
				return ";M82\r\n";
			}
			else if (block.Mode == CoordinateMode.Relative)
			{
				return ";M83\r\n";
			}
			else
			{
				throw new Exception("Unknown Extruder Movement Mode");
			}
		}

		protected override string GetBlockCode(SetAbsolutePositioning block)
		{
			// Absolute positioning and motion synchronisation are written only as comment lines.
			return ";G90\r\n";
		}

		protected override string GetBlockCode(SynchronizeMotions block)
		{
			return ";M400\r\n";
		}

		protected override string GetBlockCode(Travel block)
		{
			// Travel writes no extruder words and leaves the extrusion counters alone, so no wrap
			// reset is needed.
			var SlotData = this._printerState.GetSlotById(this._printerState.CurrentSlot);

			// Check if it is needed to update the speed
			if (Math.Abs(this._printerState.Speed - block.RequiredSpeed) > 0.0001)
			{
				this._printerState.UpdateSpeed(block.RequiredSpeed);
			}

			var sb = new StringBuilder();

			var p = block.Segment.EndPoint;
			sb.Append("G0 ");

			double pX = (p.X / 1000d) - SlotData.OffsetX;
			double pY = (p.Y / 1000d) - SlotData.OffsetY;
			double pZ = (p.Z / 1000d) - SlotData.OffsetZ;

			// Axis skipping follows the same truncated-thousandths comparison as Move.
			if ((int)(pX * 1000) != this._printerState.Position.X)
			{
				sb.Append("X");
				sb.AddDigit(pX, 3);
				sb.Append(" ");
			}
			if ((int)(pY * 1000) != this._printerState.Position.Y)
			{
				sb.Append("Y");
				sb.AddDigit(pY, 3);
				sb.Append(" ");
			}
			if ((int)(pZ * 1000) != this._printerState.Position.Z)
			{
				sb.Append("Z");
				sb.AddDigit(pZ, 3);
				sb.Append(" ");
			}

			sb.Append("F");
			sb.AddDigit((int)(block.RequiredSpeed * 60), 3);
			sb.Append("\r\n");

			// Unlike Move, the tracked position is always overwritten with the offset-corrected
			// point after a travel.
			this._printerState.UpdatePosition(new IntPoint(pX * 1000, pY * 1000, pZ * 1000));

			return sb.ToString();
		}

		/// <summary>
		/// Used internally to obtain the code that specifies the
		/// extruder number
		/// </summary>
		/// <param name="slot"></param>
		/// <param name="feederType"></param>
		/// <returns></returns>
		protected override string ExtruderCoordinate(SlotData slot, FeederType feederType)
		{
			// The letter depends only on the slot index and feeder: index 0 plastic is E, index 1
			// is E or F, index 2 plastic is G, index 3 is H or I. Any other pairing, such as fiber
			// on index 0 or any index above 3, leaves coord null and throws.
			var extruderIndex = slot.Index;
			string coord = null;

			switch (extruderIndex)
			{
				case 0:
					if (feederType == FeederType.PLASTIC)
					{
						coord = "E";
					}
					break;
				case 1:
					if (feederType == FeederType.PLASTIC)
					{
						coord = "E";
					}
					if (feederType == FeederType.FIBER)
					{
						coord = "F";
					}
					break;
				case 2:
					if (feederType == FeederType.PLASTIC)
					{
						coord = "G";
					}
					break;
				case 3:
					if (feederType == FeederType.PLASTIC)
					{
						coord = "H";
					}
					if (feederType == FeederType.FIBER)
					{
						coord = "I";
					}

					break;
			}

			if (coord == null)
			{
				throw new Exception(string.Format(
					"Cannot assign Coordinate for Extruder Index {0}, Slot Slicing Type {1} and FeederType {2}",
					slot.Index, slot.SlicingType, feederType));
			}

			return coord;
		}

		/// <summary>
		/// Create the code for updating the given feed's extruded amount
		/// </summary>
		/// <param name="slot"></param>
		/// <param name="feeder"></param>
		/// <returns></returns>
		private string GenerateResetExtrusionCode(SlotData slot, FeederType feeder)
		{
			// For a slot at index 3 with the fiber feeder this yields "G92 I0".
			return "G92 " + ExtruderCoordinate(slot, feeder) + "0\r\n";
		}

		/// <summary>
		/// Calculates the extrusion code given the slot consumption and extrusion amounts
		/// </summary>
		/// <param name="slot"></param>
		/// <param name="extrusionPlastic"></param>
		/// <param name="extrusionFiber"></param>
		/// <returns></returns>
		private string GetExtrusionResetCode(SlotData slot, double extrusionPlastic, double extrusionFiber)
		{
			// Plastic is checked before fiber, so when both would wrap, both G92 lines are written
			// in that order. When neither wraps, the empty string adds nothing to the caller's
			// output.
			var resetCode = "";

			if (HasIntegerChanged(slot.Consumption.ExtrusionAmountPlastic, extrusionPlastic))
			{
				resetCode += GenerateResetExtrusionCode(slot, FeederType.PLASTIC);
				slot.ResetPlasticExtrusion();
			}

			if (HasIntegerChanged(slot.Consumption.ExtrusionAmountFiber, extrusionFiber))
			{
				resetCode += GenerateResetExtrusionCode(slot, FeederType.FIBER);
				slot.ResetFiberExtrusion();
			}

			return resetCode;
		}

		/// <summary>
		/// Determines if 2 extrusion values show different integer numbers
		/// This is used for the marlin extruder "reset" command
		/// </summary>
		/// <param name="extrusionAmount"></param>
		/// <param name="extrusionDelta"></param>
		/// <returns></returns>
		private static bool HasIntegerChanged(double extrusionAmount, double extrusionDelta)
		{
			// Worked numbers with ExtrusionWrap = 100000: amount 99999.5 plus delta 1 gives (int)100000.5 %
			// ExtrusionWrap = 0, below 99999, so a reset is due. Amount 5.2 plus delta 3 gives 8, above 5, so
			// no reset. A negative delta that crosses a whole number downward (5.2 minus 0.5 gives
			// 4) also reports a change.
			var extrusionInt = (int)extrusionAmount % ExtrusionWrap;
			// A positive delta that stays below the next multiple of ExtrusionWrap never gives a
			// smaller whole-number part, so those moves report no change.
			var resetInt = (int)(extrusionAmount + extrusionDelta) % ExtrusionWrap;
			return resetInt < extrusionInt;
		}
	}
}

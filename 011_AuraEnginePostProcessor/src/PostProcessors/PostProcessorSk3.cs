/*
 * Turns three block types into G-code text for one printer variant, overriding the Marlin
 * post-processor. Layer-count and current-layer blocks fill format strings from gcodeCode. Move
 * blocks become linear moves built against the shared _printerState, which tracks the current
 * slot, speed, position, entity type and extruder coordinate mode. Each move both reads and
 * updates that state, so moves must be converted in print order for skipped axes and absolute
 * extrusion values to come out right.
 */
using Aura.Engine.PostProcessor.Blocks;
using Aura.Engine.Util;
using Aura.Models.Entities.PrintData;
using Aura.Models.Enums;
using MSClipperLib;
using System;
using System.Linq;
using System.Text;

namespace Aura.Engine.PostProcessor.PostProcessors
{
    public class PostProcessorSk3 : PostProcessorMarlin
    {

        protected override string GetBlockCode(LayersCount block)
        {
            return String.Format(gcodeCode.LayersCountComment, block.Count);
        }

       


        /// <summary>
        /// Emits three lines per layer, all with the same layer number: the layer marker, the
        /// remaining-time text ending in a quote, and the end-of-layer comment.
        /// </summary>
        protected override string GetBlockCode(CurrentLayer block)
        {
            var str = new StringBuilder();
            
            str.AppendLine( String.Format( gcodeCode.CurrentLayer , block.LayerNumber ));
            str.AppendLine(gcodeCode.TimeLeft + block.TotalTimeLeft + "\"");
            str.AppendLine( String.Format(gcodeCode.EndLayerComment , block.LayerNumber));
            
           
            return str.ToString();
        }



        protected override string GetBlockCode(Move block)
        {
            // Offsets and slicing type come from whichever slot the printer state has selected
            // when this move is converted.
            SlotData slotData = _printerState.GetSlotById(_printerState.CurrentSlot);

            // Differences under 0.0001 count as equal, so floating-point noise does not register
            // as a speed change.
            if (Math.Abs(_printerState.Speed - block.RequiredSpeed) > 0.0001)
            {
                _printerState.UpdateSpeed(block.RequiredSpeed);
            }

            // Extrusion totals are updated before the line is built because absolute mode prints
            // the slot's consumption amounts.
            slotData.UpdatePlasticExtrusion(block.ExtrusionDeltaPlastic, _printerState.CurrentEntityType);
            slotData.UpdateFiberExtrusion(block.ExtrusionDeltaFiber, _printerState.CurrentEntityType);


            var cmd = new StringBuilder();
            var endPointInMicrometers = block.Segment.EndPoint;

            cmd.Append(gcodeCode.LinearMove);

            // For each axis, the end point is divided by 1000 and the slot offset is subtracted.
            // The axis is written only when the truncated value differs from the stored position.
            // Example: X 120500 with OffsetX 0.5 gives 120.0 and 120000, and if the state already
            // holds 120000, X is left out.
            var px = endPointInMicrometers.X / 1000.0 - slotData.OffsetX;
            var mPx = (int)(px * 1000.0);
            if (mPx != _printerState.Position.X)
            {
                cmd.Append(gcodeCode.XComponent);
                cmd.AddDigit(px, 3);
                cmd.Append(gcodeCode.Space);
            }

            var py = endPointInMicrometers.Y / 1000.0 - slotData.OffsetY;
            var mpy = (int)(py * 1000.0);
            if (mpy != _printerState.Position.Y)
            {
                cmd.Append(gcodeCode.YComponent);
                cmd.AddDigit(py, 3);
                cmd.Append(gcodeCode.Space);
            }

            var pz = endPointInMicrometers.Z / 1000.0 - slotData.OffsetZ;
            var mpz = (int)(pz * 1000.0);
            if (mpz != _printerState.Position.Z)
            {
                cmd.Append(gcodeCode.ZComponent);
                cmd.AddDigit(pz, 3);
                cmd.Append(gcodeCode.Space);
            }

            // Composite slots write the plastic and fiber coordinates separately, each only for a
            // positive delta. Absolute mode writes running totals and relative mode writes the
            // block's deltas.
            if (slotData.SlicingType == SlotSlicingType.COMPOSITE)
            {
                double plasticExtrusion = 0.0;
                double fiberExtrusion = 0.0;

                if (block.ExtrusionDeltaPlastic > 0)
                {
                    cmd.Append(ExtruderCoordinate(slotData, FeederType.PLASTIC));
                    if (_printerState.ExtruderCoordinateMode == CoordinateMode.Absolute) {   cmd.AddDigit(slotData.Consumption.ExtrusionAmountPlastic, 5);   plasticExtrusion = slotData.Consumption.ExtrusionAmountPlastic; }
                    else if (_printerState.ExtruderCoordinateMode == CoordinateMode.Relative) { cmd.AddDigit(block.ExtrusionDeltaPlastic, 5); plasticExtrusion = block.ExtrusionDeltaPlastic; }
                    cmd.Append(gcodeCode.Space);
                }

                if (block.ExtrusionDeltaFiber > 0)
                {
                    cmd.Append(ExtruderCoordinate(slotData, FeederType.FIBER));
                    if (_printerState.ExtruderCoordinateMode == CoordinateMode.Absolute) { cmd.AddDigit(slotData.Consumption.ExtrusionAmountFiber, 5); fiberExtrusion = slotData.Consumption.ExtrusionAmountFiber; }
                    else if (_printerState.ExtruderCoordinateMode == CoordinateMode.Relative) { cmd.AddDigit(block.ExtrusionDeltaFiber, 5); fiberExtrusion = block.ExtrusionDeltaFiber; }
                    cmd.Append(gcodeCode.Space);
                }

                // When both feeds are present, a ratio comment follows, rounded to three decimals
                // away from zero. In absolute mode it divides totals, not deltas. Example:
                // relative 0.6 and 0.2 give E_Ratio:3.
                if (block.ExtrusionDeltaPlastic > 0 && block.ExtrusionDeltaFiber > 0)
                {
                    double result = Math.Round(plasticExtrusion / fiberExtrusion, 3, MidpointRounding.AwayFromZero);
                    cmd.Append(";E_Ratio:" + result.ToString());
                    cmd.Append(gcodeCode.Space);
                }
            }
            else if (slotData.SlicingType == SlotSlicingType.PLASTIC)
            {

                // Plastic-only slots always get the plastic coordinate, even when the delta is
                // zero; other slicing types get no extrusion coordinate.
                cmd.Append(ExtruderCoordinate(slotData, FeederType.PLASTIC));
                if (_printerState.ExtruderCoordinateMode == CoordinateMode.Absolute) { cmd.AddDigit(slotData.Consumption.ExtrusionAmountPlastic, 5); }
                else if (_printerState.ExtruderCoordinateMode == CoordinateMode.Relative) { cmd.AddDigit(block.ExtrusionDeltaPlastic, 5); }
                cmd.Append(gcodeCode.Space);
            }
            // The stored position is the offset-adjusted, truncated value, which is the same frame
            // the axis checks above compare against.
            if(_printerState.Position != block.Segment.EndPoint)
            _printerState.UpdatePosition(new IntPoint(mPx, mpy, mpz));

            // Feed is the required speed times 60, truncated, so 25 becomes 1500.
            cmd.Append(gcodeCode.SetSpeed);
            cmd.AddDigit((int)(block.RequiredSpeed * 60.0), 3);
            cmd.Append(gcodeCode.NewLine);
            return cmd.ToString();
        }
    }
}

/*
 * Copies results computed once for a macro layer onto this regular micro layer, at this layer's
 * own height. FillMicroFromMacro clones the macro's X-plastic insets, fiber infill, fiber insets
 * and cellular infill in fiber, stamps the clones with this layer's Z and index, and appends them
 * to this layer's lists. Each kind is copied only when this layer or one of its internal masks
 * carries the matching flag and the macro has that list. SetAreaRes and the SIA setters replace
 * their target with a clone of the macro's data instead of appending.
 */
using System.Collections.Generic;
using System.Linq;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using EntityFiller.Mask;
using LayersStruct;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using MSClipperLib;
using SettingsDB.Models;
using Slicer;

namespace EntityFiller.MicroLayer
{
    public class MicroLayerRegular : MicroLayerBase
    {
        public MicroLayerRegular(int absoluteZUM, int layerIndex, int macroLayerIndex, LayerEntity layerEntity,
            ILayerStructFactory geometryFact, SessionSet sessionSet,
            UtilHelpers helpers, IEntityFillerHelperWrapper entityFillerHelper, IEntityFillerFactory eff)
            : base(absoluteZUM, layerIndex, macroLayerIndex, layerEntity, geometryFact, sessionSet, helpers, entityFillerHelper, eff)
        {
        }

        public void FillMicroFromMacro(MicroLayerMacro macroLayer)
        {
            bool generateFiberInfill = SessionSet.Profile.GenerateFiberInfill;
            // This query is lazy, so each Any below walks the internal masks again.
            var isls = InternalMasks.Select(i => i.LayerEntity);

            // The flag may sit on the layer itself or on any internal mask; a layer without
            // INSET_XP still gets the insets if one of its masks has it.
            if ((LayerEntity.HasFlag(LayerEntity.INSET_XP) || isls.Any(i => i.HasFlag(LayerEntity.INSET_XP))) && macroLayer._insetsXPlastic != null)
            {
                // Select is lazy: the clones are made only when AddRange enumerates them.
                IEnumerable<IInsetXPlastic> insetsXPlastic = macroLayer._insetsXPlastic
                    .Select(i => i.CloneWithAbsoluteZUM(AbsoluteZUM, LayerIndex));
                // Lists are created on first need; existing entries are kept, so a second call
                // appends a second set of clones.
                if (_insetsXPlastic == null)
                {
                    _insetsXPlastic = new List<IInsetXPlastic>();
                }

                _insetsXPlastic.AddRange(insetsXPlastic);
            }

            if ((LayerEntity.HasFlag(LayerEntity.FIBER) || isls.Any(i => i.HasFlag(LayerEntity.FIBER))) && macroLayer._fiberInfill != null)
            {
                IEnumerable<IFiberInfill> fiberInfill = macroLayer._fiberInfill
                    .Select(i => i.CloneWithAbsoluteZUM(AbsoluteZUM, LayerIndex));
                if (_fiberInfill == null)
                {
                    _fiberInfill = new List<IFiberInfill>();
                }

                _fiberInfill.AddRange(fiberInfill);
            }

            // The FIBER flag gates both fiber infill and fiber insets.
            if ((LayerEntity.HasFlag(LayerEntity.FIBER) || isls.Any(i => i.HasFlag(LayerEntity.FIBER))) && macroLayer._insetsXFiber != null)
            {
                IEnumerable<IInsetXFiber> insetsXFiber = macroLayer._insetsXFiber
                    .Select(i => i.CloneWithAbsoluteZUM(AbsoluteZUM, LayerIndex));
                if (_insetsXFiber == null)
                {
                    _insetsXFiber = new List<IInsetXFiber>();
                }

                _insetsXFiber.AddRange(insetsXFiber);
            }

            // Cellular infill inside fiber is gated by INFILL_P, not FIBER.
            if ((LayerEntity.HasFlag(LayerEntity.INFILL_P) || isls.Any(i => i.HasFlag(LayerEntity.INFILL_P))) && macroLayer._cellularInfillsInFiber != null)
            {
                IEnumerable<ICellularInfill> cellularInfillsInFiber = macroLayer._cellularInfillsInFiber
                    .Select(i => i.CloneWithAbsoluteZUM(AbsoluteZUM, LayerIndex));
                if (_cellularInfillsInFiber == null)
                {
                    _cellularInfillsInFiber = new List<ICellularInfill>();
                }

                _cellularInfillsInFiber.AddRange(cellularInfillsInFiber);
            }
        }

        public virtual void SetAreaRes(MicroLayerMacro macroLayer)
        {
            // Clearing first makes the result exactly the macro area; when the macro has none,
            // AreaRes stays empty. AreaRes must already exist.
            AreaRes.Clear();
            if (macroLayer.AreaRes.TrueAny())
            {
                AreaRes.AddRange(macroLayer.AreaRes.Clone());
            }
        }

        /// <summary>
        /// Takes the solid infill areas of the macro layer this layer belongs to, so that solid
        /// infill is laid at this layer's height as well: the SIA where this layer carries plastic
        /// infill, the micro SIA where it carries inset 0.
        /// </summary>
        public void AddInfillInSIAViaGridTetragridFiber(MicroLayerMacro macroLayer)
        {
            // Each setter resets its own list, so the order of the two calls does not matter.
            SetSIAFromMacroIsland(macroLayer, LayerEntity);
            SetSIAForMicroFromMacroIsland(macroLayer, LayerEntity);
        }

        public void SetSIAFromMacroIsland(MicroLayerMacro macroLayer, LayerEntity layerEntity)
        {
            // A fresh list is assigned before the checks, so the early returns leave SIA empty
            // rather than keeping old contents.
            SIA = new List<List<List<IntPoint>>>();
            if (!layerEntity.HasFlag(LayerEntity.INFILL_P))
            {
                return;
            }

            // Unlike SIAForMicro below, macroLayer.SIA is not checked for null and must be set.
            if (macroLayer.SIA.Count == 0)
            {
                return;
            }

            SIA.AddRange(macroLayer.SIA.Clone());
        }

        public void SetSIAForMicroFromMacroIsland(MicroLayerMacro macroLayer, LayerEntity layerEntity)
        {
            SIAForMicro = new List<List<List<IntPoint>>>();
            // Micro SIA is taken only where this layer prints inset 0.
            if (!layerEntity.HasFlag(LayerEntity.INSET0))
            {
                return;
            }

            if (macroLayer.SIAForMicro == null || macroLayer.SIAForMicro.Count == 0)
            {
                return;
            }


            SIAForMicro.AddRange(macroLayer.SIAForMicro.Clone());
        }
    }
}

/*
 * Specializes the macro-layer micro layer so that it works without a previous layer's border: its
 * solid area becomes the whole macro-layer area when bottom solid layers are configured, and both
 * infill overrides drop prevBorder and call base overloads that don't take it.
 */
using System.Collections.Generic;
using Aura.Engine.Util.GeometryBasics;
using LayersStruct;
using MSClipperLib;
using SettingsDB.Models;
using Slicer;
// ReSharper disable RedundantBaseConstructorCall

namespace EntityFiller.MicroLayer
{
    public class MicroLayerFirst : MicroLayerMacro
    {
        /// <summary>
        /// A bottom count of zero or less falls back to the base class's solid area.
        /// </summary>
        public override List<List<List<IntPoint>>> AreaForSolid => SessionSet.Profile.InfillSBottomLayerCount > 0
            ? _areaMacroLayer 
            : base.AreaForSolid;

        public MicroLayerFirst(int absoluteZUM,  int layerIndex,  int macroLayerIndex, LayerEntity layerEntity, ILayerStructFactory geometryFact, SessionSet sessionSet, UtilHelpers helpers, IEntityFillerHelperWrapper entityFillerHelper, 
            IEntityFillerFactory eff) : base(absoluteZUM, layerIndex, macroLayerIndex, layerEntity, geometryFact, sessionSet, helpers,entityFillerHelper,  eff)
        {

        }

    
        protected override void GenerateSolidMicroInfill(List<List<List<IntPoint>>> area, IReadOnlyList<List<List<IntPoint>>> prevBorder,  SessionSet sessionSet)
        {
            GenerateSolidMicroInfill(area, sessionSet);
        }

        protected override void GenerateFillGaps(List<List<List<IntPoint>>> areaDiff, IReadOnlyList<List<List<IntPoint>>> prevBorder, SessionSet sessionSet)
        {
            // The false flag goes to the base overload, which defines its meaning.
            GenerateFillGaps(areaDiff, false);
        }
    }
}

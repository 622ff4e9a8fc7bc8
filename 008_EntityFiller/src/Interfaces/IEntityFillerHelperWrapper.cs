/*
 * Gathers infill generation, overhang marking, support island and SIA steps, height bookkeeping
 * across models, and first-layer brim and skirt generation behind one interface. Micro layers
 * receive it from IEntityFillerFactory as entityFillerHelper.
 */
using System;
using System.Collections.Generic;
using Aura.Engine.Util.GeometryBasics;
using EntityFiller.MicroLayer;
using LayersStruct.PrintLayer;
using LayersStruct.PrintLayer.ModelPrintLayer;
using LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
using LayersStruct.PrintLayerFirst;
using MSClipperLib;
using SettingsDB.Models;
using Slicer;

namespace EntityFiller
{
    /// <summary>
    /// The EntityFillerHelper steps that micro layers, sliced models and the model collection call.
    /// </summary>
    public interface IEntityFillerHelperWrapper
    {
        /// <summary>
        /// Takes the inputs of both GenerateInfill and GenerateFillThinLines below: an extrusion
        /// width, an angle and an extension into the perimeter, plus the two proximity distances.
        /// </summary>
        List<List<Segment>> GenerateInfillsWithMergeThin(List<List<List<IntPoint>>> areas, long ewum, long maxProximityDistance, long minProximityDistance, double angle, int infillExtendIntoPerimeter);

        List<List<Segment>> GenerateInfill(List<List<List<IntPoint>>> areasForInfill, long ewum, double angle, int infillExtendIntoPerimeter);

        List<List<Segment>> GenerateFillThinLines(List<List<List<IntPoint>>> areas, long ewum, long maxProximityDistance, long minProximityDistance);

        /// <summary>
        /// MicroLayerBase passes the profile's overhang inset speed and flow multiplier here, once
        /// for an inset's outer loops and once for its inner loops.
        /// </summary>
        void MarkSegmentsAsOverhang(List<List<List<Segment>>> segmentPolygonList, List<List<List<IntPoint>>> border, int speed, double perimeterFlowMultiplier);

        /// <summary>
        /// Reduces a list of area sets, nested one level deeper, to a single area set.
        /// </summary>
        List<List<List<IntPoint>>> GenerateAreaRes(List<List<List<List<IntPoint>>>> areasAfterInset0);

        (List<List<List<IntPoint>>> regularAreas, List<List<List<IntPoint>>> overhangAreas) GetRegularAndOverhangAreas(List<List<List<IntPoint>>> areas, IReadOnlyList<List<List<IntPoint>>> prevLayerBorder, long overhangOffset, long selfSupportLength);

        /// <summary>
        /// Returns SupportLayerData groups in the shape that ISupportHelperWrapper takes as
        /// microLayerGroups.
        /// </summary>
        List<List<SupportLayerData>> GetMacroGroupsForModels(List<ISlicedModel> sm, List<int> zUMs);

        List<ISupportIsland> GetSupportIslands(SessionSet sessionSet, List<List<List<IntPoint>>> supportIslandsInLayer, long absoluteZUM, int layerIndex, SupportIslandType supportType);

        /// <summary>
        /// The index i selects a position in macroLayers; topLayerCount and bottomLayerCount give
        /// the solid layer counts.
        /// </summary>
        EntityFillerHelper.SIAAreasByMacroLayersFP CreateSIA(int i, List<MicroLayerMacro> macroLayers, int topLayerCount, int bottomLayerCount);

        void SumSIA(int i, List<SlicedModel.SIAreas> sia, List<MicroLayerMacro> macroLayers, int solidTop, int solidBottom);

        void RemoveSpecialSIAFromSIA(int i, List<SlicedModel.SIAreas> siaSpecial, List<SlicedModel.SIAreas> sia);

        /// <summary>
        /// The result is keyed by micro layer; SlicedModel looks up the macro layers directly below
        /// and above in it.
        /// </summary>
        Dictionary<MicroLayerBase, List<List<List<IntPoint>>>> SumAreaOcupies(List<MicroLayerMacro> macroLayers);

        Dictionary<int, (int count, LayerEntity layer)> GetUniqueZUms(List<ISlicedModel> models);

        /// <summary>
        /// Same shape that SlicedModelsCollection.AddModelPrintLayers consumes, where each key must
        /// equal an existing print layer's AbsoluteZUM, or First throws.
        /// </summary>
        Dictionary<int, List<IModelPrintLayer>> SplitPrintLayersToFirstAndOther(List<IModelPrintLayer> pls);

        List<List<List<IntPoint>>> GetOuterOnFL(IPrintLayer fl, SessionSet sessionSet);

        List<List<List<IntPoint>>> GetFullIslandOnFL(IPrintLayer fl, SessionSet sessionSet);

        /// <summary>
        /// The caller supplies the constructor as createBrim; outers can come from GetOuterOnFL or
        /// GetFullIslandOnFL.
        /// </summary>
        IModelBrim GenerateBrim(SessionSet sessionSet, Func<IModelBrim> createBrim, List<List<List<IntPoint>>> outers);

        IModelSkirt GenerateSkirt(SessionSet sessionSet, Func<IModelSkirt> createSkirt, List<List<List<IntPoint>>> outers);
    }
}

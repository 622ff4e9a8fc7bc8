/*
 * Converts the slicing engine's internal results into DTOs, in two separate groups. One group
 * turns post-processor blocks into PPBlockDTO values tagged with a type discriminator. The other
 * walks the layer tree top-down: a macro layer holds print layers; each print layer holds models,
 * supports, brim and skirt; each model holds islands; each island holds insets and infills; and
 * those hold fibers and segments. Every level calls the Map overload for its children's type. The
 * chain ends at Segment, which becomes SegmentDTO. The class is stateless, so calls can come in
 * any order.
 */
using System;
using System.Linq;
using Aura.Models.DTO.Engine;
using Aura.Models.DTO.Engine.PrintLayer;
using Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer;
using Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland;
using Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.SupportIsland;
using Aura.Engine.Util.GeometryBasics;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using Comment = Aura.Engine.PostProcessor.Blocks.Comment;
using Move = Aura.Engine.PostProcessor.Blocks.Move;
using Aura.Engine.Util;
using MSClipperLib;
using LayersStruct.PrintLayer;
using LayersStruct.PrintLayer.ModelPrintLayer;
using LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using LayersStruct.PrintLayerFirst;
using Aura.Engine.PostProcessor.Blocks;


namespace SlicingEngine.Compat
{
    /// <summary>
    /// Maps the internal engine data structures (and also Blocks) into Data Transfer Objects.
    /// </summary>
    public static class EngineMapper
    {
        /// <summary>
        /// Keeps the original block object and pairs it with a discriminator value that names its
        /// concrete type, so the block's own data travels unchanged inside the DTO.
        /// </summary>
        public static PPBlockDTO Map(Aura.Engine.PostProcessor.Blocks.PPBlock block)
        {
            // Type patterns are tested from top to bottom, and the first match wins. If one block
            // class derives from another listed class, the case listed earlier decides the
            // discriminator. A null block matches no `case X _` pattern and falls through to the
            // default branch.
            switch (block)
            {
                case Acceleration _:
                    return new PPBlockDTO(BlockTypeDiscriminator.Acceleration, block);
                case BedHeatupFast _:
                    return new PPBlockDTO(BlockTypeDiscriminator.BedHeatupFast, block);
                case BedHeatupSlow _:
                    return new PPBlockDTO(BlockTypeDiscriminator.BedHeatupSlow, block);
                case ChamberHeatupFast _:
                    return new PPBlockDTO(BlockTypeDiscriminator.ChamberHeatupFast, block);
                case ChamberHeatupSlow _:
                    return new PPBlockDTO(BlockTypeDiscriminator.ChamberHeatupSlow, block);
                case ChangeExtruder _:
                    return new PPBlockDTO(BlockTypeDiscriminator.ChangeExtruder, block);
                // Comment and Move resolve through the using aliases at the top, so these cases
                // match the Blocks types and not other types with the same name in the imported
                // namespaces.
                case Comment _:
                    return new PPBlockDTO(BlockTypeDiscriminator.Comment, block);
                case CurrentEntityType _:
                    return new PPBlockDTO(BlockTypeDiscriminator.CurrentEntityType, block);
                case CurrentLayer _:
                    return new PPBlockDTO(BlockTypeDiscriminator.CurrentLayer, block);
                case CurrentMacroLayer _:
                    return new PPBlockDTO(BlockTypeDiscriminator.CurrentMacroLayer, block);
                case CustomText _:
                    return new PPBlockDTO(BlockTypeDiscriminator.CustomText, block);
                case Cut _:
                    return new PPBlockDTO(BlockTypeDiscriminator.Cut, block);
                case Delay _:
                    return new PPBlockDTO(BlockTypeDiscriminator.Delay, block);
                case EndReinforcedPolygon _:
                    return new PPBlockDTO(BlockTypeDiscriminator.EndReinforcedPolygon, block);
                case Extrude _:
                    return new PPBlockDTO(BlockTypeDiscriminator.Extrude, block);
                case ExtruderHeatupFast _:
                    return new PPBlockDTO(BlockTypeDiscriminator.ExtruderHeatupFast, block);
                case ExtruderHeatupSlow _:
                    return new PPBlockDTO(BlockTypeDiscriminator.ExtruderHeatupSlow, block);
                case FanOn _:
                    return new PPBlockDTO(BlockTypeDiscriminator.FanOn, block);
                case Home _:
                    return new PPBlockDTO(BlockTypeDiscriminator.Home, block);
                case Jerk _:
                    return new PPBlockDTO(BlockTypeDiscriminator.Jerk, block);
                case LayersCount _:
                    return new PPBlockDTO(BlockTypeDiscriminator.LayersCount, block);
                case Move _:
                    return new PPBlockDTO(BlockTypeDiscriminator.Move, block);
                case Parking _:
                    return new PPBlockDTO(BlockTypeDiscriminator.Parking, block);
                case ResetExtrusion _:
                    return new PPBlockDTO(BlockTypeDiscriminator.ResetExtrusion, block);
                case Retract _:
                    return new PPBlockDTO(BlockTypeDiscriminator.Retract, block);
                case SetAbsolutePositioning _:
                    return new PPBlockDTO(BlockTypeDiscriminator.SetAbsolutePositioning, block);
                case SetExtruderMode _:
                    return new PPBlockDTO(BlockTypeDiscriminator.SetExtruderMode, block);
                case SetUnitsToMM _:
                    return new PPBlockDTO(BlockTypeDiscriminator.SetUnitsToMM, block);
                case StartReinforcedPolygon _:
                    return new PPBlockDTO(BlockTypeDiscriminator.StartReinforcedPolygon, block);
                case SynchronizeMotions _:
                    return new PPBlockDTO(BlockTypeDiscriminator.SynchronizeMotions, block);
                case Travel _:
                    return new PPBlockDTO(BlockTypeDiscriminator.Travel, block);
                case Unparking _:
                    return new PPBlockDTO(BlockTypeDiscriminator.Unparking, block);
                // Any block type not listed above ends here, and so does a null block. This throws
                // a plain Exception whose message includes the block's ToString text, which is
                // empty for null. A new block class needs its own case to be mapped.
                default:
                    throw new Exception($"Block not found {block}");
            }

        }

        /// <summary>
        /// Leaf of the layer tree: the deeper overloads all finish by mapping each segment through
        /// this method, copying its start and end points, extrusion width correction and speed.
        /// </summary>
        public static SegmentDTO Map(Segment segment)
        {
            return new SegmentDTO(segment.StartPoint, segment.EndPoint, segment.ExtrusionWidthCorrection, segment.Speed);
        }

        public static PolygonFiberDTO Map(PolygonFiber polygonFiber)
        {
            // The closed polygon and its tail are mapped separately. Each becomes its own sequence
            // of SegmentDTO, so the tail stays apart from the loop.
            return new PolygonFiberDTO(polygonFiber.Polygon.Select(Map), polygonFiber.Tail.Select(Map));
        }

        public static CellularInfillDTO Map(ICellularInfill cellularInfill)
        {
            // SegmentPolygons is a sequence of polygons, each a sequence of segments. The nested
            // Select keeps that two-level shape, so for example 3 polygons of 4 segments give 3
            // sequences of 4 SegmentDTO.
            return new CellularInfillDTO(cellularInfill.SegmentPolygons.Select(x => x.Select(Map)), cellularInfill.AbsoluteZUM, cellularInfill.LayerIndex);
        }

        public static FiberInfillDTO Map(IFiberInfill fiberInfill)
        {
            return new FiberInfillDTO(fiberInfill.Polygons.Select(Map), fiberInfill.AbsoluteZUM, fiberInfill.LayerIndex);
        }

        public static Inset0PlasticDTO Map(IInset0Plastic inset0Plastic)
        {
            // Outers and Inners are three levels deep, and each level is kept. For example, 2
            // outer groups of 3 paths of 5 segments give 2 sequences of 3 sequences of 5
            // SegmentDTO. The Map method group picks the overload by element type at each level.
            return new Inset0PlasticDTO(
                inset0Plastic.Outers.Select(x => x.Select(y => y.Select(Map))),
                inset0Plastic.Inners.Select(x => x.Select(y => y.Select(Map))),
                inset0Plastic.AbsoluteZUM,
                inset0Plastic.LayerIndex
                );
        }

        public static InsetsXFiberDTO Map(IInsetXFiber insetsXFiber)
        {
            return new InsetsXFiberDTO(insetsXFiber.Polygons.Select(Map), insetsXFiber.AbsoluteZUM, insetsXFiber.LayerIndex);
        }

        public static MicroInfillDTO Map(IMicroInfill microInfill)
        {

            return new MicroInfillDTO(
                microInfill.SegmentPolygons.Select(x => x.Select(Map)),
                microInfill.AbsoluteZUM, microInfill.LayerIndex);
        }

        public static OverhangMicroInfillDTO Map(IOverhangMicroInfill overhangMicroInfill)
        {

            return new OverhangMicroInfillDTO(
                overhangMicroInfill.SegmentPolygons.Select(x => x.Select(Map)),
                overhangMicroInfill.AbsoluteZUM, overhangMicroInfill.LayerIndex);
        }

        public static OverhangSolidInfillDTO Map(IOverhangSolidInfill overhangSolidInfill)
        {

            return new OverhangSolidInfillDTO(
                overhangSolidInfill.SegmentPolygons.Select(x => x.Select(Map)),
                overhangSolidInfill.AbsoluteZUM, overhangSolidInfill.LayerIndex);
        }

        public static InsetXPlasticDTO Map(IInsetXPlastic insetXPlastic)
        {

            return new InsetXPlasticDTO(
                insetXPlastic.Outers.Select(x => x.Select(y => y.Select(Map))),
                insetXPlastic.Inners.Select(x => x.Select(y => y.Select(Map))),
                insetXPlastic.AbsoluteZUM, insetXPlastic.LayerIndex);
        }

        public static SolidInfillDTO Map(ISolidInfill solidInfill)
        {
            return new SolidInfillDTO(
                solidInfill.SegmentPolygons.Select(x => x.Select(Map)),
                solidInfill.AbsoluteZUM, solidInfill.LayerIndex
            );
        }

        public static PrintIslandDTO Map(IPrintIsland printIsland)
        {
            // Every island collection uses ?., so a null collection is passed to the DTO as null
            // instead of throwing. An empty collection stays an empty sequence. These are LINQ
            // Select projections, so the nested Map calls run only when the sequences are
            // enumerated.
            return new PrintIslandDTO(
                printIsland.Insets0Plastic?.Select(Map),
                printIsland.MicroInfill?.Select(Map),
                printIsland.OverhangMicroInfill?.Select(Map),
                printIsland.OverhangSolidInfill?.Select(Map),
                printIsland.InsetsXPlastic?.Select(Map),
                printIsland.InsetsXFiber?.Select(Map),
                printIsland.SolidInfills?.Select(Map),
                printIsland.SolidMicroInfills?.Select(Map),
                printIsland.CellularInfills?.Select(Map),
                printIsland.FiberInfill?.Select(Map)
            );
        }

        public static SupportIslandDTO Map(ISupportIsland supportIsland)
        {
            // Unlike the print island mapping, there is no null-conditional here, so a null
            // Perimeters or Infill throws NullReferenceException when this method is called.
            return new SupportIslandDTO(
                supportIsland.Perimeters.Select(x => x.Select(Map)),
                supportIsland.Infill.Select(x => x.Select(Map))
            );
        }

        public static PrintLayerModelDTO Map(IModelPrintLayer printLayerModel)
        {
            // Each island goes through Map(IPrintIsland), and the model's AbsoluteZUM is carried
            // over unchanged.
            return new PrintLayerModelDTO(
                printLayerModel.Islands.Select(Map),
                printLayerModel.AbsoluteZUM
            );
        }
        public static BrimDTO Map(IModelBrim brim)
        {
            // Brim loops keep three levels of nesting down to segments, the same layout as the
            // inset mappings.
            return new BrimDTO(
                brim.BrimLoops.Select(x => x.Select(y => y.Select(Map))));
        }
        public static SkirtDTO Map(IModelSkirt skirt)
        {
            return new SkirtDTO(
                skirt.SkirtLoops.Select(x => x.Select(y => y.Select(Map))));
        }
        public static WipeTowerDTO Map(WipeTower wipeTower)
        {
            // Print polygons and brim are both two-level segment collections. Neither
            // Map(IPrintLayer) nor Map(PrintLayerMacro) calls this method.
            return new WipeTowerDTO(
                wipeTower.PrintPolygons.Select(x => x.Select(Map)),
                wipeTower.Brim.Select(x => x.Select(Map)));
        }

        public static PrintLayerDTO Map(IPrintLayer printLayer)
        {
            // Models and the three support kinds are projected element by element. Each support
            // island uses Map(ISupportIsland) whether it is thick, thin or interface, so the DTO
            // tells them apart only by argument position.
            return new PrintLayerDTO(
                printLayer.Models.Select(Map),
                printLayer.SupportThick.Select(Map),
                printLayer.SupportThin.Select(Map),
                printLayer.SupportInterface.Select(Map),
                printLayer.AbsoluteZUM,
                printLayer.MacroLayerIndex,
                printLayer.ModelBrim is null ? null : Map(printLayer.ModelBrim),
                printLayer.ModelSkirt is null ? null : Map(printLayer.ModelSkirt),
                null);
        }

        public static PrintLayerMacroDTO Map(PrintLayerMacro printLayerMacro)
        {
            // Root of the layer mapping. Index and height are copied, and each print layer is
            // mapped through Map(IPrintLayer), which pulls in the whole subtree below it.
            return new PrintLayerMacroDTO(
                printLayerMacro.Index,
                printLayerMacro.Height,
                printLayerMacro.PrintLayers.Select(Map));
        }
    }
}

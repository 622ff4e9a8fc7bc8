using System;
using System.Collections.Generic;

namespace Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland
{
    /// <summary>
    /// Interior wall toolpaths for one island, split into outer and inner sets that the constructor
    /// stores without validation or defensive copies.
    /// </summary>
    public class InsetXPlasticDTO
    {
        /// <summary>
        /// The arguments are kept as given, so a lazy query is re-evaluated on every enumeration
        /// and a caller's list can still change after construction.
        /// </summary>
        public InsetXPlasticDTO(IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> outers, IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> inners, 
                                Int64 absoluteZUM, int layerIndex)
        {
            Outers = outers;
            Inners = inners;
            AbsoluteZUM = absoluteZUM;
            LayerIndex = layerIndex;
        }

        /// <summary>
        /// Three levels of nesting, with segments grouped into polygons and polygons grouped into
        /// sets; none of the levels is checked for null or emptiness here.
        /// </summary>
        public IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> Outers { get; private set; }
        public IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> Inners { get; private set; }
        /// <summary>
        /// Absolute layer height in micrometres, stored as a 64-bit integer so it is kept as exact
        /// whole micrometres and is never converted here.
        /// </summary>
        public Int64 AbsoluteZUM { get; private set; }
        /// <summary>
        /// Stored as given, with no check that it is non-negative or that it agrees with
        /// AbsoluteZUM.
        /// </summary>
        public int LayerIndex { get; private set; }
    }

    /// <summary>
    /// Micro infill toolpaths, where each inner sequence of segments forms one polygon.
    /// </summary>
    public class MicroInfillDTO
    {
        /// <summary>
        /// Null is accepted for every argument, so readers must handle a null SegmentPolygons.
        /// </summary>
        public MicroInfillDTO(IEnumerable<IEnumerable<SegmentDTO>> segmentPolygons, Int64 absoluteZUM, int layerIndex)
        {
            SegmentPolygons = segmentPolygons;
            AbsoluteZUM = absoluteZUM;
            LayerIndex = layerIndex;
        }

        public IEnumerable<IEnumerable<SegmentDTO>> SegmentPolygons { get; private set; }
        public Int64 AbsoluteZUM { get; private set; }
        public int LayerIndex { get; private set; }
    }

    /// <summary>
    /// Same shape as MicroInfillDTO, but a separate type, so overhang micro infill cannot be passed
    /// where plain micro infill is expected.
    /// </summary>
    public class OverhangMicroInfillDTO
    {
        public OverhangMicroInfillDTO(IEnumerable<IEnumerable<SegmentDTO>> segmentPolygons, Int64 absoluteZUM, int layerIndex)
        {
            SegmentPolygons = segmentPolygons;
            AbsoluteZUM = absoluteZUM;
            LayerIndex = layerIndex;
        }

        public IEnumerable<IEnumerable<SegmentDTO>> SegmentPolygons { get; private set; }
        public Int64 AbsoluteZUM { get; private set; }
        public int LayerIndex { get; private set; }
    }

    /// <summary>
    /// Same shape as SolidInfillDTO, but kept as a distinct type for overhang regions.
    /// </summary>
    public class OverhangSolidInfillDTO
    {
        public OverhangSolidInfillDTO(IEnumerable<IEnumerable<SegmentDTO>> segmentPolygons, Int64 absoluteZUM, int layerIndex)
        {
            SegmentPolygons = segmentPolygons;
            AbsoluteZUM = absoluteZUM;
            LayerIndex = layerIndex;
        }

        public IEnumerable<IEnumerable<SegmentDTO>> SegmentPolygons { get; private set; }
        public Int64 AbsoluteZUM { get; private set; }
        public int LayerIndex { get; private set; }
    }

    /// <summary>
    /// Every toolpath category of one island, each holding one entry per layer object.
    /// </summary>
    public class PrintIslandDTO
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PrintIslandDTO"/> class.
        /// </summary>
        /// <param name="insets0Plastic">The insets0 plastic.</param>
        /// <param name="microInfill">The micro infill.</param>
        /// <param name="overhangMicroInfill">The overhang micro infill.</param>
        /// <param name="overhangSolidInfill">The overhang solid infill.</param>
        /// <param name="insetsXPlastic">The insets x plastic.</param>
        /// <param name="insetsXFiber">The insets x fiber.</param>
        /// <param name="solidInfills">The solid infills.</param>
        /// <param name="solidMicroInfills">The solid micro infills.</param>
        /// <param name="cellularInfills">The cellular infills.</param>
        /// <param name="fiberInfill">The fiber infill.</param>
        public PrintIslandDTO(IEnumerable<Inset0PlasticDTO> insets0Plastic, IEnumerable<MicroInfillDTO> microInfill,
            IEnumerable<OverhangMicroInfillDTO> overhangMicroInfill, IEnumerable<OverhangSolidInfillDTO> overhangSolidInfill, 
            IEnumerable<InsetXPlasticDTO> insetsXPlastic, IEnumerable<InsetsXFiberDTO> insetsXFiber,
            IEnumerable<SolidInfillDTO> solidInfills, IEnumerable<MicroInfillDTO> solidMicroInfills, 
            IEnumerable<CellularInfillDTO> cellularInfills, IEnumerable<FiberInfillDTO> fiberInfill
        )
        {
            // The constructor stores all ten collections without null checks or copies, so any of
            // them may be null or empty.
            Insets0Plastic = insets0Plastic;
            MicroInfill = microInfill;
            OverhangMicroInfill = overhangMicroInfill;
            OverhangSolidInfill = overhangSolidInfill;
            InsetsXPlastic = insetsXPlastic;
            InsetsXFiber = insetsXFiber;
            SolidInfills = solidInfills;
            // This reuses MicroInfillDTO, so solid micro infill can only be told apart from
            // ordinary micro infill by which property holds it.
            SolidMicroInfills = solidMicroInfills;
            CellularInfills = cellularInfills;
            FiberInfill = fiberInfill;
        }

        /// <summary>
        /// Gets the exterior inset.
        /// </summary>
        public IEnumerable<Inset0PlasticDTO> Insets0Plastic { get; private set; }
        /// <summary>
        /// Gets the micro infill.
        /// </summary>
        public IEnumerable<MicroInfillDTO> MicroInfill { get; private set; }
        /// <summary>
        /// Gets the overhang micro infill.
        /// </summary>
        public IEnumerable<OverhangMicroInfillDTO> OverhangMicroInfill { get; private set; }
        /// <summary>
        /// Gets the overhang solid infill.
        /// </summary>
        public IEnumerable<OverhangSolidInfillDTO> OverhangSolidInfill { get; private set; }
        /// <summary>
        /// Gets the interior insets.
        /// </summary>
        public IEnumerable<InsetXPlasticDTO> InsetsXPlastic { get; private set; }
        /// <summary>
        /// Gets the insets x fiber.
        /// </summary>
        public IEnumerable<InsetsXFiberDTO> InsetsXFiber { get; private set; }
        /// <summary>
        /// Gets the solid infills.
        /// </summary>
        public IEnumerable<SolidInfillDTO> SolidInfills { get; private set; }
        /// <summary>
        /// Gets the solid micro infills.
        /// </summary>
        public IEnumerable<MicroInfillDTO> SolidMicroInfills { get; private set; }
        /// <summary>
        /// Gets the cellular infills.
        /// </summary>
        public IEnumerable<CellularInfillDTO> CellularInfills { get; private set; }
        /// <summary>
        /// Gets the fiber infill.
        /// </summary>
        public IEnumerable<FiberInfillDTO> FiberInfill { get; private set; }
    }
}

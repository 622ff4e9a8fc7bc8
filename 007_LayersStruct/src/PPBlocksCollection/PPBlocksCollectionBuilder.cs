/*
 * Accumulates an ordered list of post-processor blocks (extrusions, moves, retracts, slow heatups
 * and comments) and keeps the running printer state that the blocks depend on. The constructor
 * builds the deduplicated plastic and composite slot lists from the session. It then seeds a zero
 * fan percent per fan index, a retraction entry per slot index and a fiber entry per composite
 * slot. Each Add method records consumption on the matching PrinterState slot, asks the block
 * factory for a block, appends it and updates the per-slot retraction or fiber values, the last
 * slot and, for moves, LastPoint. The Set methods replace these dictionaries and slot lists
 * wholesale with caller-supplied instances.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura.Engine.PostProcessor;
using Aura.Engine.PostProcessor.Blocks;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.PolygonOptimizer;
using Aura.Models.Entities.PrintData;
using LayersStruct.BlockFactory;
using MSClipperLib;
using SettingsDB;
using SettingsDB.Models;
using SettingsDB.Settings.PrintSettings;
using TimeSpan = System.TimeSpan;
using PrinterState = Aura.Engine.PostProcessor.PrinterState;

namespace LayersStruct.PPBlocksCollection
{
	public sealed partial class PPBlocksCollectionBuilder : IPPBlocksCollectionBuilder
	{
		/// <summary>
		/// Built in the constructor around this same instance.
		/// </summary>
		private readonly IGetAllYouNeedFromBuilder BlockBuilderContext;
		public PolygonOptimizer PolygonOptimizer { get; }
		[ExcludeFromCodeCoverage]
		public void SetPPHelper(IPPBlocksBuilderHelperWrapper helper)
		{
			builderHelper = helper;
		}
		private IPPBlocksBuilderHelperWrapper builderHelper;
		private readonly List<PPBlock> blocks;
		private readonly bool reinforcedInfills;
		public bool HasReinforcedInfills => reinforcedInfills;
		private readonly bool reinforcedInsets;
		public bool HasReinforcedInsets => reinforcedInsets;
		private int layerIndex;
		public int CurrentLayer { get => layerIndex; set => layerIndex = value; }
		private long currentZum;
		public long CurrentZUM { get => currentZum; set => currentZum = value; }
		/// <summary>
		/// Keyed by slot index; a positive value is the last plastic extrusion delta, and a
		/// negative value is the retraction currently accumulated on that slot.
		/// </summary>
		private Dictionary<int, double> SlotRetractions;
		public void SetLastExtrudePlastic(Dictionary<int, double> lastExtrudePlastic) { SlotRetractions = lastExtrudePlastic; }
		/// <summary>
		/// Keyed by composite slot index, seeded with -1 and then holding the last nonzero fiber
		/// delta.
		/// </summary>
		private Dictionary<int, double> lastFiberExtrusion;
		public void SetLastExtruderFiber(Dictionary<int, double> lastExtrudeFiber) { lastFiberExtrusion = lastExtrudeFiber; }
		/// <summary>
		/// Keyed by fan index rather than slot index, so slots sharing a fan share one entry.
		/// </summary>
		private Dictionary<int, int> fanPercents;
		public void SetLastFanSpeed(Dictionary<int, int> lastFanSpeed) { fanPercents = lastFanSpeed; }
		private IntPoint lastPosition;
		public IntPoint LastPoint { get => lastPosition; private set => lastPosition = value; }
		/// <summary>
		/// Reads through the PrinterState property, so a PrinterState assigned from outside is
		/// reflected here.
		/// </summary>
		public int CurrentAcceleration => PrinterState.Acceleration;
		public int CurrentJerk => PrinterState.Jerk;
		private readonly IBlockFactory blockFactory;
		private PrinterState printerState;
		public PrinterState PrinterState { get => printerState; set => printerState = value; }
		private readonly SessionSet session;
		private ISEMPP lastSlot;
		public void SetAllSlotsP(List<ISEMPPPlastic> allSlotsP)
		{
			plasticSlots = allSlotsP;
		}
		public void SetAllSlotsC(List<ISEMPPComposite> allSlotsC)
		{
			compositeSlots = allSlotsC;
		}
		private List<ISEMPPPlastic> plasticSlots;
		private List<ISEMPPComposite> compositeSlots;
		private readonly List<MicroLayerContours> layerContours;
		/// <summary>
		/// Throws when sessionSet is null, though the accessor is already created by then.
		/// </summary>
		public PPBlocksCollectionBuilder(IBlockFactory factory, IPPBlocksBuilderHelperWrapper helper, SessionSet sessionSet,
			List<MicroLayerContours> microLayerContours, bool hasReinforcedInsets, bool hasReinforcedInfills)
		{
			BlockBuilderContext = new BuilderAccessor(this);

			layerContours = microLayerContours;
			builderHelper = helper;
			session = sessionSet;
			if (session == null)
			{
				throw new Exception("The Printer combination doesn't exist");
			}

			// The printer state is derived from the session before any block is added, since every
			// Add method looks its slots up by index.
			printerState = PPBlocksBuilderHelper.CompatCreatePrinterState(session);
			reinforcedInfills = hasReinforcedInfills;
			reinforcedInsets = hasReinforcedInsets;
			blockFactory = factory;
			PolygonOptimizer = new PolygonOptimizer();
			blocks = new List<PPBlock>();
			SlotRetractions = new Dictionary<int, double>();
			fanPercents = new Dictionary<int, int>();
			lastFiberExtrusion = new Dictionary<int, double>();
			List<ISEMPPPlastic> allSlotsP = new List<ISEMPPPlastic>();
			if (session.Profile.GenerateBrim)
			{
				if (session.BrimSlot != null)
				{
					allSlotsP.Add(session.BrimSlot);
				}
			}

			if (session.Profile.GenerateSkirt)
			{
				if (session.SkirtSlot != null)
				{
					allSlotsP.Add(session.SkirtSlot);
				}
			}

			if (session.Inset0Slot != null)
			{
				allSlotsP.Add(session.Inset0Slot);
			}

			if (session.InsetPlasticSlot != null)
			{
				allSlotsP.Add(session.InsetPlasticSlot);
			}

			if (session.InfillSolidSlot != null)
			{
				allSlotsP.Add(session.InfillSolidSlot);
			}

			if (session.InfillPlasticCellularSlot != null)
			{
				allSlotsP.Add(session.InfillPlasticCellularSlot);
			}

			// Unlike the other slots, the support slot is added with no null check whenever
			// support generation is on.
			if (session.Profile.GenerateSupport)
			{
				allSlotsP.Add(session.SupportSlot);
			}

			// Distinct keeps the first slot for each group the comparer treats as equal, so the
			// add order above (brim, skirt, insets, infills, support) decides which instance
			// survives.
			plasticSlots = allSlotsP.Distinct(SEMPPPlastic.ExtruderComparer).ToList();

			List<ISEMPPComposite> allSlotsC = new List<ISEMPPComposite>();
			if (session.Profile.AllowGenerateFiber)
			{
				if (reinforcedInfills)
				{
					allSlotsC.Add(session.InfillFiberSlot);
				}

				if (reinforcedInsets)
				{
					allSlotsC.Add(session.InsetFiberSlot);
				}
			}

			compositeSlots = allSlotsC.Distinct(SEMPPComposite.SlotPFComparer).ToList();

			// Only extruders that have a fan get an entry, and a fan index already present is not
			// added twice.
			foreach (ISEMPPPlastic slot in plasticSlots)
			{
				if (slot.Extruder.HasFan.Total)
				{
					if (!fanPercents.ContainsKey(slot.Extruder.FanIndex.Total))
					{
						fanPercents.Add(slot.Extruder.FanIndex.Total, 0);
					}
				}
			}

			foreach (ISEMPPComposite slot in compositeSlots)
			{
				if (slot.ExtruderC.HasFan.Total)
				{
					if (!fanPercents.ContainsKey(slot.ExtruderC.FanIndex.Total))
					{
						fanPercents.Add(slot.ExtruderC.FanIndex.Total, 0);
					}
				}
			}

			foreach (ISEMPPPlastic slot in plasticSlots)
			{
				SlotRetractions.Add(slot.SlotIndex, 0);
			}

			// Composite slots start as already retracted: for a tool-change retraction of 2.0 and
			// an additional retract of 0.5 the entry is -2.5. A non-positive tool-change
			// retraction gives 0, ignoring the additional retract.
			if (session.Profile.AllowGenerateFiber && (reinforcedInfills || reinforcedInsets))
			{
				foreach (ISEMPPComposite slot in compositeSlots)
				{
					if (!SlotRetractions.ContainsKey(slot.SlotIndex))
					{
						// A slot index already seeded by a plastic slot keeps its 0 and gets no
						// retraction.
						double retractLength = slot.Composite.RetractionLengthOnToolChange.Total > 0
							? slot.Composite.RetractionLengthOnToolChange.Total
							  + session.Printer.AdditionalRetract.Total
							: 0;
						SlotRetractions.Add(slot.SlotIndex, -retractLength);
					}

					lastFiberExtrusion.Add(slot.SlotIndex, -1);
				}
			}

			layerIndex = 0;
		}

		public List<PPBlock> GetBlocks() // block list
		{
			return blocks;
		}

		/// <summary>
		/// Null blocks are silently dropped, so factory methods that return null add nothing.
		/// </summary>
		public void AddBlock(PPBlock block)
		{
			if (block != null)
			{
				blocks.Add(block);
			}
		}

		/// <summary>
		/// The index must lie within 0 to the block count, or List.Insert throws.
		/// </summary>
		public void InsertComment(string text, int index)
		{
			Comment comment = blockFactory.CreateComment(text);
			blocks.Insert(index, comment);
		}

		/// <summary>
		/// A zero or negative delta emits no block and changes no state. A positive delta
		/// overwrites the retraction entry, marking the slot as unretracted for AddRetract.
		/// </summary>
		public void AddExtrusionP(ISEMPPPlastic slotP, int speed, double extrusionDeltaPlastic)
		{
			if (extrusionDeltaPlastic > 0)
			{
				PrinterState
					.GetSlotById(slotP.SlotIndex).Consumption.AddExtrusionAmountPlastic(extrusionDeltaPlastic);
				Extrude extrude = blockFactory
					.CreateExtrusion(slotP.SlotIndex, speed, extrusionDeltaPlastic, 0);
				lastSlot = slotP;
				AddBlock(extrude);
				SlotRetractions[slotP.SlotIndex] = extrusionDeltaPlastic;
			}
		}

		/// <summary>
		/// Unlike the plastic variant, a block is always emitted, even for zero deltas. Only
		/// nonzero deltas overwrite the stored plastic and fiber values.
		/// </summary>
		public void AddExtrusionPF(ISEMPPComposite slotC, double extrusionDeltaPlastic, double extrusionDeltaFiber, int speed)
		{
			PrinterState
				.GetSlotById(slotC.SlotIndex).Consumption.AddExtrusionAmountPlastic(extrusionDeltaPlastic);
			PrinterState
				.GetSlotById(slotC.SlotIndex).Consumption.AddExtrusionAmountFiber(extrusionDeltaFiber);
			Extrude extrude = blockFactory
				.CreateExtrusion(slotC.SlotIndex, speed, extrusionDeltaPlastic, extrusionDeltaFiber);
			AddBlock(extrude);
			if (extrusionDeltaPlastic != 0)
			{
				SlotRetractions[slotC.SlotIndex] = extrusionDeltaPlastic;
			}

			if (extrusionDeltaFiber != 0)
			{
				lastFiberExtrusion[slotC.SlotIndex] = extrusionDeltaFiber;
			}

			lastSlot = slotC;
		}

		public void AddMove(ISEMPPPlastic slotP, IntPoint endPoint, double extrusionDeltaPlastic, int speed,
			double timeCorrection = 0)
		{
			PrinterState
				.GetSlotById(slotP.SlotIndex).Consumption.AddExtrusionAmountPlastic(extrusionDeltaPlastic);
			// The start point is taken from LastPoint before it is advanced to endPoint.
			IntPoint startPoint = new IntPoint(LastPoint);
			Move move = blockFactory.CreateMove(startPoint, endPoint, extrusionDeltaPlastic, 0, speed);
			LastPoint = endPoint;
			AddBlock(move);
			SlotRetractions[slotP.SlotIndex] = extrusionDeltaPlastic;
			lastSlot = slotP;
		}

		public void AddMove(ISEMPPComposite slotC, IntPoint endPoint, double extrusionDeltaPlastic,
			double extrusionDeltaFiber, int speed, double timeCorrection = 0)
		{
			PrinterState
				.GetSlotById(slotC.SlotIndex).Consumption.AddExtrusionAmountPlastic(extrusionDeltaPlastic);
			PrinterState
				.GetSlotById(slotC.SlotIndex).Consumption.AddExtrusionAmountFiber(extrusionDeltaFiber);

			IntPoint startPoint = new IntPoint(LastPoint);
			Move move = blockFactory.CreateMove(startPoint, endPoint, extrusionDeltaPlastic, extrusionDeltaFiber, speed);

			// Both entries are overwritten even when a delta is zero.
			SlotRetractions[slotC.SlotIndex] = extrusionDeltaPlastic;
			lastFiberExtrusion[slotC.SlotIndex] = extrusionDeltaFiber;
			LastPoint = endPoint;
			AddBlock(move);
			lastSlot = slotC;
		}

		/// <summary>
		/// Consumption is reduced by the retract amount for either slot type. A slot missing from
		/// SlotRetractions makes the indexer throw KeyNotFoundException.
		/// </summary>
		public void AddRetract(ISEMPP slot, double retractDeltaPlastic, int speed)
		{
			if (slot is ISEMPPPlastic thr)
			{
				PrinterState
					.GetSlotById(thr.SlotIndex).Consumption.AddExtrusionAmountPlastic(-retractDeltaPlastic);
			}

			if (slot is ISEMPPComposite seppC)
			{
				PrinterState.GetSlotById(seppC.SlotIndex).Consumption.AddExtrusionAmountPlastic(-retractDeltaPlastic);
			}

			Retract retract = blockFactory.CreateRetract(slot.SlotIndex, retractDeltaPlastic, speed);
			AddBlock(retract);
			// Consecutive retracts accumulate: an entry of -1.0 followed by a 0.5 retract becomes
			// -1.5. After an extrusion, a 0.5 retract resets the entry to -0.5.
			if (SlotRetractions[slot.SlotIndex] < 0)
			{
				SlotRetractions[slot.SlotIndex] -= retractDeltaPlastic;
			}
			else
			{
				SlotRetractions[slot.SlotIndex] = -retractDeltaPlastic;
			}

			lastSlot = slot;
		}

		public void AddExtruderHeatupSlow(ISEMPPPlastic slotP, int temperature)
		{
			// The factory receives both the new target and the slot's current temperature, so the
			// slot is updated only after the block is created.
			ExtruderHeatupSlow extruderHeatupSlow = blockFactory.CreateHeatupSlow(
				slotP.SlotIndex, temperature, slotP.Temperature, slotP.Extruder.HeatupSpeed.Total);
			slotP.Temperature = temperature;
			AddBlock(extruderHeatupSlow);
		}
	}
}

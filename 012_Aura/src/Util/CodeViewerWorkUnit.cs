/*
 * Builds per-layer visualization data for a code viewer on a background worker. DoWork first runs
 * SetGeometryData, which walks the print layers in order and groups consecutive layers that share
 * a macro index into one MacroLayerVisualData entry. For each layer it turns brim, skirt, support,
 * model-island and wipe-tower segments into flat LinearMotion entries at the layer's Z height. It
 * then feeds each post-processor block to GCodeUtil.SetCodeBlocks, carrying shared state between
 * calls through ref variables: the current macro and micro layer, the slot type and the feed rate.
 * Progress counts one step per layer plus one per block.
 */
using Aura.Engine.PostProcessor.Blocks;
using Aura.Engine.Util.GeometryBasics;
using Aura.GuiModels.CodeViewer;
using Aura.Models.Enums;
using devDept.Eyeshot.Entities;
using static devDept.Eyeshot.Entities.Toolpath;
using LayersStruct.PrintLayer;
using MSClipperLib;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Aura.Util
{
	class CodeViewerWorkUnit : devDept.WorkUnit
	{
		/// <summary>
		/// Every LinearMotion created from geometry in AddTheGeometryPathData carries this single
		/// motion type.
		/// </summary>
		private const motionType GeometryMotionType = (motionType)2;

		private readonly List<IPrintLayer> _printLayers;
		private readonly List<PPBlock> _codeBlocks;

		/// <summary>
		/// Output of the work unit: one entry per run of consecutive layers sharing a macro index,
		/// each holding its micro layers; filled by SetGeometryData and then handed to
		/// SetCodeBlocks.
		/// </summary>
		public List<MacroLayerVisualData> MacroLayerVisualData;

		public CodeViewerWorkUnit(List<IPrintLayer> printLayers, List<PPBlock> blocks)
		{
			// Both lists are kept by reference, not copied; DoWork reads their Count for the
			// progress total, so neither may be null when DoWork runs.
			_printLayers = printLayers;
			_codeBlocks = blocks;
			MacroLayerVisualData = new List<MacroLayerVisualData>();
		}
		
		/// <summary>
		/// Routes each feature collection of one model island into the motion list of its category
		/// on the given micro layer. Inset outers and inners pass whole segment lists, while micro,
		/// overhang and solid infill segments are wrapped one per list; since
		/// AddTheGeometryPathData emits one motion per segment either way, the resulting motions
		/// are the same. Null collections are skipped.
		/// </summary>
		private void FillFromPrintIsland(MicroLayerVisualData microLayer, LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.IPrintIsland island, double heightInMm)
		{
			if (island.Insets0Plastic != null)
			{
				foreach (var inset0Plastic in island.Insets0Plastic)
				{
					foreach (var outer in inset0Plastic.Outers)
					{
						foreach (var segments in outer)
						{
							if (segments.Any())
							{
								AddTheGeometryPathData(segments, microLayer.Inset0EntityList.ToolpathEntity.MotionList, heightInMm);
							}
						}
					}

					// Inners is checked for null before use but Outers is not, so Outers must be
					// non-null for every entry of Insets0Plastic (and likewise for InsetsXPlastic
					// below).
					if (inset0Plastic.Inners != null && inset0Plastic.Inners.Any())
					{
						foreach (var inner in inset0Plastic.Inners)
						{
							foreach (var segments in inner)
							{
								if (segments.Any())
								{
									AddTheGeometryPathData(segments, microLayer.Inset0EntityList.ToolpathEntity.MotionList, heightInMm);
								}
							}
						}
					}
				}
			}

			if (island.MicroInfill != null)
			{
				foreach (var infill in island.MicroInfill)
				{
					if (infill.SegmentPolygons != null)
					{
						foreach (var polygon in infill.SegmentPolygons)
						{
							foreach (var segment in polygon)
							{
								AddTheGeometryPathData(new List<Segment> { segment }, microLayer.MicroInfillPlasticEntityList.ToolpathEntity.MotionList, heightInMm);
							}
						}
					}
				}
			}

			if (island.OverhangMicroInfill != null)
			{
				foreach (var infill in island.OverhangMicroInfill)
				{
					if (infill.SegmentPolygons != null)
					{
						foreach (var polygon in infill.SegmentPolygons)
						{
							foreach (var segment in polygon)
							{
								AddTheGeometryPathData(new List<Segment> { segment }, microLayer.OverhangMicroInfillEntityList.ToolpathEntity.MotionList, heightInMm);
							}
						}
					}
				}
			}

			if (island.OverhangSolidInfill != null)
			{
				foreach (var infill in island.OverhangSolidInfill)
				{
					if (infill.SegmentPolygons != null)
					{
						foreach (var polygon in infill.SegmentPolygons)
						{
							foreach (var segment in polygon)
							{
								AddTheGeometryPathData(new List<Segment> { segment }, microLayer.OverhangSolidInfillEntityList.ToolpathEntity.MotionList, heightInMm);
							}
						}
					}
				}
			}

			if (island.SolidMicroInfills != null)
			{
				foreach (var infill in island.SolidMicroInfills)
				{
					if (infill.SegmentPolygons != null)
					{
						foreach (var polygon in infill.SegmentPolygons)
						{
							foreach (var segment in polygon)
							{
								AddTheGeometryPathData(new List<Segment> { segment }, microLayer.InfillSolidPlasticEntityList.ToolpathEntity.MotionList, heightInMm);
							}
						}
					}
				}
			}

			if (island.InsetsXPlastic != null)
			{
				foreach (var insetXPlastic in island.InsetsXPlastic)
				{
					foreach (var outer in insetXPlastic.Outers)
					{
						foreach (var segments in outer)
						{
							if (segments.Any())
							{
								AddTheGeometryPathData(segments, microLayer.InsetXpEntityList.ToolpathEntity.MotionList, heightInMm);
							}
						}
					}

					if (insetXPlastic.Inners != null && insetXPlastic.Inners.Any())
					{
						foreach (var inner in insetXPlastic.Inners)
						{
							foreach (var segments in inner)
							{
								if (segments.Any())
								{
									AddTheGeometryPathData(segments, microLayer.InsetXpEntityList.ToolpathEntity.MotionList, heightInMm);
								}
							}
						}
					}
				}
			}

			if (island.SolidInfills != null)
			{
				foreach (var solidInfill in island.SolidInfills)
				{
					foreach (var segments in solidInfill.SegmentPolygons)
					{
						foreach (var segment in segments)
						{
							// Solid micro infill and solid infill both feed
							// InfillSolidPlasticEntityList, so they end up in one category;
							// SegmentPolygons is not null-checked here, unlike the infill
							// collections above.
							AddTheGeometryPathData(new List<Segment> { segment }, microLayer.InfillSolidPlasticEntityList.ToolpathEntity.MotionList, heightInMm);
						}
					}
				}
			}

			if (island.CellularInfills != null)
			{
				foreach (var cellularInfill in island.CellularInfills)
				{
					foreach (var segments in cellularInfill.SegmentPolygons)
					{
						// Cellular infill passes each polygon's segment list whole with no
						// emptiness check; an empty list simply adds no motions.
						AddTheGeometryPathData(segments, microLayer.InfillCellularPlasticEntityList.ToolpathEntity.MotionList, heightInMm);
					}
				}
			}

			if (island.InsetsXFiber != null)
			{
				foreach (var insetXFiber in island.InsetsXFiber)
				{
					foreach (var polygon in insetXFiber.Polygons)
					{
						// Fiber insets and fiber infill keep their segments in polygon.Polygon;
						// empty polygons are skipped.
						if (polygon.Polygon.Any())
						{
							AddTheGeometryPathData(polygon.Polygon, microLayer.InfillInsetXfEntityList.ToolpathEntity.MotionList, heightInMm);
						}
					}
				}
			}

			if (island.FiberInfill != null)
			{
				foreach (var fiberInfill in island.FiberInfill)
				{
					foreach (var polygon in fiberInfill.Polygons)
					{
						if (polygon.Polygon.Any())
						{
							AddTheGeometryPathData(polygon.Polygon, microLayer.InfillFiberEntityList.ToolpathEntity.MotionList, heightInMm);
						}
					}
				}
			}
		}

		/// <summary>
		/// Converts each segment into one LinearMotion from its start to end point, replacing Z
		/// with the layer height so all motions of a layer lie in one plane. The other constructor
		/// arguments are the same for every segment. Motions are appended in segment order; an
		/// empty list adds nothing.
		/// </summary>
		private void AddTheGeometryPathData(List<Segment> geometryData, List<Motion> motionList, double zHeightInMm)
		{
			foreach (var x in geometryData)
			{
				var sp = GCodeUtil.GetPoint3D(x.StartPoint);
				sp.Z = zHeightInMm;
				
				var ep = GCodeUtil.GetPoint3D(x.EndPoint);
				ep.Z = zHeightInMm;

				motionList.Add(new LinearMotion(sp, ep, GeometryMotionType, 5000, 500.0, ""));
			}
		}

		private void SetGeometryData(BackgroundWorker worker, int totalPhases, string progressLabel, ref int progressIndicator)
		{
			// A null or empty layer list leaves MacroLayerVisualData empty and reports no
			// progress.
			if (_printLayers == null || !_printLayers.Any())
			{
				return;
			}

			// Starts at -1 so that a first layer with a non-negative MacroLayerIndex opens a new
			// macro entry.
			var previousMacroLayer = -1;

			foreach (var printLayer in _printLayers)
			{
				var macroIndex = printLayer.MacroLayerIndex + 1;//using [1,...] instead of [0,...]
				var microIndex = printLayer.LayerIndex + 1;//using [1,...] instead of [0,...]
				// AbsoluteZUM is divided by 1000 and rounded to three decimals, e.g. 12345 gives
				// 12.345.
				var zHeightInMm = System.Math.Round(printLayer.AbsoluteZUM / 1000.0, 3);
				
				var microLayerVisualData = new MicroLayerVisualData(microIndex, zHeightInMm);

				// Only consecutive layers are merged: macro indices 0, 0, 1, 0 give three entries
				// holding 2, 1 and 1 micro layers.
				if (previousMacroLayer == macroIndex)
				{
					//update existing macro layer
					MacroLayerVisualData.LastOrDefault()?.MicroLayers.Add(microLayerVisualData);
				}
				else
				{
					//add new macro layer
					previousMacroLayer = macroIndex;
					var newMacroLayer = new MacroLayerVisualData(previousMacroLayer, 0);
					newMacroLayer.MicroLayers.Add(microLayerVisualData);
					MacroLayerVisualData.Add(newMacroLayer);
				}

				//ModelBrim
				if (printLayer.ModelBrim != null && printLayer.ModelBrim.BrimLoops.Any())
				{
					// Calling Any() on BrimLoops and SkirtLoops means those lists must be non-null
					// whenever ModelBrim or ModelSkirt is set.
					foreach (var loop in printLayer.ModelBrim.BrimLoops)
					{
						foreach (var segments in loop)
						{
							AddTheGeometryPathData(segments, microLayerVisualData.BrimEntityList.ToolpathEntity.MotionList, zHeightInMm);
						}
					}
				}

				//ModelSkirt
				if (printLayer.ModelSkirt != null && printLayer.ModelSkirt.SkirtLoops.Any())
				{
					foreach (var loop in printLayer.ModelSkirt.SkirtLoops)
					{
						foreach (var segments in loop)
						{
							AddTheGeometryPathData(segments, microLayerVisualData.SkirtEntityList.ToolpathEntity.MotionList, zHeightInMm);
						}
					}
				}

				//SupportThick
				if (printLayer.SupportThick != null && printLayer.SupportThick.Any())
				{
					// Each support island contributes its perimeters, skipping empty segment
					// lists, and its infill segments to the same motion list.
					foreach (var island in printLayer.SupportThick)
					{
						if (island.Perimeters != null && island.Perimeters.Any())
						{
							foreach (var segment in island.Perimeters)
							{
								if (segment.Any())
								{
									AddTheGeometryPathData(segment, microLayerVisualData.SupportThickEntityList.ToolpathEntity.MotionList, zHeightInMm);
								}
							}
						}

						if(island.Infill != null && island.Infill.Any())
						{
							foreach (var segment in island.Infill)
							{
								AddTheGeometryPathData(segment, microLayerVisualData.SupportThickEntityList.ToolpathEntity.MotionList, zHeightInMm);
							}
						}
					}
				}

				//SupportThin
				if (printLayer.SupportThin != null && printLayer.SupportThin.Any())
				{
					foreach (var island in printLayer.SupportThin)
					{
						if (island.Perimeters != null && island.Perimeters.Any())
						{
							foreach (var segment in island.Perimeters)
							{
								if (segment.Any())
								{
									AddTheGeometryPathData(segment, microLayerVisualData.SupportThickEntityList.ToolpathEntity.MotionList, zHeightInMm);
								}
							}
						}

						if (island.Infill != null && island.Infill.Any())
						{
							foreach (var segment in island.Infill)
							{
								AddTheGeometryPathData(segment, microLayerVisualData.SupportThickEntityList.ToolpathEntity.MotionList, zHeightInMm);
							}
						}
					}
				}

				//SupportInterface
				if (printLayer.SupportInterface != null && printLayer.SupportInterface.Any())
				{
					foreach (var island in printLayer.SupportInterface)
					{
						if (island.Perimeters != null && island.Perimeters.Any())
						{
							foreach (var segment in island.Perimeters)
							{
								if (segment.Any())
								{
									AddTheGeometryPathData(segment, microLayerVisualData.SupportInterfaceEntityList.ToolpathEntity.MotionList, zHeightInMm);
								}
							}
						}

						if (island.Infill != null && island.Infill.Any())
						{
							foreach (var segment in island.Infill)
							{
								AddTheGeometryPathData(segment, microLayerVisualData.SupportInterfaceEntityList.ToolpathEntity.MotionList, zHeightInMm);
							}
						}
					}
				}

				//Models[]
				foreach (var model in printLayer.Models)
				{
					// Models is iterated without a null check, while each model's Islands may be
					// null or empty.
					if (model.Islands != null && model.Islands.Any())
					{
						foreach (var island in model.Islands)
						{
							FillFromPrintIsland(microLayerVisualData, island, zHeightInMm);
						}
					}
				}

				//WipeTower
				foreach (var polygon in printLayer.WTPrintPolygons)
				{
					// Each wipe-tower polygon is a segment list; WTPrintPolygons must be non-null.
					AddTheGeometryPathData(polygon, microLayerVisualData.WipeTowerEntityList.ToolpathEntity.MotionList, zHeightInMm);
				}

				// One progress step per print layer; this phase never checks for cancellation, so
				// it runs through every layer before DoWork first checks.
				UpdateProgress(++progressIndicator, totalPhases, progressLabel, worker, false);
			}
		}

		public override void DoWork(BackgroundWorker worker,DoWorkEventArgs doWorkEventArgs)
		{
			// The total covers one step per layer from SetGeometryData and one per code block, so
			// progress reaches its end only when both phases finish.
			var totalPhases = _printLayers.Count + _codeBlocks.Count;
			var progressIndicator = 0;

			var progressLabel = "Preparing Rendering Data...";

			// These values are shared across all SetCodeBlocks calls through ref, so each block
			// sees what earlier blocks left; they start at None, 0, a default IntPoint, 0 and
			// null.
			var lastSlotType = SlotType.None;
			var macroLayerIndex = 0;
			var extrusionRelative = new IntPoint();
			var feedRate = 0;

			MicroLayerVisualData currentMicroLayerData = null;
			MacroLayerVisualData currentMacroLayerData = null;

			//get us some initial segments data.
			SetGeometryData(worker, totalPhases, progressLabel, ref progressIndicator);

			// Geometry runs before this try, so MacroLayerVisualData already holds every layer
			// when blocks are processed, and an exception from the geometry phase is not caught
			// here.
			try
			{
				foreach (var wuBlock in _codeBlocks)
				{
					// On cancellation DoWork returns early, leaving geometry plus whatever blocks
					// were already applied.
					if (!UpdateProgressAndCheckCancelled(++progressIndicator, totalPhases, progressLabel, worker, doWorkEventArgs))
					{
						return;
					}

					// Blocks must be processed in list order, since each call updates the shared
					// ref state used by the next.
					GCodeUtil.SetCodeBlocks(wuBlock, MacroLayerVisualData, ref currentMacroLayerData, ref currentMicroLayerData, ref lastSlotType, ref macroLayerIndex, ref extrusionRelative, ref feedRate);
				}
			}
			catch (System.Exception exc)
			{
				// Any exception stops the remaining blocks; only the message is written to the
				// console and DoWork returns normally with partial data.
				System.Console.WriteLine($"Error while processing code blocks: {exc.Message}");
			}
		}
	}
}

/*
 * Builds the wipe tower's toolpaths from profile settings, once, in the constructor. It scales
 * position, width and length by 1000 into a rectangle, makes tower loops and brim loops by
 * offsetting that rectangle, then orders both through the polygon optimizer. It also keeps the
 * plain rectangle as ClearPolygon and its centre as PointForChange.
 */
using System.Collections.Generic;
using System.Linq;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.PolygonOptimizer;

using MSClipperLib;

using SettingsDB.Models;

namespace LayersStruct.PrintLayer
{
	public class WipeTower : IWipeTower
	{
		public List<List<Segment>> PrintPolygons { get; private set; }

		public List<List<Segment>> Brim { get; private set; }

		public List<Segment> ClearPolygon { get; private set; }

		public IntPoint PointForChange { get; private set; }

		readonly SessionSet _sessionSet;

		readonly PolygonOptimizer _polygonOptimizer;

		public WipeTower(SessionSet sessionSet) {
			_sessionSet = sessionSet;
			_polygonOptimizer = new PolygonOptimizer();
			Brim = new List<List<Segment>>();
			PrintPolygons = new List<List<Segment>>();

			_fillBaseData();
		}

		void _fillBaseData() {
			int startPosX = (int)(_sessionSet.Profile.WipeTowerPosX * 1000.0);
			int startPosY = (int)(_sessionSet.Profile.WipeTowerPosY * 1000.0);
			int width = (int)(_sessionSet.Profile.WipeTowerWidth * 1000.0);
			int height = (int)(_sessionSet.Profile.WipeTowerLength * 1000.0);

			var towerPolygon = new List<IntPoint> {
				new IntPoint(startPosX + width, startPosY + height),
				new IntPoint(startPosX, startPosY + height),
				new IntPoint(startPosX, startPosY),
				new IntPoint(startPosX + width, startPosY)
			};
			// The first loop is offset by minus half an extrusion width and each later loop by one
			// more width: with width 400 and three loops the offsets are -200, 200, 600.
			int offset = -_sessionSet.Profile.Inset0EWUM / 2;

			for (int i = 0; i < _sessionSet.Profile.WipeTowerLoopsCount; i++, offset += _sessionSet.Profile.Inset0EWUM)
			{
				PrintPolygons.Add(towerPolygon.Offset(offset).First().PointsToSegments(true));
			}

			var clearTowerPolygon = default(IntPoint);

			// The offset carries on from the tower loops rather than restarting, so brim loops
			// continue outward with rounded corners.
			for (int i = _sessionSet.Profile.WipeTowerBrimLoopsCount; i > 0; i--, offset += _sessionSet.Profile.Inset0EWUM)
			{
				Brim.Add(towerPolygon.OffsetRound(offset).First().PointsToSegments(true));
			}
			// Loops were added inner to outer, so after this the outermost comes first.
			Brim.Reverse();

			int minDistance = (int)(1.5 * _sessionSet.Profile.Inset0EWUM);
			// The same point variable goes by ref to both calls, so the brim call receives
			// whatever this call left in it.
			PrintPolygons = _polygonOptimizer.Optimize(PrintPolygons, PolygonOptimizer.GetPointByClosestPoint, ref clearTowerPolygon, minDistance);
			Brim = _polygonOptimizer.OptimizeWithoutReorder(Brim, PolygonOptimizer.GetPointByClosestPoint, ref clearTowerPolygon);

			ClearPolygon = towerPolygon.PointsToSegments(true);
			// The centre of the unshifted rectangle, at Z zero.
			PointForChange = new IntPoint(width / 2 + startPosX, height / 2 + startPosY, 0);
		}
	}
}

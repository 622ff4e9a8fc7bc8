/*
 * Writes diagnostic text files of geometry into one fixed directory, each file named by a number.
 * A caller first gets that number from InitPrintFile or InitPrintFileMinus, which create an empty
 * file. The caller then passes the number to the Print methods, which append coordinates as
 * G-code-like moves or comment lines, and may remove the file with DeletePrintFile. Every method
 * does nothing while PrintCimco is false. The two static counters are the only shared state and
 * are changed atomically, so concurrent callers on different threads get distinct counter values.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using MSClipperLib;
using System.Text;
using System.Globalization;
using Aura.Engine.Util.GeometryBasics.BoostVoronoiLib;
using Aura.Engine.Util.GeometryBasics.BoostVoronoiLib.Outputs;

namespace Aura.Engine.Util.GeometryBasics
{
    public static class PrintThinLines
    {
        /// <summary>
        /// Shared across threads and changed only through Interlocked, so each InitPrintFile call
        /// sees its own counter value.
        /// </summary>
        private static long _printBaseCounter;
        /// <summary>
        /// Counts down from zero, so for non-negative layers InitPrintFileMinus yields negative
        /// file numbers.
        /// </summary>
        private static long _printBaseCounterMinus;
        /// <summary>
        /// Prepended directly to each file name, so it must end in a path separator.
        /// </summary>
        private static readonly string Dir = @"D:\";

        /// <summary>
        /// Master switch: when false, every method returns before touching the file system and both
        /// Init methods return 0.
        /// </summary>
        public static bool PrintCimco { get; set; } = true;

        public static long InitPrintFile(long layer)
        {
            long printIndex = 0;
            if (PrintCimco)
            {
                // Number is the atomic counter plus layer times 100000, computed in long. For
                // example, layer 3 with the counter reaching 5 gives 300005 and the file
                // 300005.txt.
                printIndex = Interlocked.Increment(ref _printBaseCounter)
                    + layer * 100000;
                // Opening with append false creates the file or empties an existing one; it is
                // closed at the end of the method, leaving an empty file for later appends.
                using var sw = new StreamWriter(Dir + printIndex.ToString() + ".txt", false, Encoding.Default);
                // Switches the calling thread to ru-RU, whose comma decimal separator then appears
                // in doubles formatted on this thread, such as the rounded coordinates written
                // later.
                Thread.CurrentThread.CurrentCulture = new CultureInfo(@"ru-RU");
            }
            return printIndex;
        }

        public static long InitPrintFileMinus(int layer)
        {
            long printIndex = 0;
            if (PrintCimco)
            {
                // Decrements first, then subtracts layer times 1000000 as long. For example, layer
                // 2 with the counter at -1 gives -2000001.
                printIndex = Interlocked.Decrement(ref _printBaseCounterMinus)
                    - layer * 1000000L;
                using var sw = new StreamWriter(Dir + printIndex.ToString() + ".txt", false, Encoding.Default);
                Thread.CurrentThread.CurrentCulture = new CultureInfo(@"ru-RU");
            }
            return printIndex;
        }

        public static void DeletePrintFile(long n)
        {
            if (!PrintCimco)
                return;
            // Removes only the base file; the Island and not_circle files written for the same
            // number are left in place.
            File.Delete(Dir + n.ToString() + ".txt");
        }

        public static void PrintCode(List<List<IntPoint>> islandArea, long n, long maxProximityDistance, long minProximityDistance, long tryingEWUM)
        {
            if (!PrintCimco)
                return;
            // Appends to the file made by an Init call, or creates it if it is missing.
            using var sw = new StreamWriter(Dir + n.ToString() + ".txt", true, Encoding.Default);
            int index = 0;
            var islandStart = new List<string>();
            foreach (var island in islandArea)
            {
                // A null island ends the whole method, so the remaining islands and the closing
                // M30 and distance lines are not written.
                if (island == null)
                    return;
                index++;
                // Each island numbers its points from 1000 times its 1-based index, so the second
                // island uses 2000, 2001 and so on; raw integer coordinates are written unscaled.
                int printPointIndex = 1000 * index;
                string start = @"G81 P" + index.ToString() + @" R0 Z-0.05 H-1 I-0.2 F1000 S2000 K0ubrlen";
                islandStart.Add("P" + index.ToString());
                foreach (var point in island)
                {
                    sw.WriteLine(@"M21 N" + printPointIndex.ToString() + @"ubrlen" + @"M17 X" + point.X.ToString() + @"ubrlen" + @"Y" + point.Y.ToString() + @"ubrlen");
                    // The header line collects the number of every point and is written after that
                    // island's point lines.
                    start += @"ubrlen" + @" N" + printPointIndex.ToString() + @"ubrlen";
                    printPointIndex++;
                }
                start += @"ubrlen" + @"M02";
                sw.WriteLine(start);
            }
            // Final line lists all island labels as P1 P2 and so on, and the line after it holds
            // the three distance values.
            sw.WriteLine(@"M30 " + string.Join(@" ", islandStart) + @"ubrlen" + @"M02");
            sw.WriteLine(@"maxProximityDistance: " + maxProximityDistance.ToString() + @"ubrlen" + minProximityDistance.ToString() + @"ubrlen" + tryingEWUM.ToString());
        }

        public static void PrintIsland(List<List<List<IntPoint>>> islands, int tool, string comment, long n)
        {
            if (!PrintCimco)
                return;
            // Writes to a separate file with the Island suffix, next to the base file.
            using var sw = new StreamWriter(Dir + n.ToString() + "Island.txt", true, Encoding.Default);
            sw.WriteLine(string.Format("( {0}ubrlen )", tool));
            sw.WriteLine(comment);
            // The tool header and comment are written even when islands is null.
            if(islands == null)
                return;
            foreach (var islandArea in islands)
            {
                foreach (var islandWall in islandArea)
                {
                    if (islandWall == null)
                        continue;
                    var isFirst = false;
                    IntPoint prev = default;
                    foreach (var point in islandWall)
                    {
                        // The first point is written twice: a G00 rapid move to reach it, then a
                        // G01 move at the same place.
                        if (!isFirst)
                        {
                            // Coordinates are divided by 1000 and rounded to three decimals, so X
                            // 12345 becomes 12.345.
                            sw.WriteLine("G00 X" + System.Math.Round(point.X / 1000d, 3) + " Y" + System.Math.Round(point.Y / 1000d, 3) + " Z" + System.Math.Round(point.Z / 1000d, 3));
                            isFirst = true;
                            prev = point;
                        }
                        sw.WriteLine("G01 X" + System.Math.Round(point.X / 1000d, 3) + " Y" + System.Math.Round(point.Y / 1000d, 3) + " Z" + System.Math.Round(point.Z / 1000d, 3) + " E" + 0.001);
                    }
                    // Returns to the wall's first point to close the loop; this move carries no Z.
                    sw.WriteLine("G01 X" + System.Math.Round(prev.X / 1000d, 3) + " Y" + System.Math.Round(prev.Y / 1000d, 3) + " E" + 0.001);
                }
            }
        }

        public static void PrintIslandNotCircle(List<List<List<IntPoint>>> islands, int tool, string comment, long n)
        {
            if (!PrintCimco)
                return;
            // Unlike PrintIsland, walls are not closed back to their first point, and every move
            // uses G01, with a feed of 1000 in place of an E value.
            using var sw = new StreamWriter(Dir + n.ToString() + "not_circle.txt", true, Encoding.Default);
            sw.WriteLine(string.Format("( {0}ubrlen )", tool));
            sw.WriteLine(comment);
            if(islands == null)
                return;
            foreach (var islandArea in islands)
            {
                foreach (var islandWall in islandArea)
                {
                    if (islandWall == null)
                        continue;
                    var isFirst = false;
                    foreach (var point in islandWall)
                    {
                        if (!isFirst)
                        {
                            sw.WriteLine("G01 X" + Math.Round(point.X / 1000d, 3) + " Y" + Math.Round(point.Y / 1000d, 3) + " Z" + Math.Round(point.Z / 1000d, 3));
                            isFirst = true;
                        }
                        sw.WriteLine("G01 X" + Math.Round(point.X / 1000d, 3) + " Y" + Math.Round(point.Y / 1000d, 3) + " Z" + Math.Round(point.Z / 1000d, 3) + " F1000");
                    }
                }
            }
        }

        public static void PrintPolylines(List<PolygonHelper.PolylineWithWidth> islands, int tool, string comment, long n)
        {
            if (!PrintCimco)
                return;
            using var sw = new StreamWriter(Dir + n.ToString() + ".txt", true, Encoding.Default);
            // Each entry holds its segment in Item1. Only endpoints are written, so the segments
            // are drawn as one connected path from the first start point.
            sw.WriteLine(string.Format("( {0}ubrlen regionType:{1} )", tool, comment));
            int index = 1;
            foreach (var islandWall in islands)
            {
                sw.WriteLine(string.Format("island #{0}", index));
                var isFirst = true;
                foreach (var point in islandWall.Segments)
                {
                    if (isFirst)
                    {
                        sw.WriteLine("G00 X" + Math.Round(point.Item1.StartPoint.X / 1000d, 3) + " Y" + Math.Round(point.Item1.StartPoint.Y / 1000d, 3));
                        isFirst = false;
                    }
                    sw.WriteLine("G01 X" + Math.Round(point.Item1.EndPoint.X / 1000d, 3) + " Y" + Math.Round(point.Item1.EndPoint.Y / 1000d, 3) + " E" + 0.001);
                }

                index++;
            }
        }

        public static void PrintSegments(List<List<Segment>> islands, int tool, string comment, long n)
        {
            if (!PrintCimco)
                return;
            using var sw = new StreamWriter(Dir + n.ToString() + ".txt", true, Encoding.Default);
            sw.WriteLine(string.Format("( {0}ubrlen regionType:{1} )", tool, comment));
            // When TrueAny is false, the method ends after the header line.
            if (!islands.TrueAny())
                return;
            int index = 1;
            foreach (var islandWall in islands)
            {
                sw.WriteLine(string.Format("island #{0}", index));
                var isFirst = true;
                // Only the first segment's start is moved to, and later segments are joined end to
                // end, so any gap between segments is drawn as a line.
                foreach (var point in islandWall)
                {
                    if (isFirst)
                    {
                        sw.WriteLine("G00 X" + Math.Round(point.StartPoint.X / 1000d, 3) + " Y" + Math.Round(point.StartPoint.Y / 1000d, 3));
                        isFirst = false;
                    }
                    sw.WriteLine("G01 X" + Math.Round(point.EndPoint.X / 1000d, 3) + " Y" + Math.Round(point.EndPoint.Y / 1000d, 3) + " E" + 0.001);
                }

                index++;
            }
        }

        public static void PrintFullSegments(List<List<Segment>> islands, int tool, string comment, long n)
        {
            if (!PrintCimco)
                return;
            using var sw = new StreamWriter(Dir + n.ToString() + ".txt", true, Encoding.Default);
            sw.WriteLine(string.Format("( {0} regionType:{1} )", tool, comment));
            if (!islands.TrueAny())
                return;
            int index = 1;
            foreach (var islandWall in islands)
            {
                sw.WriteLine(string.Format("island #{0}", index));
                // Every segment gets its own G00 to its start, so disconnected segments are shown
                // apart from each other instead of joined.
                foreach (var point in islandWall)
                {
                    sw.WriteLine("G00 X" + Math.Round(point.StartPoint.X / 1000d, 3) + " Y" + Math.Round(point.StartPoint.Y / 1000d, 3));
                    sw.WriteLine("G01 X" + Math.Round(point.EndPoint.X / 1000d, 3) + " Y" + Math.Round(point.EndPoint.Y / 1000d, 3) + " E" + 0.001);
                }

                index++;
            }
        }

        public static void PrintEdges(List<Edge> edges, BoostVoronoi voronoi, int tool, long n)
        {
            if (!PrintCimco)
                return;
            using var sw = new StreamWriter(Dir + n.ToString() + ".txt", true, Encoding.Default);
            sw.WriteLine(string.Format("( {0}ubrlen )", tool));
            foreach (var edge in edges)
            {
                // Only finite edges are written, because both the start and end vertex points are
                // read.
                if(!edge.IsFinite)
                    continue;
                var start = edge.StartVertex.Point;
                sw.WriteLine("( S" + Math.Round(start.X / 1000d, 3) + @"ubrlen" + Math.Round(start.Y / 1000d, 3));
                IntPoint end = edge.EndVertex.Point;
                // Edges are written as parenthesized comment lines carrying the start point, end
                // point and both vertex indices, not as moves.
                sw.WriteLine(@"( E" + Math.Round(end.X / 1000d, 3) + @"ubrlen" + Math.Round(end.Y / 1000d, 3) + @" T" + @"ubrlen" + edge.StartVertexIndex + @"ubrlen" + edge.EndVertexIndex + " )");
            }
        }
    }
}

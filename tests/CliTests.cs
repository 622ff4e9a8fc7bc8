/*
 * Runs the command-line slicer end to end on the example inputs under 015_AuraCLI/examples. Most
 * tests build Program.Options through Slice, run SlicingProcessor in process, and read the written
 * G-code back as text, checking it with the small parsers Coordinate, Moves and
 * ExtrusionsPerLayer. Each instance points SettingsDB.Global.CommonApplicationData at a fresh
 * temporary folder and Dispose restores it, so project stores open there. The SettingsDB
 * collection keeps these tests apart from the other tests that touch that global.
 * BadCallsAreRefusedWithTheirExitCodes instead starts the built aura.cli.dll through dotnet and
 * checks its exit codes and error text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Aura.CLI;
using LM;
using Xunit;

namespace Aura.Tests
{
    /// <summary>
    /// The command-line jobs on the shipped example inputs: SlicingProcessor as Program creates it,
    /// and the built program itself for the exit codes.
    /// </summary>
    [Collection("SettingsDB")]
    public class CliTests : IDisposable
    {
        /// <summary>
        /// Static initializers run in textual order and Examples is built from Root, so Root must
        /// stay declared first.
        /// </summary>
        private static readonly string Root = FindRoot();
        private static readonly string Examples = Path.Combine(Root, "015_AuraCLI", "examples");
        private readonly string _folder = Directory.CreateTempSubdirectory("cli-").FullName;
        /// <summary>
        /// Instance field initializers run before the constructor body, so this captures the global
        /// value before the constructor replaces it with _folder.
        /// </summary>
        private readonly string _root = SettingsDB.Global.CommonApplicationData;

        /// <summary>Projects open through a settings store under the temporary folder.</summary>
        public CliTests() => SettingsDB.Global.CommonApplicationData = _folder;

        public void Dispose()
        {
            SettingsDB.Global.CommonApplicationData = _root;
            // Pooled SQLite connections could keep database files in the folder open, which would
            // make the recursive delete below fail.
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            Directory.Delete(_folder, true);
        }

        private static string FindRoot()
        {
            var folder = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(folder, "015_AuraCLI"))) folder = Path.GetDirectoryName(folder);
            return folder;
        }

        private static string Example(string name) => Path.Combine(Examples, name);

        /// <summary>
        /// Each call writes to a new GUID-named .gcode file in the temporary folder, so several
        /// slices in one test never collide. A null model list becomes an empty one.
        /// </summary>
        private string Slice(IEnumerable<string> models = null, string input = null, string session = null, string project = null, bool center = false)
        {
            var output = Path.Combine(_folder, Guid.NewGuid() + ".gcode");
            var options = new Program.Options(models ?? new List<string>(), input, session, project, output, center, false);
            var cwd = Directory.GetCurrentDirectory();
            // The current directory is switched to the examples folder for the run, so relative
            // paths resolve there even for inputs copied to the temporary folder. The finally
            // block restores it even when Process returns false and the assertion throws.
            Directory.SetCurrentDirectory(Examples);
            try
            {
                Assert.True(new SlicingProcessor().Process(options, new LicenseManager()));
            }
            finally
            {
                Directory.SetCurrentDirectory(cwd);
            }

            return File.ReadAllText(output);
        }

        private static double Coordinate(string line, char axis)
        {
            // RemoveEmptyEntries ensures w[0] exists. The first word starting with the axis letter
            // is parsed with the invariant culture, so "G1 X100.5 Y80 E1.2" with 'Y' gives 80, and
            // a missing axis gives NaN.
            var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).FirstOrDefault(w => w[0] == axis);
            return word == null ? double.NaN : double.Parse(word.Substring(1), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Only G1 lines that give X count, so moves that set only Y, Z or E are left out.
        /// </summary>
        private static List<string> Moves(string gcode) => gcode.Split('\n').Where(l => l.StartsWith("G1 X")).ToList();

        /// <summary>Extruding moves per layer, the layers split by their M117 lines.</summary>
        private static List<int> ExtrusionsPerLayer(string gcode) =>
            gcode.Split("M117 Layer").Skip(1).Select(layer => layer.Split('\n').Count(l => l.StartsWith("G1 X") && l.Contains(" E"))).ToList();

        [Fact]
        public void ModelWithSessionGivesLayersInsideTheBedWithGrowingExtrusion()
        {
            var gcode = Slice(new[] { Example("part.stl") }, session: Example("settings.aus.json"), center: true);

            // A header such as "; Layer count: 120" splits on ':' into " 120", which int.Parse
            // accepts despite the leading space.
            var layers = int.Parse(gcode.Split('\n').First(l => l.StartsWith("; Layer count:")).Split(':')[1]);
            // Each layer must have its own M117 section, because ExtrusionsPerLayer counts the
            // pieces after each "M117 Layer".
            Assert.Equal(layers, ExtrusionsPerLayer(gcode).Count);
            // The highest Z on any G1 line must fall between 19.7 and 20.0.
            var top = gcode.Split('\n').Where(l => l.StartsWith("G1") && l.Contains(" Z")).Max(l => Coordinate(l, 'Z'));
            Assert.InRange(top, 19.7, 20.0);
            var moves = Moves(gcode);
            // With center set, every X and every given Y stays within 80..120, the square around
            // the point 100,100 where centring puts the part.
            Assert.All(moves, m => Assert.InRange(Coordinate(m, 'X'), 80, 120));
            Assert.All(moves.Where(m => m.Contains(" Y")), m => Assert.InRange(Coordinate(m, 'Y'), 80, 120));
            // If the first 200 extruding moves are equal to their own sorted order, E never
            // decreases across them.
            var e = moves.Where(m => m.Contains(" E")).Take(200).Select(m => Coordinate(m, 'E')).ToList();
            Assert.Equal(e.OrderBy(v => v), e);

            // The example printer's start code asks for the print job's time and material.
            var info = Newtonsoft.Json.Linq.JObject.Parse(gcode.Split('\n').Single(l => l.StartsWith("; PRINT_JOB_INFO: ")).Substring(18));
            // The header must report a positive print time.
            Assert.True((double)info["time"] > 0);
            // The header must also report a positive material weight for extruder 0.
            Assert.True((double)info["extruders"]["0"]["p"]["cons-g"] > 0);
        }

        [Fact]
        public void TwoModelsArePrintedInOneGCode()
        {
            // Without center the models are not moved to the bed's middle, so each one shows up in
            // its own region of X and Y.
            var gcode = Slice(new[] { Example("part.stl"), Example("block.stl") }, session: Example("settings.aus.json"));

            var moves = Moves(gcode);
            Assert.Contains(moves, m => Coordinate(m, 'X') < 20 && Coordinate(m, 'Y') < 20);
            Assert.Contains(moves, m => Coordinate(m, 'X') > 40 && Coordinate(m, 'X') < 50 && Coordinate(m, 'Y') > 40);
        }

        [Fact]
        public void InputFileAppliesItsLayupRuleOverItsHeightRange()
        {
            var ruleGCode = Slice(input: Example("parts.json"), session: Example("settings.aus.json"));
            var withRule = ExtrusionsPerLayer(ruleGCode);
            var plainInput = Path.Combine(_folder, "parts.json");
            // The copy differs from the example only in the wall count it gives. If the exact text
            // "\"InsetXPCount\": 4" is not found, the copy is identical and the NotEqual check
            // below fails.
            File.WriteAllText(plainInput, File.ReadAllText(Example("parts.json")).Replace("\"InsetXPCount\": 4", "\"InsetXPCount\": 2"));
            var plainGCode = Slice(input: plainInput, session: Example("settings.aus.json"));
            var plain = ExtrusionsPerLayer(plainGCode);

            // The rule and the mask raise the inner wall count from 2 to 4 in the first layers.
            Assert.Equal(plain.Count, withRule.Count);
            // The two files must have the same number of layers but differ in the extrusion counts
            // of their first ten layers.
            Assert.NotEqual(plain.Take(10), withRule.Take(10));
            // The block under its full mask (X 95..110) is printed with the mask's settings, not cut away.
            Assert.All(new[] { ruleGCode, plainGCode }, g => Assert.Contains(Moves(g.Split("M117 Layer")[1]), m => m.Contains(" E") && Coordinate(m, 'X') > 95));
        }

        [Fact]
        public void ProjectIsSlicedWithItsOwnSession()
        {
            var error = new StringWriter();
            var console = Console.Error;
            // Console.Error is redirected so the processor's warnings can be checked, and it is
            // restored in the finally block even if Slice throws.
            Console.SetError(error);
            string gcode;
            try
            {
                gcode = Slice(project: Example("part.auprojx"));
            }
            finally
            {
                Console.SetError(console);
            }

            // The output must carry the Marlin export marker and contain moves.
            Assert.Contains("; Export type: MARLIN", gcode);
            Assert.NotEmpty(Moves(gcode));
            // The store wrote every override column, the enum ones too; none differs from its base.
            Assert.DoesNotContain("reset to their base", error.ToString());
            // The project has no mask, so none is left out.
            Assert.DoesNotContain("Masks are not available", error.ToString());
        }

        [Fact]
        public void ProjectUnderTheRefusingLicenceIsSlicedWithoutItsOpenOverrideAndMask()
        {
            // The example project exported again by the store, with the OPEN-only layer height
            // overridden (0.2 over 0.3) and a full mask that adds inner walls to the whole part.
            SettingsDB.DataBase.InitialDataBase.InitDataBase();
            // The adapter factory's handler rethrows every error it receives, so any store failure
            // fails the test at once.
            var store = new SettingsDB.StoreManager.StoreManager(new SettingsDB.Factory.StoreFactory(new SettingsDB.Factory.AdapterFactory((sender, e) => throw e)), new LicenseManager());
            // The example project is opened with the OPEN edition package. It must hold exactly
            // one entity, which Single enforces.
            var entity = store.OpenDBProject(Example("part.auprojx"), LM.Enums.EditionPackage.OPEN, true).Entities.Single();
            store.SessionModel.Profile.MacroLayerHeight.Total = 0.2;
            // The mask reuses the entity's own model, so under a full mask its inner wall count of
            // 4 would cover the whole part.
            var mask = new SettingsDB.Settings.MaskRule(1, 0, store.SessionModel.Profile, entity.GUID, false) { ModelName = "mask", ModelType = "STL", Model = entity.Model };
            mask.MaskType.Total = Aura.Models.Enums.MaskType.FULL_MASK;
            mask.InsetXPCount.Total = 4;
            entity.MaskRules.Add(mask);
            var project = Path.Combine(_folder, "project.auprojx");
            // The export reuses the example's project info, so the new file differs only in the
            // layer height override and the mask.
            store.ExportProject(project, new List<SettingsDB.Settings.ProjectSettings.EntityWithLayupData> { entity }, store.GetProjectInfo(Example("part.auprojx")));

            // Under a new LicenseManager, which LicenseTests show is limited to NEAT, the edited
            // project must give exactly the moves of the unedited one.
            Assert.Equal(Moves(Slice(project: Example("part.auprojx"))), Moves(Slice(project: project)));
        }

        [Fact]
        public void FiberSessionGivesReinforcedMoves()
        {
            var plastic = Slice(new[] { Example("part.stl") }, session: Example("settings.aus.json"), center: true);
            var fiber = Slice(new[] { Example("part.stl") }, session: Example("fiber.aus.json"), center: true);

            // The substring check rules out every ";TYPE:REINFORCE" variant in the plastic output,
            // while the fiber output must contain the contour kind.
            Assert.DoesNotContain(";TYPE:REINFORCE", plastic);
            Assert.Contains(";TYPE:REINFORCE_CONTOUR", fiber);
        }

        [Fact]
        public void AThinWalledPartGetsThinLinesAlongItsWall()
        {
            // A wall 20 mm long, 1.2 mm thick and 3 mm high: inset 0 leaves a strip too narrow for
            // the inner walls along its middle.
            var corners = new[] { "0 0 0", "20 0 0", "20 1.2 0", "0 1.2 0", "0 0 3", "20 0 3", "20 1.2 3", "0 1.2 3" };
            // Corners 0..3 form the bottom and 4..7 the top, so 36 indices make 12 triangles, two
            // for each of the six faces.
            var faces = new[] { 0, 2, 1, 0, 3, 2, 4, 5, 6, 4, 6, 7, 0, 1, 5, 0, 5, 4, 2, 3, 7, 2, 7, 6, 3, 0, 4, 3, 4, 7, 1, 2, 6, 1, 6, 5 };
            var stl = Path.Combine(_folder, "wall.stl");
            // The solid is written as ASCII STL with zero normals, one facet per index triple.
            File.WriteAllText(stl, "solid wall\n" + string.Concat(faces.Chunk(3).Select(f =>
                "facet normal 0 0 0\nouter loop\n" + string.Concat(f.Select(i => "vertex " + corners[i] + "\n")) + "endloop\nendfacet\n")) + "endsolid wall\n");

            var gcode = Slice(new[] { stl }, session: Example("settings.aus.json"), center: true);

            // Lines of solid fill that run along the wall's middle (Y 100 once centred).
            var thinLines = 0;
            // Position starts at the origin. A G1 line without X or Y keeps the last value,
            // because NaN from Coordinate is replaced by the previous one.
            double x = 0, y = 0;
            var type = "";
            foreach (var line in gcode.Split('\n'))
            {
                // The type comes from the most recent ;TYPE: line and applies to every move until
                // the next one.
                if (line.StartsWith(";TYPE:")) type = line.Trim();
                if (!line.StartsWith("G1")) continue;
                double nx = Coordinate(line, 'X'), ny = Coordinate(line, 'Y');
                nx = double.IsNaN(nx) ? x : nx;
                ny = double.IsNaN(ny) ? y : ny;
                // Centred, the 20 mm wall spans X 90..110 and Y 99.4..100.6. A thin line is an
                // extruding solid-fill move that starts and ends within 0.05 of Y 100 and covers
                // more than 15 mm of X.
                if (type == ";TYPE:SOLID_FILL" && line.Contains(" E") && Math.Abs(y - 100) < 0.05 && Math.Abs(ny - 100) < 0.05 && Math.Abs(nx - x) > 15)
                    thinLines++;
                (x, y) = (nx, ny);
            }

            Assert.True(thinLines >= 5, $"{thinLines} thin lines");
        }

        private (int code, string error) Run(params string[] args)
        {
            // Takes the first aura.cli.dll found anywhere under bin, whatever its configuration or
            // target folder, so the program must have been built before this test runs.
            var program = Directory.GetFiles(Path.Combine(Root, "015_AuraCLI", "bin"), "aura.cli.dll", SearchOption.AllDirectories).First();
            // The working directory is the examples folder, so relative arguments such as
            // "part.stl" resolve there.
            var start = new ProcessStartInfo("dotnet") { RedirectStandardError = true, RedirectStandardOutput = true, WorkingDirectory = Examples };
            start.ArgumentList.Add(program);
            foreach (var arg in args) start.ArgumentList.Add(arg);
            using var process = Process.Start(start);
            // Standard error is read asynchronously while standard output is drained
            // synchronously, so neither pipe can fill up and stall the child before WaitForExit.
            var error = process.StandardError.ReadToEndAsync();
            process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return (process.ExitCode, error.Result);
        }

        [Fact]
        public void BadCallsAreRefusedWithTheirExitCodes()
        {
            var existing = Path.Combine(_folder, "existing.gcode");
            File.WriteAllText(existing, "");
            var empty = Path.Combine(_folder, "empty.json");
            File.WriteAllText(empty, "");
            var malformed = Path.Combine(_folder, "malformed.json");
            File.WriteAllText(malformed, "{\"Session\": [");
            var output = Path.Combine(_folder, "out.gcode");

            // Leaving out -o must give exit code 1 with an error that names --output.
            var (code, error) = Run("-m", "part.stl", "-s", "settings.aus.json");
            Assert.Equal(1, code);
            Assert.Contains("--output", error);

            (code, error) = Run("-m", "part.stl", "-s", "settings.aus.json", "-o", existing);
            Assert.Equal(2, code);
            Assert.Contains("exists", error);

            (code, error) = Run("-m", "missing.stl", "-s", "settings.aus.json", "-o", output);
            Assert.Equal(2, code);
            Assert.Contains("missing.stl", error);

            // A missing session, an empty one and a truncated JSON one must each give exit code 2
            // with some error text.
            foreach (var session in new[] { "missing.json", empty, malformed })
            {
                (code, error) = Run("-m", "part.stl", "-s", session, "-o", output);
                Assert.Equal(2, code);
                Assert.NotEmpty(error.Trim());
            }

            // None of the refused calls may have created the output file.
            Assert.False(File.Exists(output));
        }
    }
}

/*
 * Writes memento settings to files and reads them back through SettingsStore, and checks that bad
 * or missing file values are replaced by defaults. It also compares the first-layer feed of two
 * infill settings classes with what ExtrusionCalculator gives for the same inputs.
 */
using System.Collections.Generic;
using System.IO;
using Aura.Engine.Util;
using Settings;
using Settings.Entities.Infill;
using Settings.Material;
using Settings.Memento;
using Settings.Printer;
using Settings.Stores;
using Xunit;

namespace Aura.Tests
{
    public class SettingsMementoTests
    {
        /// <summary>
        /// A random name in the temp folder keeps test files apart, and the caller picks the
        /// extension.
        /// </summary>
        private static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + extension);
        }

        [Fact]
        public void ExportedProfileReadsBackAsTheSameMemento()
        {
            var profile = new ProfileMemento();
            profile.SetDefault();
            profile.Name = "Fine";
            profile.SkirtSettingsMemento.Loops = 5;
            profile.LayupRule.InsetFOuterCount = 3;
            var path = TempFile(".aupr");
            var serializer = new SettingsFileSerializer();

            // Export and read use the same serializer instance.
            serializer.ExportMementos(new[] { profile }, path);
            var read = new SettingsStore<IProfileMemento>(serializer).GetMementosFromFile(path);

            Assert.IsType<List<IProfileMemento>>(read);
            // The read memento is a separate object, so Assert.Equal passes only through the
            // memento's own equality.
            Assert.Equal(profile, Assert.Single(read));
            Assert.Equal(5, read[0].SkirtSettingsMemento.TrueLoops);
            File.Delete(path);
        }

        [Fact]
        public void OutOfRangeOrMissingValueInFileFallsBackToDefault()
        {
            var path = TempFile(".aump");
            // FilamentDiameter 1000.0 is out of range and ExtrusionMultiplierP is absent, so 1.75
            // and 1.0 are expected in their place. The 215 is kept.
            File.WriteAllText(path, "{\"Name\":\"PLA\",\"FilamentDiameter\":1000.0,\"TemperaturePrint\":215}\n");

            var read = Assert.Single(new SettingsStore<IMaterialPMemento>(new SettingsFileSerializer()).GetMementosFromFile(path));

            Assert.Equal("PLA", read.Name);
            Assert.Equal(215, read.TrueTemperaturePrint);
            Assert.Equal(1.75, read.TrueFilamentDiameter);
            Assert.Equal(1.0, read.TrueExtrusionMultiplierP);
            File.Delete(path);
        }

        [Fact]
        public void FiberSolidInfillFirstLayerFeedUsesTheFirstLayerThickness()
        {
            var profile = SettingsConverterTests.Default(new ProfileMemento());
            var plastic = SettingsConverterTests.Default(new MaterialPMemento());
            var fiber = SettingsConverterTests.Default(new MaterialFMemento());
            // InfillFiberExtruder names the same index as the extruder that gets the plastic and
            // fiber materials below.
            var session = new SessionMemento { Profile = profile, InfillFiberExtruder = Constants.FiberExtruder };
            session.ExtrudersPFMaterials.Add(new ExtruderPFMaterial { Index = Constants.FiberExtruder, MaterialP = plastic, MaterialF = fiber });
            var calculator = new ExtrusionCalculator();

            var settings = new InfillFiberSolidSettings(session, calculator);

            // The expected feed is the calculator's plastic-per-mm for the first-layer thickness,
            // the settings' width and both diameters, scaled by 1.35.
            Assert.Equal(1.35 * calculator.GetExtrusionPlasticPerMMCompositeExtruder(profile.GlobalSettingsMemento.TrueFLThickness.ToUM(), settings.EWUM,
                fiber.TrueFiberDiameter.ToUM(), plastic.TrueFilamentDiameter.ToUM(), profile.FiberPrintingSettingsMemento.TrueExtrusionMultiplierP), settings.ExtrusionFilamentPerMMFL);
        }

        [Fact]
        public void FiberSolidInfillWithoutAnInfillFiberExtruderStaysUnset()
        {
            // Materials are present but no InfillFiberExtruder is set, so the width stays 0.
            var session = new SessionMemento { Profile = SettingsConverterTests.Default(new ProfileMemento()) };
            session.ExtrudersPFMaterials.Add(new ExtruderPFMaterial { Index = Constants.FiberExtruder, MaterialP = SettingsConverterTests.Default(new MaterialPMemento()), MaterialF = SettingsConverterTests.Default(new MaterialFMemento()) });

            var settings = new InfillFiberSolidSettings(session, new ExtrusionCalculator());

            Assert.Equal(0, settings.EWUM);
        }

        [Fact]
        public void PlasticCellularInfillFirstLayerFeedUsesTheFirstLayerThickness()
        {
            var profile = SettingsConverterTests.Default(new ProfileMemento());
            var plastic = SettingsConverterTests.Default(new MaterialPMemento());
            var printer = SettingsConverterTests.Default(new PrinterMemento());
            printer.ExtrudersP.Add(SettingsConverterTests.Default(new ExtruderPMemento()));
            var session = new SessionMemento { Printer = printer, Profile = profile };
            session.ExtrudersPMaterials.Add(new ExtruderPMaterial { Index = Constants.PlasticExtruder, Material = plastic });
            var calculator = new ExtrusionCalculator();

            // The extruder wraps the same plastic memento and the printer's only extruder.
            var settings = new InfillPlasticCellularSettings(session, new ExtruderP(new MaterialP(plastic), printer.ExtrudersP[0]), calculator, new InfillSettings(session));

            // The multiplier is the material's times the first layer's, for example 1.0 × 1.1 =
            // 1.1, and the thickness is the first-layer one.
            Assert.Equal(calculator.GetExtrusionPlasticPerMMPlasticExtruder(settings.EWUM, plastic.TrueExtrusionMultiplierP * profile.GlobalSettingsMemento.TrueFLExtrusionMultiplierP,
                plastic.TrueFilamentDiameter.ToUM(), profile.GlobalSettingsMemento.TrueFLThickness.ToUM()), settings.ExtrusionFilamentPerMMFL);
        }
    }
}

/*
 * Writes settings files in the older memento format, imports them through ImportMemento and checks
 * the new settings objects that come out. Single printer, material and profile files are exported
 * with SettingsFileSerializer. Session and project files are built directly by WriteOldFile as
 * BSON stored as Base64 text. Default calls each memento's own SetDefault, so a test only has to
 * set the fields it checks. Each test writes to a randomly named temporary file and deletes it at
 * the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Aura.Models.Enums;
using devDept.Geometry;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Settings.LayupData;
using Settings.Memento;
using SettingsConverter;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using SettingsFileSerializer = Settings.SettingsFileSerializer;
using Xunit;

namespace Aura.Tests
{
    public class SettingsConverterTests
    {
        private static string TempFile(string extension)
        {
            // Random names keep the files of different tests apart.
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + extension);
        }

        /// <summary>
        /// An older project or session file: the document as BSON, written as Base64 text.
        /// </summary>
        private static string WriteOldFile(AuraMainFile document, string extension)
        {
            var path = TempFile(extension);
            using (var bson = new MemoryStream())
            {
                // The writer is closed by its own using before ToArray runs, so all serialized
                // bytes are in the stream when they are read.
                using (var writer = new BsonWriter(bson))
                    new JsonSerializer().Serialize(writer, document);
                File.WriteAllText(path, Convert.ToBase64String(bson.ToArray()));
            }
            return path;
        }

        /// <summary>
        /// The memento with its defaults set (each memento class has its own SetDefault).
        /// </summary>
        internal static T Default<T>(T memento)
        {
            ((dynamic)memento).SetDefault();
            // Returns the same instance, so defaults can be applied inline. The dynamic call fails
            // at run time if the type has no SetDefault.
            return memento;
        }

        [Fact]
        public void OldPrinterFileBecomesPrinterWithExtrudersAndSlots()
        {
            var printer = Default(new PrinterMemento());
            printer.GUID = Guid.NewGuid();
            printer.Name = "Old printer";
            var extruderP = Default(new ExtruderPMemento());
            // The imported extruder's name is built from this nozzle diameter.
            extruderP.ExtruderIndex = 0;
            extruderP.NozzleDiameter = 0.6;
            var extruderPF = Default(new ExtruderPFMemento());
            extruderPF.ExtruderIndex = 1;
            printer.ExtrudersP.Add(extruderP);
            printer.ExtrudersPF.Add(extruderPF);
            var path = TempFile(".aup");
            new SettingsFileSerializer().ExportMementos(new[] { printer }, path);

            var list = ImportMemento.ImportItemSettingsFromJson(path);

            // Import order puts the printer first, its plastic extruder second and the composite
            // extruder made from the plastic-and-fiber memento fourth.
            var newPrinter = Assert.IsType<PrinterSettings>(list[0]);
            Assert.Equal(printer.GUID, newPrinter.GUID);
            Assert.Equal("Old printer", newPrinter.Name.Total);
            var newExtruderP = Assert.IsType<ExtruderPSettings>(list[1]);
            // The name comes from the nozzle: a diameter of 0.6 gives FFF - 0.6 mm.
            Assert.Equal("FFF - 0.6 mm", newExtruderP.Name.Total);
            Assert.Equal(0.6, newExtruderP.NozzleDiameter.Total);
            Assert.IsType<ExtruderCSettings>(list[3]);
            var slots = list.OfType<SlotSettings>().ToList();
            // There is one slot per extruder, typed by extruder kind and indexed by ExtruderIndex:
            // 0 is plastic and 1 is composite.
            Assert.Equal(new[] { (SlotType.Plastic, 0), (SlotType.Composite, 1) },
                slots.Select(s => (s.SlotType.Total, s.SlotIndex.Total)));
            // Every item after the printer is parented to the printer's GUID.
            Assert.All(list.Skip(1), s => Assert.Equal(newPrinter.GUID, ((IBaseSettingsWithParent)s).ParentGUID));
            File.Delete(path);
        }

        [Fact]
        public void OldFiberFileKeepsItsFanSpeedInTheComposite()
        {
            var fiber = Default(new MaterialFMemento());
            fiber.Name = "CF";
            fiber.FanSpeed = 30;
            var path = TempFile(".aumf");
            new SettingsFileSerializer().ExportMementos(new[] { fiber }, path);

            // A fiber file imports as exactly one composite.
            var composite = Assert.IsType<CompositeSettings>(Assert.Single(ImportMemento.ImportItemSettingsFromJson(path)));

            // FanSpeed 30 carries over to RegularFanSpeed.
            Assert.Equal(30, composite.RegularFanSpeed.Total);
            File.Delete(path);
        }

        [Fact]
        public void OldProfileFileKeepsItsSupportSettings()
        {
            var profile = Default(new ProfileMemento());
            profile.Name = "Fine";
            profile.SSMemento.InfillPercent = 30;
            profile.SSMemento.Speed = 25;
            var path = TempFile(".aupr");
            new SettingsFileSerializer().ExportMementos(new[] { profile }, path);

            var newProfile = Assert.IsType<ProfileSettings>(Assert.Single(ImportMemento.ImportItemSettingsFromJson(path)));

            // Support infill percent 30 becomes SupportFillDensity, and support speed 25 becomes
            // SupportSpeed.
            Assert.Equal((30, 25), (newProfile.SupportFillDensity.Total, newProfile.SupportSpeed.Total));
            File.Delete(path);
        }

        /// <summary>
        /// An older project of one tetrahedron with a layup over its first 2 mm.
        /// </summary>
        internal static string WriteOldProject(SessionMemento session)
        {
            // A region from 0 to 2 mm at priority 0, stored with layer index 3.
            var region = new RegionData { StartHeightMM = 0, EndHeightMM = 2, Priority = 0 };
            var model = new SettingsConverter.EntityWithLayupData
            {
                ModelName = "Tetra",
                Points = new List<SerializationPoint3D> { new(0, 0, 0), new(10, 0, 0), new(0, 10, 0), new(0, 0, 10) },
                Triangles = new List<SmoothTriangle> { new(0, 2, 1, 0, 0, 0), new(0, 1, 3, 0, 0, 0), new(0, 3, 2, 0, 0, 0), new(1, 2, 3, 0, 0, 0) },
                LayupDatas = new List<LayupDataLayerIndex> { new LayupDataLayerIndex(region, 3) },
            };
            // The session and the single model are written together as one document.
            return WriteOldFile(new AuraMainFile { Session = session, ModelsAndLayups = new List<SettingsConverter.EntityWithLayupData> { model } }, ".aupj");
        }

        [Fact]
        public void OldProjectFileGivesSessionSettingsAndStlModels()
        {
            var plastic = Default(new MaterialPMemento());
            plastic.GUID = Guid.NewGuid();
            var printer = Default(new PrinterMemento());
            printer.GUID = Guid.NewGuid();
            printer.ExtrudersP.Add(Default(new ExtruderPMemento()));
            var session = new SessionMemento
            {
                Printer = printer,
                Profile = Default(new ProfileMemento()),
                ExtrudersPMaterials = new List<ExtruderPMaterial> { new ExtruderPMaterial { Index = 0, Material = plastic } },
            };
            var path = WriteOldProject(session);

            // OpenJsonProject returns the settings, a second value not checked here, and the
            // models.
            var (settings, _, models) = ImportMemento.OpenJsonProject(path);

            // The order is fixed: printer, extruder, plastic, slot, slot-to-material link,
            // profile.
            Assert.Equal(new[] { typeof(PrinterSettings), typeof(ExtruderPSettings), typeof(PlasticSettings), typeof(SlotSettings),
                typeof(SlotExtruderMaterialSetting), typeof(ProfileSettings) }, settings.Select(s => s.GetType()));
            // Every imported setting is marked temporary.
            Assert.All(settings, s => Assert.True(s.IsTemp));
            // The link at position 4 points at the plastic memento's GUID.
            Assert.Equal(plastic.GUID, ((SlotExtruderMaterialSetting)settings[4]).PlasticGuid);
            var newModel = Assert.Single(models);
            Assert.Equal("Tetra", newModel.ModelName);
            // The stored layup stays; the whole-height region appended on reading is dropped again.
            var rule = Assert.Single(newModel.LayupRules);
            // The rule keeps layer index 3, priority 0 and an end height of 2.0 mm.
            Assert.Equal((3, 0, 2.0), (rule.LayerIndex, rule.Priority, rule.EndHeightMM));
            byte[] stl;
            // The model text is Base64 of gzip-compressed data, decoded and unpacked here into raw
            // STL bytes.
            using (var zip = new GZipStream(new MemoryStream(Convert.FromBase64String(newModel.Model)), CompressionMode.Decompress))
            using (var unzipped = new MemoryStream())
            {
                zip.CopyTo(unzipped);
                stl = unzipped.ToArray();
            }
            // Binary STL has an 80-byte header, a 4-byte facet count, then 50 bytes per facet, so
            // four facets give 284 bytes.
            Assert.Equal(84 + 4 * 50, stl.Length);
            // The facet count stored at offset 80 is 4.
            Assert.Equal(4u, BitConverter.ToUInt32(stl, 80));
            // The last facet (1, 2, 3) faces away from the origin.
            Assert.Equal(new[] { 10f, 0f, 0f }, new[] { 0, 4, 8 }.Select(o => BitConverter.ToSingle(stl, 84 + 3 * 50 + 12 + o)));
            // The face lies on the plane x + y + z = 10, whose unit normal has x = 1/√3, about
            // 0.577.
            Assert.True(BitConverter.ToSingle(stl, 84 + 3 * 50) > 0.5f);
            File.Delete(path);
        }

        [Fact]
        public void TwoCompositeExtrudersWithTheSameMaterialsShareOneComposite()
        {
            var plastic = Default(new MaterialPMemento());
            plastic.GUID = Guid.NewGuid();
            var fiber = Default(new MaterialFMemento());
            fiber.GUID = Guid.NewGuid();
            var printer = Default(new PrinterMemento());
            printer.GUID = Guid.NewGuid();
            // Two plastic-and-fiber extruders, at indices 0 and 1.
            foreach (var index in new[] { 0, 1 })
            {
                var extruder = Default(new ExtruderPFMemento());
                extruder.ExtruderIndex = index;
                printer.ExtrudersPF.Add(extruder);
            }
            var session = new SessionMemento
            {
                Printer = printer,
                ExtrudersPFMaterials = new[] { 0, 1 }.Select(i => new ExtruderPFMaterial { Index = i, MaterialP = plastic, MaterialF = fiber }).ToList(),
            };
            // A session file with no models in it.
            var path = WriteOldFile(new AuraMainFile { Session = session }, ".aus");

            var list = ImportMemento.ImportItemSettingsFromJson(path);

            // The session settings come first in the list.
            Assert.IsType<SessionSettings>(list[0]);
            var composite = Assert.Single(list.OfType<CompositeSettings>());
            // Both slot material links point at that one composite.
            Assert.Equal(2, list.OfType<SlotExtruderMaterialSetting>().Count(s => s.CompositeGuid == composite.GUID));
            File.Delete(path);
        }
    }
}

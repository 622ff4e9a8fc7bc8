/*
 * Runs the settings store end to end on real SQLite files. Each test instance points the static
 * Global.CommonApplicationData at its own temp folder. Every OpenStore call initialises the
 * database there and builds a new StoreFactory and StoreManager, so a later call sees only what
 * earlier ones wrote to disk. UseFolder switches to a second, empty folder for export, import and
 * project tests. The factory's stores read rows straight from the file, which tests use where
 * StoreManager keeps fewer items in memory; Dispose restores the root and deletes the folders.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Aura.Models.Enums;
using LM;
using LM.Enums;
using SettingsDB;
using SettingsDB.DataBase;
using SettingsDB.Enums;
using SettingsDB.Factory;
using SettingsDB.Models;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using SettingsDB.Settings.ProjectSettings;
using SettingsDB.StoreManager;
using SettingsJson;
using Xunit;

namespace Aura.Tests
{
    /// <summary>
    /// The settings store as the program builds it (AdapterFactory, StoreFactory, StoreManager with
    /// the licence manager), on databases under a temporary folder.
    /// </summary>
    [Collection("SettingsDB")]
    public class SettingsStoreTests : IDisposable
    {
        /// <summary>
        /// Read before the constructor changes the static, so Dispose can restore it.
        /// </summary>
        private readonly string _originalRoot = Global.CommonApplicationData;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own root.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "settings-store-" + Guid.NewGuid().ToString("N"));

        public SettingsStoreTests()
        {
            UseFolder("a");
        }

        public void Dispose()
        {
            // Restoring the root first keeps later tests out of this test's folder.
            Global.CommonApplicationData = _originalRoot;
            // Pooled connections can hold the files open; clearing them lets the folder be
            // deleted, and an IOException that still occurs is ignored.
            SQLiteConnection.ClearAllPools();
            try { Directory.Delete(_root, true); } catch (IOException) { }
        }

        /// <summary>
        /// Later paths come from the static, so UserDatabase and OpenStore follow this switch. The
        /// returned program folder may not exist yet.
        /// </summary>
        private string UseFolder(string name)
        {
            Global.CommonApplicationData = Path.Combine(_root, name);
            return Path.Combine(Global.CommonApplicationData, Global.BelmetoFolder, Global.AuraFolder);
        }

        private static string UserDatabase => Path.Combine(Global.CommonApplicationData, Global.BelmetoFolder, Global.AuraFolder, Global.DatabaseUser);

        private static (StoreManager Store, StoreFactory Factory) OpenStore()
        {
            InitialDataBase.InitDataBase();
            // The error callback rethrows, so an adapter failure fails the test with its own
            // exception.
            var factory = new StoreFactory(new AdapterFactory((sender, e) => throw e));
            // Both are returned so tests can also read rows through the factory, including ones
            // StoreManager leaves out of memory.
            return (new StoreManager(factory, new LicenseManager()), factory);
        }

        /// <summary>
        /// Copies a store of folder "a" holding AddSession's items as the factory settings file of
        /// folder "b", which becomes the current folder.
        /// </summary>
        private string CopySessionStoreAsFactoryFile()
        {
            var (store, _) = OpenStore();
            AddSession(store);
            // The switch to "b" comes before the path is built, so the copy lands in b while the
            // source path is spelled out under a.
            var factoryFile = Path.Combine(UseFolder("b"), Global.DefaultDatabaseBelmeto);
            // Folder b has not been opened yet, so its program folder is made here.
            Directory.CreateDirectory(Path.GetDirectoryName(factoryFile));
            File.Copy(Path.Combine(_root, "a", Global.BelmetoFolder, Global.AuraFolder, Global.DatabaseUser), factoryFile);
            return factoryFile;
        }

        /// <summary>
        /// A printer in the session with a plastic extruder on slot 0 and a composite extruder on
        /// slot 1, each with a material, and a profile with a row for each material.
        /// </summary>
        private static PrinterSettings AddSession(StoreManager store)
        {
            store.CreateAndAddNewItem<PrinterSettings>();
            // Last() takes the item just added.
            var printer = store.GetItemSettings<PrinterSettings>().Last();
            store.SessionModel.Printer = printer;
            store.CreateAndAddNewExtruderP(printer);
            store.CreateAndAddNewExtruderC(printer);
            store.CreateAndAddNewSlot(printer);
            store.CreateAndAddNewSlot(printer);
            // The slot with index 1 becomes composite, while index 0 stays plastic, as later tests
            // expect.
            store.GetSlotsByPrinter(printer).Single(s => s.SlotIndex.Total == 1).SlotType.Total = SlotType.Composite;

            store.CreateAndAddNewItem<PlasticSettings>();
            store.CreateAndAddNewItem<CompositeSettings>();
            store.CreateAndAddNewItem<ProfileSettings>();
            var plastic = store.GetItemSettings<PlasticSettings>().Last();
            var composite = store.GetItemSettings<CompositeSettings>().Last();
            var profile = store.GetItemSettings<ProfileSettings>().Last();
            store.CreateAndAddNewPM(profile, plastic);
            store.CreateAndAddNewPM(profile, composite);
            // With printer and profile set, the session holds one SEM per slot, found below by
            // slot index. Each printer has one extruder of each kind, so Single picks it.
            store.SessionModel.Profile = profile;

            var plasticSem = store.SessionModel.CurrentSessionSEMs.Single(s => s.Slot.SlotIndex.Total == 0);
            plasticSem.Extruder = store.GetExtrudersPByPrinter(printer).Single();
            plasticSem.Material = plastic;
            var compositeSem = store.SessionModel.CurrentSessionSEMs.Single(s => s.Slot.SlotIndex.Total == 1);
            compositeSem.Extruder = store.GetExtrudersCByPrinter(printer).Single();
            compositeSem.Material = composite;
            return printer;
        }

        [Fact]
        public void NewStoreIsCreatedAndReopenedAndAnOlderOneMigrated()
        {
            var folder = UseFolder("new");
            // The first open creates the file at the current version with every table listed
            // below.
            OpenStore();

            Assert.Equal(int.Parse(Global.AuraCurrentDbVersion), InitialDataBase.GetVersion(UserDatabase));
            var connection = $"Data Source={UserDatabase}";
            foreach (var table in new[] { "Printer", "ExtruderP", "ExtruderC", "Slots", "Profile", "Composite", "Plastic", "Session", "RecentProject", "Version" })
                Assert.True(InitialDataBase.CheckExistTable(table, connection), table);

            var (store, _) = OpenStore();
            store.CreateAndAddNewItem<PlasticSettings>();

            // At the current version the file is kept as it is.
            var (_, factory) = OpenStore();
            // Reopening must keep the one plastic and write no backup. GetFiles also needs the
            // backups folder to exist.
            Assert.Single(factory.GetSettingStore<PlasticSettings>().GetAllFromDb());
            Assert.Empty(Directory.GetFiles(Path.Combine(folder, Global.DatabaseBackupsFolder)));

            // An older version runs the chain from its version and keeps the data.
            using (var sql = new SQLiteConnection(connection))
            {
                sql.Open();
                using var command = sql.CreateCommand();
                // Rewriting the version row alone makes the file look older, while its plastic row
                // stays.
                command.CommandText = "UPDATE Version SET version = 13";
                command.ExecuteNonQuery();
            }
            (_, factory) = OpenStore();
            // After the upgrade the backups folder must still be empty.
            Assert.Equal(int.Parse(Global.AuraCurrentDbVersion), InitialDataBase.GetVersion(UserDatabase));
            Assert.Single(factory.GetSettingStore<PlasticSettings>().GetAllFromDb());
            Assert.Empty(Directory.GetFiles(Path.Combine(folder, Global.DatabaseBackupsFolder)));
        }

        [Fact]
        public void FactorySettingsMergeInWhenTheirFileIsPresent()
        {
            var factoryFile = CopySessionStoreAsFactoryFile();

            // The factory file is merged on b's first open and then deleted.
            var (_, factory) = OpenStore();

            Assert.Single(factory.GetSettingStore<PrinterSettings>().GetAllFromDb());
            Assert.Equal(2, factory.GetSettingStore<SlotSettings>().GetAllFromDb().Count);
            Assert.Single(factory.GetSettingStore<ProfileSettings>().GetAllFromDb());
            Assert.False(File.Exists(factoryFile));
        }

        [Fact]
        public void FactorySettingsWithoutASessionMergeIn()
        {
            var factoryFile = CopySessionStoreAsFactoryFile();
            // Foreign keys are off for this connection, so deleting the Session rows is not
            // blocked by rows that refer to them.
            using (var sql = new SQLiteConnection($"Data Source={factoryFile};Foreign Keys=False"))
            {
                sql.Open();
                using var command = sql.CreateCommand();
                command.CommandText = "DELETE FROM Session";
                command.ExecuteNonQuery();
            }

            var (_, factory) = OpenStore();

            Assert.Single(factory.GetSettingStore<PrinterSettings>().GetAllFromDb());
        }

        [Fact]
        public void PrinterWithExtrudersAndSlotsIsAddedClonedDeletedAndReadBack()
        {
            var (store, _) = OpenStore();
            var printer = AddSession(store);
            printer.Name.Total = "Two heads";
            // FixChanges makes the new name the base value, so that is what gets stored.
            printer.Name.FixChanges();

            // The clone copies both slots and the composite extruder. Removing it must leave only
            // the original in the file.
            var clone = store.CloneItemSettings(printer, false);
            Assert.Equal(2, store.GetSlotsByPrinter(clone).Count());
            Assert.Single(store.GetExtrudersCByPrinter(clone));
            store.RemoveItemSettings(clone);

            var (reopened, factory) = OpenStore();
            var saved = factory.GetSettingStore<PrinterSettings>().GetAllFromDb().Single();
            Assert.Equal(printer.GUID, saved.GUID);
            Assert.Equal("Two heads", saved.Name.Total);
            var slots = factory.GetSettingStore<SlotSettings>().GetAllFromDb();
            // Read back by index, slot 0 is plastic and slot 1 is composite.
            Assert.Equal(new[] { SlotType.Plastic, SlotType.Composite }, slots.OrderBy(s => s.SlotIndex.Total).Select(s => s.SlotType.Total));
            var extruderC = factory.GetSettingStore<ExtruderCSettings>().GetAllFromDb().Single();
            Assert.Equal(printer.GUID, extruderC.ParentGUID);
            var sems = factory.GetSettingStore<SlotExtruderMaterialSetting>().GetAllFromDb();
            Assert.Equal(2, sems.Count);
            // Of the two slot records, the composite one links the composite extruder and a
            // composite material.
            Assert.Contains(sems, s => s.ExtruderCGuid == extruderC.GUID && s.CompositeGuid != null);

            // New items carry the OPEN package, and the refusing licence leaves NEAT: the reopened
            // store drops them from memory, while the file keeps them.
            Assert.Equal(EditionPackage.OPEN, saved.EditionPackage);
            Assert.Empty(reopened.GetItemSettings<PrinterSettings>());
        }

        [Fact]
        public void ProfileIsExportedAndImportedIntoASecondStore()
        {
            var (store, _) = OpenStore();
            AddSession(store);
            var profile = store.SessionModel.Profile;
            profile.MacroLayerHeight.Total = 0.25;
            // Fixed so the new height is the stored value that goes out with the export.
            profile.MacroLayerHeight.FixChanges();
            var plasticFile = Path.Combine(_root, "plastic" + Global.FileSettingsExtension);
            var profileFile = Path.Combine(_root, "profile" + Global.FileSettingsExtension);
            store.ExportItemSettings(store.GetItemSettings<PlasticSettings>().Single(), plasticFile);
            store.ExportItemSettings(profile, profileFile);

            UseFolder("b");
            var (second, _) = OpenStore();
            // The plastic goes in before the profile so that the profile's row for it finds its
            // material. An empty dictionary means there are no conflicts to settle before
            // ProcessConflictAndClearsFromDB takes the items in.
            var (plastics, plasticConflicts) = second.ImportSettingsFromDb<PlasticSettings>(plasticFile);
            Assert.Empty(plasticConflicts);
            second.ProcessConflictAndClearsFromDB(new Dictionary<PlasticSettings, ConflictMode>(), plastics, plasticFile);
            var (profiles, profileConflicts) = second.ImportSettingsFromDb<ProfileSettings>(profileFile);
            Assert.Empty(profileConflicts);
            second.ProcessConflictAndClearsFromDB(new Dictionary<ProfileSettings, ConflictMode>(), profiles, profileFile);

            var imported = second.GetItemSettings<ProfileSettings>().Single();
            Assert.Equal(profile.GUID, imported.GUID);
            Assert.Equal(0.25, imported.MacroLayerHeight.Total);
            // Only the row of the material the second store has comes along.
            var plastic = second.GetItemSettings<PlasticSettings>().Single();
            // GetPMSettings must return the very row held in the store's list.
            Assert.Same(second.GetPMSettings(imported, plastic), Assert.Single(second.GetItemSettings<PMSettings>()));

            // The same profile again is no conflict.
            Assert.Empty(second.ImportSettingsFromDb<ProfileSettings>(profileFile).conflictList);
        }

        [Fact]
        public void ProjectIsExportedAndOpenedAgainWithItsEntitiesRulesAndSession()
        {
            var (store, _) = OpenStore();
            var printer = AddSession(store);
            var profile = store.SessionModel.Profile;
            var entity = new EntityWithLayupData(Guid.NewGuid(), new List<LayupRule>(), new List<MaskRule>(), "bracket", "c29saWQ=", ModelType.STL, true, true, false, false);
            // Both rules carry the entity's GUID and the session profile.
            entity.LayupRules.Add(new LayupRule(0, 1, 0.0, 10.0, profile, entity.GUID, false));
            entity.MaskRules.Add(new MaskRule(1, 0, profile, entity.GUID, false));
            var table = new DataTable();
            foreach (var column in new[] { "GUID", "ProjectName", "Thumbnail56", "Thumbnail80", "Thumbnail256", "Description" })
                table.Columns.Add(column);
            // ProjectInfo reads a DataRow, so a table with these six columns is built first: GUID,
            // name, three empty thumbnails and a description.
            var info = new ProjectInfo(table.Rows.Add(Guid.NewGuid().ToString(), "Bracket", "", "", "", "two parts"));
            var project = Path.Combine(_root, "bracket" + Global.ExtensionProject);
            store.ExportProject(project, new List<EntityWithLayupData> { entity }, info);

            UseFolder("b");
            var (second, _) = OpenStore();
            // A new LicenseManager gives the edition package and premium flag passed to the first
            // open.
            var lm = new LicenseManager();

            // The refusing licence gives NEAT, which the project's OPEN items fail; nothing is loaded.
            var refused = second.OpenDBProject(project, lm.EditionPackage, lm.HasPremium);
            // Code holds flags. A refused open carries INVALID_LICENSE, returns no entities and
            // loads no printer.
            Assert.Equal(LicenseErrorCode.INVALID_LICENSE, refused.Code);
            Assert.Null(refused.Entities);
            Assert.Empty(second.GetItemSettings<PrinterSettings>());

            var opened = second.OpenDBProject(project, EditionPackage.OPEN, true);
            // With OPEN and premium the flag is absent, though others may be set.
            Assert.False(opened.Code.HasFlag(LicenseErrorCode.INVALID_LICENSE));
            var loaded = Assert.Single(opened.Entities);
            Assert.Equal("bracket", loaded.ModelName);
            Assert.Equal(10.0, Assert.Single(loaded.LayupRules).EndHeightMM);
            Assert.Single(loaded.MaskRules);
            var session = second.SessionModel;
            Assert.Equal(printer.GUID, session.Printer.GUID);
            // The printer loaded from the project is marked temporary, yet keeps the GUID it had
            // in the first store.
            Assert.True(session.Printer.IsTemp);
            Assert.Equal(profile.GUID, session.Profile.GUID);
            Assert.IsType<PlasticSettings>(session.Inset0Slot.Material);
            Assert.IsType<CompositeSettings>(session.InfillFiberSlot.Material);
            // GetProjectInfo reads the name back from the project file.
            Assert.Equal("Bracket", second.GetProjectInfo(project).ProjectName);
        }

        [Fact]
        public void AConvertedOlderProjectKeepsItsLayupRulesWhenSavedAndOpenedAgain()
        {
            var (store, _) = OpenStore();
            AddSession(store);
            // SettingsConverter turns a project in the older memento format into entities, which
            // the current store then exports and opens again. The layup rule's end height of 2.0
            // must survive both steps.
            var (_, _, entities) = SettingsConverter.ImportMemento.OpenJsonProject(SettingsConverterTests.WriteOldProject(
                new Settings.Memento.SessionMemento { Profile = SettingsConverterTests.Default(new Settings.Memento.ProfileMemento()) }));
            var table = new DataTable();
            foreach (var column in new[] { "GUID", "ProjectName", "Thumbnail56", "Thumbnail80", "Thumbnail256", "Description" })
                table.Columns.Add(column);
            var project = Path.Combine(_root, "converted" + Global.ExtensionProject);
            store.ExportProject(project, entities, new ProjectInfo(table.Rows.Add(Guid.NewGuid().ToString(), "Tetra", "", "", "", "")));

            var opened = Assert.Single(store.OpenDBProject(project, EditionPackage.OPEN, true).Entities);
            Assert.Equal(2.0, Assert.Single(opened.LayupRules).EndHeightMM);
        }

        [Fact]
        public void AProjectWithAnOlderVersionOfAStoredPrinterIsOfferedTheUpdate()
        {
            var (store, _) = OpenStore();
            var printer = AddSession(store);
            var table = new DataTable();
            foreach (var column in new[] { "GUID", "ProjectName", "Thumbnail56", "Thumbnail80", "Thumbnail256", "Description" })
                table.Columns.Add(column);
            var info = new ProjectInfo(table.Rows.Add(Guid.NewGuid().ToString(), "Old", "", "", "", ""));
            var project = Path.Combine(_root, "old" + Global.ExtensionProject);
            store.ExportProject(project, new List<EntityWithLayupData>(), info);
            // The project was exported before the stored printer's version is raised and fixed, so
            // it carries the older version.
            printer.Version.Total = printer.Version.Total + 1;
            store.FixChanges(printer);

            store.OpenDBProject(project, EditionPackage.OPEN, true);
            // The project's temporary printer lags the stored one, so one printer is offered the
            // update.
            var (needUpdate, printers, _, _, _) = store.CheckForUpdateTempSettings();
            Assert.True(needUpdate);
            Assert.Single(printers);
        }

        [Fact]
        public void SavingTempMaterialsOfAProjectReportsOnlyTheChangedOneAsAConflict()
        {
            var (store, _) = OpenStore();
            AddSession(store);
            var table = new DataTable();
            foreach (var column in new[] { "GUID", "ProjectName", "Thumbnail56", "Thumbnail80", "Thumbnail256", "Description" })
                table.Columns.Add(column);
            var project = Path.Combine(_root, "bracket" + Global.ExtensionProject);
            store.ExportProject(project, new List<EntityWithLayupData>(), new ProjectInfo(table.Rows.Add(Guid.NewGuid().ToString(), "Bracket", "", "", "", "")));
            var plastic = store.GetItemSettings<PlasticSettings>().Single();
            // Renaming after the export leaves the project with the old name.
            plastic.Name.Total = "Changed";
            store.FixChanges(plastic);

            store.OpenDBProject(project, EditionPackage.OPEN, true);
            var tempPlastic = (PlasticSettings)store.SessionModel.Inset0Slot.Material;
            var tempComposite = (CompositeSettings)store.SessionModel.InfillFiberSlot.Material;

            // The temporary plastic differs from the stored, renamed one, so saving reports it as
            // the single conflict and adds nothing.
            var (conflicts, added) = store.SaveTempSettings(tempPlastic);
            Assert.Same(tempPlastic, Assert.Single(conflicts));
            Assert.Empty(added);
            // The unchanged composite needs no saving: it is in neither list.
            var (compositeConflicts, compositesAdded) = store.SaveTempSettings(tempComposite);
            Assert.Empty(compositeConflicts);
            Assert.Empty(compositesAdded);
        }

        [Fact]
        public void MissingFilesAreRefused()
        {
            var (store, _) = OpenStore();
            var missing = Path.Combine(_root, "missing" + Global.ExtensionProject);

            // Both calls must throw exactly Exception for a missing path. Neither may leave a file
            // there, as opening a SQLite database on a new path would.
            Assert.Throws<Exception>(() => store.OpenDBProject(missing, EditionPackage.OPEN, true));
            Assert.Throws<Exception>(() => store.ImportSettingsFromDb<ProfileSettings>(missing));
            Assert.False(File.Exists(missing));
        }

        [Fact]
        public void RecentProjectDateIsReadBackAsWritten()
        {
            var (_, factory) = OpenStore();
            // DateTime equality compares ticks and ignores Kind, so any shift or loss in storage
            // of this whole-second time fails the test.
            var written = new DateTime(2024, 3, 4, 15, 4, 5);
            // Written through the factory's store and read back through a new StoreManager.
            factory.GetSettingStore<RecentProject>().Add(new RecentProject(written, Path.Combine(_root, "bracket" + Global.ExtensionProject)));

            var (reopened, _) = OpenStore();

            Assert.Equal(written, reopened.GetRecentlyProjects().Single().Date);
        }

        [Fact]
        public void SessionJsonWithAPlasticAndACompositeSlotIsReadIntoASessionSet()
        {
            var (store, _) = OpenStore();
            AddSession(store);
            var file = Path.Combine(_root, "session.json");
            // The session, wrapped with the string "1", is written to JSON and read into a new
            // SessionModel.
            SettingsSerializer.ExportToFile(new SessionContainer(store.SessionModel, "1"), file);

            var session = SettingsSerializer.ImportFromFile<SessionContainer>(file).Session;
            var set = new SessionSet(session, Edition.NEAT);

            Assert.Equal(store.SessionModel.Printer.Name.Total, set.Printer.Name.Total);
            // Plastic slot 0 becomes the single plastic SEM and composite slot 1 the single
            // composite SEM, which is also the fiber infill slot.
            Assert.Equal(0, Assert.Single(set.CurrentSessionPSEMs).SlotIndex);
            var composite = Assert.Single(set.CurrentSessionCSEMs);
            Assert.Equal(1, composite.SlotIndex);
            Assert.Same(composite, set.InfillFiberSlot);
            // AddSession leaves the composite extruder's nozzle diameter as created, and the JSON
            // must bring it back as 0.7.
            Assert.Equal(0.7, ((ExtruderCSettings)session.InfillFiberSlot.Extruder).NozzleCDiameter.Total);
        }
    }
}

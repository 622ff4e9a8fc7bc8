/*
 * Checks the database-backed settings layer: value wrappers that keep a base and an override, JSON
 * reading through CustomContractResolver, a SQLite column added by migration, change notification,
 * session models choosing slots, editions switching values on and off, and SessionSet sizing
 * entities from slot extruders. Editions come from the static License.Edition, which one test
 * changes and then restores.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using LM;
using LM.Enums;
using Newtonsoft.Json;
using SettingsDB.DataBase;
using SettingsDB.Factory;
using SettingsDB.Helpers;
using SettingsDB.Models;
using SettingsDB.Settings;
using SettingsDB.ValueGeneric;
using Xunit;

namespace Aura.Tests
{
    /// <summary>
    /// Sharing this xUnit collection with SettingsStoreTests keeps the two classes from running in
    /// parallel while they use the same static state.
    /// </summary>
    [Collection("SettingsDB")]
    public class SettingsDBTests
    {
        /// <summary>
        /// The limits and concrete types asserted in the JSON tests come from reading through
        /// CustomContractResolver.
        /// </summary>
        private static readonly JsonSerializerSettings ProgramJson = new JsonSerializerSettings
        {
            ContractResolver = new CustomContractResolver()
        };

        [Fact]
        public void TotalIsOverrideOverBaseAndResetDropsIt()
        {
            // With base 3 and override 5, Total shows the override while one is set.
            var value = new ValueSimple<int>(3, 5);
            Assert.Equal(5, value.Total);
            Assert.True(value.IsOverrideValue);

            value.ResetToBase();
            Assert.Equal(3, value.Total);
            Assert.False(value.IsOverrideValue);

            // An override equal to the base is no override.
            value.Total = 3;
            Assert.False(value.IsOverrideValue);

            value.Total = 7;
            // FixChanges makes the current Total the new base, so 7 stops being an override.
            value.FixChanges();
            Assert.Equal(7, value.BaseValue);
            Assert.False(value.IsOverrideValue);
        }

        [Fact]
        public void MaxMinValueOutOfLimitsFallsBackToDefault()
        {
            // Base 2000 and override 5000 both lie above the limit 1000, so base and Total fall
            // back to the default 100 and no override remains. The override 0.5 in the next case
            // lies between 0.1 and 4.0, so it is kept.
            var value = new ValueMaxMin<int>(2000, 5000, 1000, 1, 100);
            Assert.Equal(100, value.BaseValue);
            Assert.Equal(100, value.Total);
            Assert.False(value.IsOverrideValue);

            var inRange = new ValueMaxMin<double>(0.4, 0.5, 4.0, 0.1, 0.4);
            Assert.Equal(0.5, inRange.Total);
        }

        [Fact]
        public void MaxMinValueKeepsItsLimitsThroughJson()
        {
            var json = JsonConvert.SerializeObject(new PrinterSettings(true), ProgramJson);
            var printer = JsonConvert.DeserializeObject<PrinterSettings>(json, ProgramJson);

            // The maximum read back must match a newly built printer's, and 250 must then be kept
            // as Total.
            Assert.Equal(new PrinterSettings(true).AreaSizeX.MaxValue, printer.AreaSizeX.MaxValue);
            printer.AreaSizeX.Total = 250.0;
            Assert.Equal(250.0, printer.AreaSizeX.Total);
        }

        [Fact]
        public void MigratedColumnDefaultsReachTheFirstColumnToo()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            SQLiteConnection.CreateFile(path);
            using (var connection = new SQLiteConnection($"Data Source={path}"))
            {
                connection.Open();
                using var command = connection.CreateCommand();
                // An EditionOptions column is put first in the statement that CreateTable builds;
                // this works only if that statement contains exactly "Profile ( ".
                command.CommandText = InitialDataBase.CreateTable(typeof(SettingsDB.Settings.Profile.ProfileSettings))
                    .Replace("Profile ( ", "Profile ( EditionOptions INTEGER NULL, ");
                command.ExecuteNonQuery();
            }

            var adapter = new DataBaseAdapter<SettingsDB.Settings.Profile.ProfileSettings>(new ProfileSettingsFactory(), new SQLiteDataAdapterWrapper(null), path);
            // Migrated-column defaults are filled before the first row is written. That row must
            // then hold the default in EditionOptions, even though the column comes first.
            adapter.FillDefaultValueForMigratedColumns();
            adapter.WriteToDb(new SettingsDB.Settings.Profile.ProfileSettings(false));
            adapter.Dispose();

            using (var connection = new SQLiteConnection($"Data Source={path}"))
            {
                connection.Open();
                using var command = connection.CreateCommand();
                command.CommandText = "SELECT EditionOptions FROM Profile";
                // SQLite returns integers as Int64, hence 3L.
                Assert.Equal(3L, command.ExecuteScalar());
            }
            // Pooled connections can keep the file open; clearing them lets File.Delete remove it.
            SQLiteConnection.ClearAllPools();
            File.Delete(path);
        }

        [Fact]
        public void FillingAStoredRecordTellsListenersWhichPropertiesChanged()
        {
            // As when a stored plastic takes the values of its newer factory version while the
            // settings window listens to it.
            var stored = new PlasticSettings(false);
            string changed = null;
            // The handler overwrites changed on each event, so only the last property name that
            // FillFrom raises is checked.
            stored.PropertyChanged += (sender, e) => changed = e.PropertyName;

            stored.FillFrom(new PlasticSettings(true));

            Assert.Equal("", changed);
        }

        [Fact]
        public void SemTakenOutOfTheSessionNoLongerUpdatesIt()
        {
            var printer = new PrinterSettings(true);
            var slot = new SlotSettings(printer.GUID, true);
            var sem = new SEMModel(new SlotExtruderMaterialSetting(slot.GUID, true), slot, new ExtruderPSettings(printer.GUID, true), new PlasticSettings(true));
            var session = new SessionModel(new SessionSettings(true), printer, new SettingsDB.Settings.Profile.ProfileSettings(true), new List<ISEMModel> { sem });
            Assert.Contains(sem, session.GoodPlasticSEMs);

            // Once the SEM leaves CurrentSessionSEMs, changing its material must not put it back
            // into GoodPlasticSEMs.
            session.CurrentSessionSEMs.Remove(sem);
            sem.Material = new PlasticSettings(true);

            Assert.DoesNotContain(sem, session.GoodPlasticSEMs);
        }

        [Fact]
        public void SessionFromSavedSettingsRestoresTheSavedSlot()
        {
            var printer = new PrinterSettings(false);
            // Each call builds a new slot and SEM, so first and second have distinct GUIDs.
            ISEMModel Sem()
            {
                var slot = new SlotSettings(printer.GUID, false);
                return new SEMModel(new SlotExtruderMaterialSetting(slot.GUID, false), slot, new ExtruderPSettings(printer.GUID, false), new PlasticSettings(false));
            }
            var first = Sem();
            var second = Sem();
            var saved = new SessionSettings(false) { Inset0SlotGuid = second.GUID };

            var session = new SessionModel(saved, printer, new SettingsDB.Settings.Profile.ProfileSettings(false), new List<ISEMModel> { first, second });

            // Assert.Same requires the very instance named by the saved GUID, not a copy.
            Assert.Same(second, session.Inset0Slot);
        }

        [Fact]
        public void EditionOfTheLicenceEnablesOrDisablesValues()
        {
            // The licence stand-in refuses, so the manager sets the NEAT edition.
            var lm = new LicenseManager();
            Assert.Equal(Edition.NEAT, License.Edition);

            var printer = new PrinterSettings(true);
            Assert.True(printer.Name.IsEnabled);            // NEAT | EXT | OPEN
            Assert.False(printer.TravelSpeedXY.IsEnabled);  // OPEN
            Assert.Equal(100, printer.TravelSpeedXY.Total); // its default

            License.Edition = Edition.OPEN;
            // SyncEdition makes the printer apply the edition now in effect.
            printer.SyncEdition();
            Assert.True(printer.TravelSpeedXY.IsEnabled);
            // Puts the edition back so that later tests in the collection see the one the manager
            // set.
            License.Edition = lm.Edition;
        }

        [Fact]
        public void SessionSetSizesEntitiesFromTheSlotExtruder()
        {
            var printer = new PrinterSettings(true);
            var profile = new SettingsDB.Settings.Profile.ProfileSettings(true);
            var slot = new SlotSettings(printer.GUID, true);
            var extruder = new ExtruderPSettings(printer.GUID, true);
            var sem = new SEMModel(new SlotExtruderMaterialSetting(slot.GUID, true), slot, extruder, new PlasticSettings(true));
            // One SEM fills all eight roles taken here, and the last two arguments are null.
            var session = new SessionModel(printer, profile, sem, sem, sem, sem, sem, sem, sem, sem, null, null);

            var set = new SessionSet(session, Edition.OPEN);

            // One plastic slot serves every plastic role and gets one extruder number.
            Assert.Single(set.CurrentSessionPSEMs);
            Assert.Same(set.Inset0Slot, set.SupportSlot);
            // Width in µm is the coefficient times the nozzle diameter in µm, truncated; for
            // example 1.2 × 400 = 480.
            Assert.Equal((int)(profile.Inset0EWCoeff.Total * extruder.NozzleDiameterUM), set.Profile.Inset0EWUM);
            var inset0 = set.EntitySizes[Aura.Models.Enums.EntityType.INSET0];
            // The entity width is that value in millimetres (480 → 0.48). Its height is the macro
            // layer height over the Inset0 ratio, for example 0.3 / 2 = 0.15.
            Assert.Equal(set.Profile.Inset0EWUM / 1000d, inset0.Width);
            Assert.Equal(profile.MacroLayerHeight.Total / profile.Inset0RatioToMacro.Total, inset0.Height);
        }

        [Fact]
        public void SEMModelIsReadFromJsonThroughTheProgramConverters()
        {
            var json = @"{
                ""SlotSettings"": { ""GUID"": ""6d3c9a55-2b1a-4d6e-9b43-1c2f0e6a7b11"", ""SlotIndex"": 2, ""SlotType"": 0 },
                ""ExtruderCSettings"": { ""GUID"": ""0b8e7f4c-5a1d-4c3e-8f2b-9d6a1e4c7b22"", ""NozzleDiameter"": 0.6, ""HasFan"": true, ""FanIndex"": 1 },
                ""CompositeSettings"": { ""GUID"": ""a7f1c2d3-4e5f-4a6b-8c7d-9e0f1a2b3c33"", ""FilamentDiameter"": 1.75 }
            }";

            // Although the keys name composite settings, the test expects ExtruderPSettings and
            // PlasticSettings, with the 0.6 mm nozzle read back as 600 µm.
            var sem = JsonConvert.DeserializeObject<SEMModel>(json, ProgramJson);

            Assert.Equal(2, sem.Slot.SlotIndex.Total);
            var extruder = Assert.IsType<ExtruderPSettings>(sem.Extruder);
            Assert.Equal(600, extruder.NozzleDiameterUM);
            Assert.Equal(1, extruder.FanIndex.Total);
            var plastic = Assert.IsType<PlasticSettings>(sem.Material);
            Assert.Equal(1.75, plastic.FilamentDiameter.Total);
            Assert.True(sem.IsGood());
        }

        [Fact]
        public void SessionModelIsReadFromJsonWithItsSlots()
        {
            // One SEM fragment serves two slots, and roles absent from the JSON, such as
            // InsetFiberSlot, stay null.
            var semJson = @"{
                ""SlotSettings"": { ""SlotIndex"": 0, ""SlotType"": 0 },
                ""ExtruderCSettings"": { ""NozzleDiameter"": 0.4 },
                ""CompositeSettings"": { ""FilamentDiameter"": 1.75 }
            }";
            var json = @"{
                ""Printer"": { ""Name"": ""Test printer"", ""AreaSizeX"": 300.0 },
                ""Profile"": { ""MacroLayerHeight"": 0.3 },
                ""Inset0Slot"": " + semJson + @",
                ""BrimSlot"": " + semJson + @"
            }";

            var session = JsonConvert.DeserializeObject<SessionModel>(json, ProgramJson);

            Assert.Equal("Test printer", session.Printer.Name.Total);
            Assert.Equal(300.0, session.Printer.AreaSizeX.Total);
            Assert.Equal(0.3, session.Profile.MacroLayerHeight.Total);
            Assert.Equal(0, session.Inset0Slot.Slot.SlotIndex.Total);
            Assert.IsType<ExtruderPSettings>(session.BrimSlot.Extruder);
            Assert.Null(session.InsetFiberSlot);
        }
    }
}

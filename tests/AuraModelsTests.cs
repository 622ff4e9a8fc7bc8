/*
 * Checks how the model layer turns stored settings into resolved totals. A total takes a
 * material's override whenever one is set and otherwise falls back to the matching default in the
 * limits class. A settings-set total lists its plastic slot entries once per slot index, and lists
 * no composite entries when both composite roles are null. TotalBuilder receives the entities as
 * flat arrays and links each role of a SettingsSet to the entry its id names. A role whose id is
 * null comes back null while the other roles still resolve.
 */
using System;
using Aura.Models.Entities;
using Aura.Models.Entities.Project;
using Aura.Models.Entities.Total;
using Aura.Models.Limits;
using Xunit;

namespace Aura.Tests
{
    public class AuraModelsTests
    {
        [Fact]
        public void TotalTakesTheOverrideWhenSetElseTheLimitsDefault()
        {
            var composite = Composite.Create();
            var limits = new CompositeLimits();

            // A freshly created composite has no override, so the resolved temperature must equal
            // the limits' DefaultValue.
            Assert.Equal(limits.TemperaturePrint.DefaultValue, new CompositeTotal(composite).TemperaturePrint);

            // A set override wins even when it is 0 or false.
            composite.TemperaturePrintOver = 0;
            // Inverting the default makes sure the override differs from it, so this assertion can
            // only pass if the override is the value taken.
            composite.EnablePreheatOver = !limits.EnablePreheat.DefaultValue;
            var total = new CompositeTotal(composite);

            Assert.Equal(0, total.TemperaturePrint);
            Assert.Equal(!limits.EnablePreheat.DefaultValue, total.EnablePreheat);
            // TemperaturePreheat was left unset, which shows that each member falls back to its
            // default on its own, regardless of other overrides.
            Assert.Equal(limits.TemperaturePreheat.DefaultValue, total.TemperaturePreheat);
        }

        [Fact]
        public void PlasticFeaturesOnTheSameSlotIndexAreListedOnce()
        {
            var printerId = Guid.NewGuid();
            var first = new SEMPlasticTotal(Slot.Create(printerId, 0), null, null);
            var other = new SEMPlasticTotal(Slot.Create(printerId, 1), null, null);
            var sameIndex = new SEMPlasticTotal(Slot.Create(printerId, 0), null, null);

            // The eight middle arguments are the plastic roles and repeat three entries, two of
            // which share slot index 0. The two trailing nulls leave both composite roles empty.
            var set = new SettingsSetTotal(null, null, first, other, sameIndex, other, sameIndex, other, first, other, null, null);

            // Duplicates are removed by slot index, not by reference. sameIndex is a separate
            // object on index 0, so only first and other remain, in the order first seen.
            Assert.Equal(new[] { first, other }, set.GetPlasticSEMs());
            // Null composite roles are skipped rather than listed as null entries.
            Assert.Empty(set.GetCompositeSEMs());
        }

        [Fact]
        public void BuilderGivesEachRoleThePairingTheSetNames()
        {
            var printer = Printer.Create();
            var profile = Profile.Create();
            var slotP = Slot.Create(printer.Id, 0);
            var slotC1 = Slot.Create(printer.Id, 1);
            var slotC2 = Slot.Create(printer.Id, 2);
            var extruderP = ExtruderP.Create(printer.Id);
            var extruderC = ExtruderC.Create(printer.Id);
            var plastic = Plastic.Create();
            var composite = Composite.Create();
            var semP = new SlotExtruderMaterial(Guid.NewGuid(), slotP.Id, null, extruderP.Id, plastic.Id, null);
            var semC1 = new SlotExtruderMaterial(Guid.NewGuid(), slotC1.Id, extruderC.Id, null, null, composite.Id);
            var semC2 = new SlotExtruderMaterial(Guid.NewGuid(), slotC2.Id, extruderC.Id, null, null, composite.Id);
            var p = semP.Id;
            // All eight plastic roles name the one plastic entry. The last two arguments name the
            // composite entries, which the assertions below tie to the inset and infill fiber
            // roles in that order.
            var settingsSet = new SettingsSet(Guid.NewGuid(), printer.Id, profile.Id, p, p, p, p, p, p, p, p, semC1.Id, semC2.Id);

            var total = TotalBuilder.BuildSessionSetTotal(printer, profile, settingsSet,
                new[] { slotP, slotC1, slotC2 }, new[] { semP, semC1, semC2 }, new[] { plastic },
                new[] { composite }, new[] { extruderP }, new[] { extruderC });

            // Assert.Same checks identity: the total holds the very Slot object that was passed to
            // the builder.
            Assert.Same(slotP, total.SkirtSEM.Slot);
            Assert.Same(slotC1, total.InsetXFSEM.Slot);
            Assert.Same(slotC2, total.InfillFSEM.Slot);
            // The plastic entry fills eight roles but is listed once. The two composite entries
            // sit on slot indexes 1 and 2, so both are listed.
            Assert.Single(total.GetPlasticSEMs());
            Assert.Equal(2, total.GetCompositeSEMs().Count);
        }

        [Fact]
        public void BuilderLeavesAnUnsetCompositeRoleEmptyAndKeepsTheOther()
        {
            var printer = Printer.Create();
            var slotP = Slot.Create(printer.Id, 0);
            var slotC = Slot.Create(printer.Id, 1);
            var extruderP = ExtruderP.Create(printer.Id);
            var extruderC = ExtruderC.Create(printer.Id);
            var plastic = Plastic.Create();
            var composite = Composite.Create();
            var semP = new SlotExtruderMaterial(Guid.NewGuid(), slotP.Id, null, extruderP.Id, plastic.Id, null);
            var semC = new SlotExtruderMaterial(Guid.NewGuid(), slotC.Id, extruderC.Id, null, null, composite.Id);
            var p = semP.Id;
            // Both the profile id and the first composite role are null here, while a Profile is
            // still passed to the builder.
            var settingsSet = new SettingsSet(Guid.NewGuid(), printer.Id, null, p, p, p, p, p, p, p, p, null, semC.Id);

            var total = TotalBuilder.BuildSessionSetTotal(printer, Profile.Create(), settingsSet, new[] { slotP, slotC },
                new[] { semP, semC }, new[] { plastic }, new[] { composite }, new[] { extruderP }, new[] { extruderC });

            // The unset composite role resolves to null without an exception, and the other
            // composite role still finds its slot.
            Assert.Null(total.InsetXFSEM);
            Assert.Same(slotC, total.InfillFSEM.Slot);
        }
    }
}

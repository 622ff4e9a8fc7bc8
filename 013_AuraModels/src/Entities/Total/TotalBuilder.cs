/*
 * Assembles one SettingsSetTotal from a printer, a profile, a settings set and flat collections of
 * slots, slot-extruder-material records, materials and extruders. For each role the set names,
 * TrySingle resolves its slot-extruder-material record and then that record's slot. The slot is
 * then paired with the matching extruder and material, each wrapped in its own total. The two
 * composite roles are optional and come out null when the set leaves their id null. The same role
 * objects are handed to both ProfileTotal and SettingsSetTotal, so the two aggregates share those
 * instances.
 */
using Aura.Util.Extensions;
using System;
using System.Linq;
using Aura.Models.Entities.Project;
using System.Collections.Generic;

namespace Aura.Models.Entities.Total
{
    public class TotalBuilder
    {
        /// <summary>
        /// Returns the single element matching predicate, like Enumerable.Single, but on failure
        /// prints every record with its predicate result before rethrowing. On that path source is
        /// enumerated a second time and predicate is called again for each item.
        /// </summary>
        public static TSource TrySingle<TSource>(IEnumerable<TSource> source,
                                              Func<TSource,
                                              bool> predicate)
        {
            try
            {
                // Single throws when no element matches or when more than one does, so both a
                // missing id and a duplicate id end up in the catch.
                return Enumerable.Single(source, predicate);
            }
            catch (Exception ex)
            {
                // The first message prints the collection's own ToString rather than its items.
                // The loop lists each item with its result: a missing match shows all False, and a
                // duplicate shows True twice.
                Console.WriteLine($"`{source}` not found → exception:`{ex.Message}`" + Environment.NewLine + $"List of records:");
                foreach (var item in source)
                {
                    Console.WriteLine($"`{item}` = `{predicate(item)}` <-- FALSE?");
                }
                // The bare throw rethrows the original exception with its stack trace intact, so
                // callers see Single's exception rather than a new one.
                throw;
            }
        }

        public static SettingsSetTotal BuildSessionSetTotal(
            Printer printer,
            Profile profile,
            SettingsSet settingsSet,
            IEnumerable<Slot> slots,
            IEnumerable<SlotExtruderMaterial> sems,
            IEnumerable<Plastic> plastics,
            IEnumerable<Composite> composites,
            IEnumerable<ExtruderP> extruderPs,
            IEnumerable<ExtruderC> extruderCs
            )
        {
            #region BuildingAllParts

            var printerTotal = new PrinterTotal(printer);

            // Each role is resolved in two steps: first its slot-extruder-material record by the
            // set's id for that role, then the slot whose Id equals that record's SlotId. Both steps throw unless
            // exactly one record matches, so every plastic role here is required.
            var sem_BSD = TrySingle(sems, e => e.Id == settingsSet.Inset0SemId);
            // Each slot lookup reads SlotId from the record found on the line above, so a record
            // must be resolved before its slot.
            var slot_BSD = TrySingle(slots, a => a.Id == sem_BSD.SlotId);
            var sem_KPB = TrySingle(sems, e => e.Id == settingsSet.InsetXpSemId);
            var slot_KPB = TrySingle(slots, a => a.Id == sem_KPB.SlotId);
            var sem_PrimaryInfill = TrySingle(sems, e => e.Id == settingsSet.InfillPSemId);
            var slot_PrimaryInfill = TrySingle(slots, a => a.Id == sem_PrimaryInfill.SlotId);
            var sem_SecondaryInfill = TrySingle(sems, e => e.Id == settingsSet.InfillPCellularSemId);
            var slot_SecondaryInfill = TrySingle(slots, a => a.Id == sem_SecondaryInfill.SlotId);
            var sem_Support1 = TrySingle(sems, e => e.Id == settingsSet.SupportSemId);
            var slot_Support1 = TrySingle(slots, a => a.Id == sem_Support1.SlotId);
            var sem_Support2 = TrySingle(sems, e => e.Id == settingsSet.SupportInterfaceSemId);
            var slot_Support2 = TrySingle(slots, a => a.Id == sem_Support2.SlotId);
            var sem_scrap = TrySingle(sems, e => e.Id == settingsSet.BrimSemId);
            var slot_scrap = TrySingle(slots, a => a.Id == sem_scrap.SlotId);
            var sem_Reserve = TrySingle(sems, e => e.Id == settingsSet.SkirtSemId);
            var slot_Reserve = TrySingle(slots, a => a.Id == sem_Reserve.SlotId);

            // A composite role whose id the set leaves null has no record and no slot; a set id
            // that matches no record still throws from TrySingle.
            var sem_CompositeInfill = settingsSet.InsetXfSemId == null ? null : TrySingle(sems, e => e.Id == settingsSet.InsetXfSemId);
            var slot_CompositeInfill =
                sem_CompositeInfill == null ? null :
                    TrySingle(slots, a => a.Id == sem_CompositeInfill.SlotId);
            // The composite support role is read from InfillFSemId, and the composite infill role
            // above from InsetXfSemId.
            var sem_CompositeSupport = settingsSet.InfillFSemId == null ? null : TrySingle(sems, e => e.Id == settingsSet.InfillFSemId);
            var slot_CompositeSupport =
                sem_CompositeSupport == null ? null :
                    TrySingle(slots, a => a.Id == sem_CompositeSupport.SlotId);

            // Extruders and plastics are looked up with SingleOrDefault, unlike records and slots.
            // With no match, null is passed into ExtruderPTotal or PlasticTotal instead of
            // throwing. More than one match still throws, but without TrySingle's listing.
            var semPlastic_BSD = new SEMPlasticTotal(
                slot_BSD,
                new ExtruderPTotal(extruderPs.SingleOrDefault(ep => ep.Id == sem_BSD.ExtruderPId)),
                new PlasticTotal(plastics.SingleOrDefault(p => p.Id == sem_BSD.PlasticId)));
            var semPlastic_KPB = new SEMPlasticTotal(
                slot_KPB,
                new ExtruderPTotal(extruderPs.SingleOrDefault(ep => ep.Id == sem_KPB.ExtruderPId)),
                new PlasticTotal(plastics.SingleOrDefault(p => p.Id == sem_KPB.PlasticId)));
            var semPlastic_PrimaryInfill = new SEMPlasticTotal(
                slot_PrimaryInfill,
                new ExtruderPTotal(extruderPs.SingleOrDefault(ep => ep.Id == sem_PrimaryInfill.ExtruderPId)),
                new PlasticTotal(plastics.SingleOrDefault(p => p.Id == sem_PrimaryInfill.PlasticId)));
            var semPlastic_SecondaryInfill = new SEMPlasticTotal(
                slot_SecondaryInfill,
                new ExtruderPTotal(extruderPs.SingleOrDefault(ep => ep.Id == sem_SecondaryInfill.ExtruderPId)),
                new PlasticTotal(plastics.SingleOrDefault(p => p.Id == sem_SecondaryInfill.PlasticId)));
            var semPlastic_Support1 = new SEMPlasticTotal(
                slot_Support1,
                new ExtruderPTotal(extruderPs.SingleOrDefault(ep => ep.Id == sem_Support1.ExtruderPId)),
                new PlasticTotal(plastics.SingleOrDefault(p => p.Id == sem_Support1.PlasticId)));
            var semPlastic_Support2 = new SEMPlasticTotal(
                slot_Support2,
                new ExtruderPTotal(extruderPs.SingleOrDefault(ep => ep.Id == sem_Support2.ExtruderPId)),
                new PlasticTotal(plastics.SingleOrDefault(p => p.Id == sem_Support2.PlasticId)));
            var semPlastic_scrap = new SEMPlasticTotal(
                slot_scrap,
                new ExtruderPTotal(extruderPs.SingleOrDefault(ep => ep.Id == sem_scrap.ExtruderPId)),
                new PlasticTotal(plastics.SingleOrDefault(p => p.Id == sem_scrap.PlasticId)));
            var semPlastic_Reserve = new SEMPlasticTotal(
                slot_Reserve,
                new ExtruderPTotal(extruderPs.SingleOrDefault(ep => ep.Id == sem_Reserve.ExtruderPId)),
                new PlasticTotal(plastics.SingleOrDefault(p => p.Id == sem_Reserve.PlasticId)));

            // The slot is null only when the record is null, because otherwise TrySingle would
            // have thrown, so this test reduces to whether the set gave a composite infill id.
            // Extruder and composite lookups here also use SingleOrDefault.
            var semComposite_PrimaryInfill = slot_CompositeInfill != null && sem_CompositeInfill != null ?
                    new SEMCompositeTotal(
                        slot_CompositeInfill,
                        new ExtruderCTotal(extruderCs.SingleOrDefault(ep => ep.Id == sem_CompositeInfill.ExtruderCId)),
                        new CompositeTotal(composites.SingleOrDefault(p => p.Id == sem_CompositeInfill.CompositeId)))
                    : null;

            // Same rule as the composite infill role, driven by InfillFSemId through
            // sem_CompositeSupport.
            var semComposite_Support = slot_CompositeSupport != null && sem_CompositeSupport != null ?
                    new SEMCompositeTotal(
                        slot_CompositeSupport,
                        new ExtruderCTotal(extruderCs.SingleOrDefault(ep => ep.Id == sem_CompositeSupport.ExtruderCId)),
                        new CompositeTotal(composites.SingleOrDefault(p => p.Id == sem_CompositeSupport.CompositeId)))
                    : null;
            #endregion

            #region AssemblingTotalProfile
            // Arguments are positional and eight of them share the SEMPlasticTotal type, so
            // swapping two roles still compiles. The order must match the ProfileTotal
            // constructor's parameter order.
            var profileTotal =
                new ProfileTotal(
                    profile, semPlastic_BSD, semPlastic_KPB,
                    semPlastic_PrimaryInfill, semPlastic_SecondaryInfill,
                    semPlastic_Support1, semPlastic_Support2,
                    semPlastic_scrap, semPlastic_Reserve,
                    semComposite_PrimaryInfill, semComposite_Support
                    );

            #endregion
            #region BuildingSettingsSetTotal
            // Receives the same role instances already stored in profileTotal, in the same
            // positional order after the printer and profile totals, so a change to one role
            // object is visible through both aggregates.
            var sessionSetTotal = new SettingsSetTotal(
                printerTotal, profileTotal,
                semPlastic_BSD, semPlastic_KPB,
                semPlastic_PrimaryInfill, semPlastic_SecondaryInfill,
                semPlastic_Support1, semPlastic_Support2,
                semPlastic_scrap, semPlastic_Reserve,
                semComposite_PrimaryInfill,
                semComposite_Support);
            #endregion

            return sessionSetTotal;
        }
    }
}

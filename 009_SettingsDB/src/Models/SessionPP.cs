/*
 * Builds the print-parameter view of a session. The constructor collects the session's role slots,
 * drops the unset ones, and wraps each remaining SEM as a plastic or composite wrapper according
 * to its extruder settings type. It then points each role property at the wrapper with the
 * matching slot index. Plastic wrappers then gather EntityType flags for every role they fill; for
 * example, one SEM used as both SupportSlot and InterfaceSupportSlot ends up with SUPPORT_THICK,
 * SUPPORT_THIN and SUPPORT_INTERFACE. The role properties are set only in the constructor.
 */
using Aura.Models.Enums;
using LM.Enums;
using SettingsDB.Settings;
using SettingsDB.Settings.PrintSettings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SettingsDB.Models
{
    /// <summary>
    /// Session model for print parameters
    /// </summary>
    public class SessionPP : ISessionPP
    {
        /// <summary>
        /// Composite wrappers, in the order their slots first appear in the role list; derived
        /// types may replace the list through the protected setter.
        /// </summary>
        public virtual List<ISEMPPComposite> CurrentSessionCSEMs { get; protected set; }
        public virtual List<ISEMPPPlastic> CurrentSessionPSEMs { get; protected set; }

        public Edition Edition { get; private set; }

        /// <summary>
        /// The value the session model exposes; SessionSet reads its PostprocessorType.
        /// </summary>
        public PrinterSettings Printer { get; private set; }

        /// <summary>
        /// Each plastic role property stays null when the session leaves that role unset.
        /// </summary>
        public ISEMPPPlastic Inset0Slot { get; private set; }

        public ISEMPPPlastic InsetPlasticSlot { get; private set; }

        public ISEMPPPlastic InfillSolidSlot { get; private set; }

        public ISEMPPPlastic InfillPlasticCellularSlot { get; private set; }

        public ISEMPPPlastic SupportSlot { get; private set; }

        public ISEMPPPlastic InterfaceSupportSlot { get; private set; }

        public ISEMPPPlastic BrimSlot { get; private set; }

        public ISEMPPPlastic SkirtSlot { get; private set; }


        /// <summary>
        /// Composite roles are resolved from CurrentSessionCSEMs, so these point into that list.
        /// </summary>
        public ISEMPPComposite InsetFiberSlot { get; private set; }

        public ISEMPPComposite InfillFiberSlot { get; private set; }

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="session"></param>
        /// <param name="edition"></param>
        public SessionPP(ISessionModel session, Edition edition)
        {
            // Running index handed to the wrappers in list order: a plastic wrapper takes one
            // value and a composite takes two consecutive values. For example, plastic, composite,
            // plastic receive 0, then 1 and 2, then 3.
            int ndx = 0;

            //--------> Printer.
            Printer = session.Printer; //Get PrinterSettings from SessionModel.
            Edition = edition;
            //----------> SEMs
            var slots = new List<ISEMModel>() { session.Inset0Slot, session.InsetPlasticSlot, session.InfillSolidSlot, session.InfillSolidSlot, session.InfillPlasticCellularSlot,session.SupportSlot, session.InterfaceSupportSlot, session.BrimSlot, session.SkirtSlot, session.InsetFiberSlot, session.InfillFiberSlot }; //Creating a list of valid slots.
            // Where drops unset roles. Distinct with SEMModel.SlotIndexComparer keeps the first of
            // any entries that comparer treats as equal, so the later Single lookups find one
            // wrapper per slot index.
            var slotsList = slots.Where(e => e != null).Distinct(SEMModel.SlotIndexComparer).ToList();
            CurrentSessionPSEMs = new List<ISEMPPPlastic>();
            CurrentSessionCSEMs = new List<ISEMPPComposite>();
            foreach (var e in slotsList)
            {
                // The extruder settings type alone decides which list a SEM joins.
                if (e.Extruder is ExtruderPSettings)
                {
                    CurrentSessionPSEMs.Add(new SEMPPPlastic(e, ndx++)); //Add new (S|X|I|M)EMMP Plastic
                }
                else if (e.Extruder is ExtruderCSettings)
                {
                    // C# evaluates arguments left to right, so the second index is one above the
                    // first.
                    CurrentSessionCSEMs.Add(new SEMPPComposite(e, ndx++, ndx++)); //Add new (S|X|I|M)EMMP Composite
                }
                else
                {
                    // An extruder of neither type makes the constructor throw, so no partly built
                    // session is returned.
                    throw new Exception("UNDEFINED EXTRUDER CPHM_AE");
                }
            }
            // Single throws unless exactly one wrapper has this slot index, so a plastic role
            // whose SEM has a composite extruder, and therefore sits only in CurrentSessionCSEMs,
            // fails here.
            if (session.Inset0Slot != null) Inset0Slot = CurrentSessionPSEMs.Single(s => s.SlotIndex.Equals(session.Inset0Slot.Slot.SlotIndex.Total));

            if (session.InsetPlasticSlot != null) InsetPlasticSlot = CurrentSessionPSEMs.Single(s => s.SlotIndex.Equals(session.InsetPlasticSlot.Slot.SlotIndex.Total));

            if (session.InfillSolidSlot != null) InfillSolidSlot = CurrentSessionPSEMs.Single(s => s.SlotIndex.Equals(session.InfillSolidSlot.Slot.SlotIndex.Total));

            if (session.InfillPlasticCellularSlot != null) InfillPlasticCellularSlot = CurrentSessionPSEMs.Single(s => s.SlotIndex.Equals(session.InfillPlasticCellularSlot.Slot.SlotIndex.Total));

            if (session.SupportSlot != null) SupportSlot = CurrentSessionPSEMs.Single(s => s.SlotIndex.Equals(session.SupportSlot.Slot.SlotIndex.Total));

            if (session.InterfaceSupportSlot != null) InterfaceSupportSlot = CurrentSessionPSEMs.Single(s => s.SlotIndex.Equals(session.InterfaceSupportSlot.Slot.SlotIndex.Total));

            if (session.BrimSlot != null) BrimSlot = CurrentSessionPSEMs.Single(s => s.SlotIndex.Equals(session.BrimSlot.Slot.SlotIndex.Total));

            if (session.SkirtSlot != null) SkirtSlot = CurrentSessionPSEMs.Single(s => s.SlotIndex.Equals(session.SkirtSlot.Slot.SlotIndex.Total));

            // Each plastic slot prints the entities of the roles it holds.
            foreach (var (slot, entities) in new[] { (Inset0Slot, EntityType.INSET0 | EntityType.MICRO_INFILL_P), (InsetPlasticSlot, EntityType.INSET_XP),
                         (InfillSolidSlot, EntityType.INFILL_SOLID_P), (InfillPlasticCellularSlot, EntityType.INFILL_CELLULAR_P),
                         (SupportSlot, EntityType.SUPPORT_THICK | EntityType.SUPPORT_THIN), (InterfaceSupportSlot, EntityType.SUPPORT_INTERFACE),
                         (BrimSlot, EntityType.BRIM), (SkirtSlot, EntityType.SKIRT) })
                if (slot is SEMPPPlastic plastic) plastic.EntityType |= entities;

            //Casting composite slots
            if (session.InsetFiberSlot != null) InsetFiberSlot = CurrentSessionCSEMs.Single(s => s.SlotIndex.Equals(session.InsetFiberSlot.Slot.SlotIndex.Total));

            // Same exactly-one rule as the plastic roles, applied to the composite list.
            if (session.InfillFiberSlot != null) InfillFiberSlot = CurrentSessionCSEMs.Single(s => s.SlotIndex.Equals(session.InfillFiberSlot.Slot.SlotIndex.Total));
        }

        /// <summary>
        /// Leaves every property null; only derived types can call it.
        /// </summary>
        protected SessionPP()
        {
        }
    }
}

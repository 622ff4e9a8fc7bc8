/*
 * Converts memento-based project, session and single-item files into lists of IBaseSettings
 * objects. Project and session imports read the file through AuraProjectFileHandler and turn the
 * printer and profile mementos into settings. They then walk extruder indexes from 0 upward,
 * creating for each extruder its settings, its plastic or composite material settings, a slot and
 * a SEM linking them. The walk stops at the first index that has neither extruder kind. Item
 * imports choose a memento type from the file extension and run a lighter walk that creates only
 * extruder settings and slots. Everything built in the session walk is marked temporary, while
 * item imports are not.
 */
using Aura.Models;
using Aura.Models.Enums;
using Settings;
using Settings.Memento;
using Settings.Stores;
using SettingsDB;
using SettingsDB.Enums;
using SettingsDB.Helpers;
using SettingsDB.Models;
using SettingsDB.Settings;
using SettingsDB.Settings.ProjectSettings;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SettingsConverter
{
    public static class ImportMemento
    {
        /// <summary>
        /// The layup adjustments have already happened inside ReadFile, during deserialization, so
        /// ConvertOldModels receives models that include the appended full-height region.
        /// </summary>
        public static (List<IBaseSettings>, EntitiesSlotIndexes, List<SettingsDB.Settings.ProjectSettings.EntityWithLayupData>) OpenJsonProject(string path)
        {
            var file = AuraProjectFileHandler.ReadFile(path);
            var (list, entitiesSlotIndexes) = ReadAndConvertJsonProject(file.Session);
            var modelsAndLayups = ProjectSettingFactory.ConvertOldModels(file.ModelsAndLayups);

            return (list, entitiesSlotIndexes, modelsAndLayups);
        }

        /// <summary>
        /// The printer is added first, followed by all of its extruder items, and the profile comes
        /// last; either block is skipped when its memento is null.
        /// </summary>
        private static (List<IBaseSettings>, EntitiesSlotIndexes) ReadAndConvertJsonProject(ISessionMemento session)
        {
            var list = new List<IBaseSettings>();

            if (session.Printer != null)
            {
                var newPrinter = SettingsFactory.CreateSettings(session.Printer, null, null, isTemp: true);
                // The printer's settings must exist before this call, because its GUID is the
                // parent for every extruder settings object and slot built here.
                var newSEMs = CreateNewSEMsForOldExtruders(session, (PrinterSettings)newPrinter);
                list.Add(newPrinter);
                list.AddRange(newSEMs);
            }

            if (session.Profile != null)
            {
                var newProfile = SettingsFactory.CreateSettings(session.Profile, null, null, isTemp: true);
                list.Add(newProfile);
            }

            // Slot indexes are copied unchanged from the session's extruder numbers; a missing fiber
            // extruder becomes -1, which matches no slot.
            var newEntityIndex = new EntitiesSlotIndexes()
            {
                Inset0Slot = session.Inset0Extruder,
                BrimSlot = session.BrimExtruder,
                InfillFiberSlot = session.InfillFiberExtruder ?? -1,
                InfillPlasticCellularSlot = session.InfillPlasticCellularExtruder,
                InfillSolidSlot = session.InfillSolidExtruder,
                InsetFiberSlot = session.InsetFiberExtruder ?? -1,
                InsetPlasticSlot = session.InsetPlasticExtruder,
                InterfaceSupportSlot = session.InterfaceSupportExtruder,
                SkirtSlot = session.SkirtExtruder,
                SupportSlot = session.SupportExtruder,
            };

            return (list, newEntityIndex);
        }

        private static List<IBaseSettings> CreateNewSEMsForOldExtruders(ISessionMemento session, PrinterSettings printer)
        {
            var SEMs = new List<IBaseSettings>();
            var extruderPMaterials = session.ExtrudersPMaterials;
            var extruderPFMaterials = session.ExtrudersPFMaterials;
            var oldExtrudersP = session.Printer.ExtrudersP;
            var oldExtrudersPF = session.Printer.ExtrudersPF;
            var extruderIndex = 0;

            // Example: plastic extruders at indexes 0 and 1 and a fiber extruder at 2 give two
            // plastic groups, then one composite group, and the loop stops at 3. With indexes 0
            // and 2 only, the loop stops at 1, so index 2 is not converted. When an index appears
            // in both lists, the plastic branch wins.
            while (true)
            {
                //IExtruderPMemento
                var extruderP = oldExtrudersP.FirstOrDefault(a => a.ExtruderIndex == extruderIndex);
                if (extruderP != null)
                {
                    var extruderPSettings = SettingsFactory.CreateSettings(extruderP, null, printer.GUID, isTemp: true);
                    SEMs.Add(extruderPSettings);

                    // Each plastic extruder index must have a matching entry in
                    // ExtrudersPMaterials, because the .Material access runs on whatever
                    // FirstOrDefault returns.
                    var plasticMemento = extruderPMaterials.FirstOrDefault(a => a.Index == extruderIndex).Material;
                    PlasticSettings plasticSettings = null;

                    // A material already used by a lower index is not created again; the earlier
                    // temporary settings object is found by GUID. If extruders 0 and 1 share one
                    // material, there is a single PlasticSettings object and two slots and SEMs
                    // that both reference it.
                    if (extruderPMaterials.Where(a => a.Index < extruderIndex).Select(a => a.Material).Contains(plasticMemento))
                    {
                        plasticSettings = (PlasticSettings)SEMs.FirstOrDefault(a => a.GUID == plasticMemento.GUID && a.IsTemp);
                    }
                    else
                    {
                        plasticSettings = (PlasticSettings)SettingsFactory.CreateSettings(plasticMemento, null, null, isTemp: true);
                        SEMs.Add(plasticSettings);
                    }

                    // The two nulls in the SEM are the positions that the composite branch fills,
                    // namely the fiber-extruder settings and the composite settings.
                    var newPSlot = SettingsFactory.CreateSlot(printer.GUID, SlotType.Plastic, extruderIndex, true);
                    SEMs.Add(newPSlot);
                    var newPSEM = SettingsFactory.CreateSEM(newPSlot.GUID, extruderPSettings.GUID, null, plasticSettings.GUID, null, true);
                    SEMs.Add(newPSEM);
                    extruderIndex++;
                }
                else
                {
                    //IExtruderPFMemento
                    var extruderPF = oldExtrudersPF.FirstOrDefault(a => a.ExtruderIndex == extruderIndex);
                    if (extruderPF == null)
                    {
                        break;
                    }
                    else
                    {
                        var extruderPFSettings = SettingsFactory.CreateSettings(extruderPF, null, printer.GUID, isTemp: true);
                        SEMs.Add(extruderPFSettings);

                        var fiberMemento = extruderPFMaterials.FirstOrDefault(a => a.Index == extruderIndex).MaterialF;
                        var plasticMemento = extruderPFMaterials.FirstOrDefault(a => a.Index == extruderIndex).MaterialP;
                        CompositeSettings compSettings = null;

                        //add composite settings if it does not exist already for other extruder
                        if (extruderPFMaterials.Where(a => a.Index < extruderIndex).Select(a => a.MaterialP).Contains(plasticMemento)
                            && extruderPFMaterials.Where(a => a.Index < extruderIndex).Select(a => a.MaterialF).Contains(fiberMemento))
                        {
                            // A composite of fiber and plastic carries the XOR of their GUIDs
                            // (SettingsFactory.CreateComposite); one of fiber alone keeps the fiber's.
                            compSettings = (CompositeSettings)SEMs.FirstOrDefault(a => a.GUID == (plasticMemento?.GUID is Guid plasticGuid ? fiberMemento.GUID?.Xor(plasticGuid) : fiberMemento.GUID) && a.IsTemp);
                        }
                        else
                        {
                            compSettings = (CompositeSettings)SettingsFactory.CreateSettings(fiberMemento, plasticMemento, null, isTemp: true);
                            SEMs.Add(compSettings);
                        }

                        var newPFSlot = SettingsFactory.CreateSlot(printer.GUID, SlotType.Composite, extruderIndex, true);
                        SEMs.Add(newPFSlot);
                        var newPFSEM = SettingsFactory.CreateSEM(newPFSlot.GUID, null, extruderPFSettings.GUID, null, compSettings.GUID, true);
                        SEMs.Add(newPFSEM);

                    }
                    // The index advances only after a fiber extruder is handled; the break above
                    // leaves it unchanged.
                    extruderIndex++;
                }
            }
            return SEMs;
        }

        /// <summary>
        /// Dispatch compares the exact extension string returned by Path.GetExtension, so "x.AUP"
        /// gives ".AUP" and falls to the default case, which throws a plain Exception.
        /// </summary>
        public static List<IBaseSettings> ImportItemSettingsFromJson(string path)
        {
            switch (Path.GetExtension(path))
            {
                case ".aumf":
                    return ImportItemSettingsFromJson<IMaterialFMemento>(path);
                case ".aump":
                    return ImportItemSettingsFromJson<IMaterialPMemento>(path);
                case ".aup":
                    return ImportItemSettingsFromJson<IPrinterMemento>(path);
                case ".aupr":
                    return ImportItemSettingsFromJson<IProfileMemento>(path);
                case ".aus":
                    return ImportSession(path);
                default:
                    throw new Exception();
            }
        }

        /// <summary>
        /// A session file is read with the same reader as a project file. A new temporary
        /// SessionSettings goes at position 0, ahead of the converted printer and profile items,
        /// and the slot indexes and models are discarded.
        /// </summary>
        private static List<IBaseSettings> ImportSession(string path)
        {
            var file = AuraProjectFileHandler.ReadFile(path);
            var printer = new SessionSettings(isTemp: true);
            var list = ReadAndConvertJsonProject(file.Session).Item1;
            list.Insert(0, printer);
            return list;
        }

        /// <summary>
        /// Items built here use isTemp false, unlike the project and session paths. A case
        /// matches only when the store returns exactly a List of that memento interface; anything
        /// else gives an empty list.
        /// </summary>
        private static List<IBaseSettings> ImportItemSettingsFromJson<TModel>(string path) where TModel : class, ISettingsMemento
        {
            //Read options from file
            var list = new List<IBaseSettings>();
            // TModel is fixed by the extension in the public overload, so at most one of the cases
            // below can match a given file.
            var mementos = (new SettingsStore<TModel>(new SettingsFileSerializer())).GetMementosFromFile(path);
            switch (mementos)
            {
                case List<IMaterialFMemento> fiberMementos:
                    foreach (var memento in fiberMementos)
                    {
                        var settings = SettingsFactory.CreateSettings(memento, null, null, isTemp: false);
                        list.Add(settings);
                    }
                    break;
                case List<IMaterialPMemento> plasticMementos:
                    foreach (var memento in plasticMementos)
                    {
                        var settings = SettingsFactory.CreateSettings(memento, null, null, isTemp: false);
                        list.Add(settings);
                    }
                    break;
                case List<IProfileMemento> profileMementos:
                    foreach (var memento in profileMementos)
                    {
                        var settings = SettingsFactory.CreateSettings(memento, null, null, isTemp: false);
                        list.Add(settings);
                    }
                    break;
                case List<IPrinterMemento> printerMemento:
                    foreach (var memento in printerMemento)
                    {
                        var printer = SettingsFactory.CreateSettings(memento, null, null, isTemp: false);
                        // Printers are inserted at the front while their extruder items are
                        // appended at the end. For printers A then B, the list becomes B, A, A's
                        // items, B's items.
                        list.Insert(0, printer);

                        //backward compataibility
                        var newSEMs = CreateNewSEMsForOldExtruders(memento, (PrinterSettings)printer);
                        list.AddRange(newSEMs);
                    }
                    break;
            }
            return list;
        }

        /// <summary>
        /// Uses the same index walk and stop rule as the session overload, but builds only
        /// non-temporary extruder settings and slots, with no material settings and no SEMs.
        /// </summary>
        private static List<IBaseSettings> CreateNewSEMsForOldExtruders(IPrinterMemento printerMemento, PrinterSettings printer)
        {
            var SEMs = new List<IBaseSettings>();
            var oldExtrudersP = printerMemento.ExtrudersP;
            var oldExtrudersPF = printerMemento.ExtrudersPF;
            var extruderIndex = 0;

            while (true)
            {
                //IExtruderPMemento
                var extruderP = oldExtrudersP.FirstOrDefault(a => a.ExtruderIndex == extruderIndex);
                if (extruderP != null)
                {
                    var extruderPSettings = SettingsFactory.CreateSettings(extruderP, null, printer.GUID, isTemp: false);
                    SEMs.Add(extruderPSettings);

                    // The slot type follows the extruder kind: Plastic here and Composite in the
                    // fiber branch, both at the current extruder index.
                    var newPSlot = SettingsFactory.CreateSlot(printer.GUID, SlotType.Plastic, extruderIndex, false);
                    SEMs.Add(newPSlot);

                    extruderIndex++;
                }
                else
                {
                    //IExtruderPFMemento
                    var extruderPF = oldExtrudersPF.FirstOrDefault(a => a.ExtruderIndex == extruderIndex);
                    if (extruderPF == null)
                    {
                        break;
                    }
                    else
                    {
                        var extruderPFSettings = SettingsFactory.CreateSettings(extruderPF, null, printer.GUID, isTemp: false);
                        SEMs.Add(extruderPFSettings);

                        var newPFSlot = SettingsFactory.CreateSlot(printer.GUID, SlotType.Composite, extruderIndex, false);
                        SEMs.Add(newPFSlot);
                    }
                    // As in the session walk, the index advances only after a fiber extruder is
                    // handled, so the next pass checks the following index in the plastic list
                    // first.
                    extruderIndex++;
                }
            }
            return SEMs;
        }
    }
}

/*
 * Reconciles the printer, the extruder materials and the profile held by a session memento with
 * the entries of their settings stores, and picks fallback values when the session holds none. For
 * a non-null value, each Synchronize method follows the same chain: a template lookup in the
 * store, then GetByTemplateAnotherName, then a search of the store's defaults by name with a
 * TrueVersion comparison. If nothing wins, the session's own value is added to the store and kept.
 * For a null value, defaults are tried by a fixed name fragment, then the first default, then the
 * first user entry, and finally a new item from the factory is set to default and stored.
 * SynchronizeMaterials resolves the default plastic and fiber once and passes them into the
 * per-extruder loops.
 */
using System.Linq;
using Settings.Memento;
using System.Diagnostics.CodeAnalysis;
using Settings.Stores;

namespace Settings.Session
{
    /// <summary>
    /// Holds no state of its own: all state lives in the session memento and the stores passed in,
    /// and the methods change these in place.
    /// </summary>
    public static class SessionHelper
    {
        /// <summary>
        /// Replaces session.Printer with a stored equivalent when one is found, otherwise adds the
        /// session's printer to printerStore so it is kept. With no session printer it assigns a
        /// fallback, so every path leaves session.Printer non-null.
        /// </summary>
        public static void SynchronizePrinter(ISessionMemento session, ISettingsStore<IPrinterMemento> printerStore,
            ISettingsFactory factory)
        {
            IPrinterMemento defaultPrinter;
            if (session.Printer != null)
            {
                // A non-null result from the template lookup wins outright, and the store is left
                // unchanged.
                var printer = printerStore.GetByTemplate(session.Printer);
                if (printer != null)
                {
                    session.Printer = printer;
                }
                else
                {
                    // Tried only when the template lookup finds nothing; a hit here likewise
                    // replaces the session printer without adding anything to the store.
                    var printerByAnotherName = printerStore.GetByTemplateAnotherName(session.Printer);
                    if (printerByAnotherName != null)
                    {
                        session.Printer = printerByAnotherName;
                    }
                    else
                    {
                        // Only printers flagged TrueIsBelmetoApproved are compared against the
                        // store's defaults; any other unmatched printer is added to the store as
                        // is.
                        if (session.Printer.TrueIsBelmetoApproved)
                        {
                            var printerName = session.Printer.Name;

                            // Matches when a default's name contains the session printer's name,
                            // so a session printer named "Alpha" matches a default named "Alpha
                            // HT". The first such default in Defaults order is taken, and defaults
                            // with a null name are skipped.
                            defaultPrinter = printerStore.Defaults.FirstOrDefault(x => x.Name != null && x.Name.Contains(printerName));

                            if (defaultPrinter != null)
                            {
                                // An equal or newer default takes over: a default at TrueVersion 3
                                // against a session printer at 2 is swapped in, while a default at
                                // 1 against 2 keeps the session printer and adds it to the store.
                                if (defaultPrinter.TrueVersion >= session.Printer.TrueVersion)
                                {
                                    session.Printer = defaultPrinter;
                                }
                                else
                                {
                                    // The session keeps its own, newer printer, and adding it
                                    // places it among the store's entries.
                                    printerStore.Add(session.Printer);
                                }
                            }
                            else
                            {
                                printerStore.Add(session.Printer);
                            }
                        }
                        else
                        {
                            // Unapproved printers that both lookups missed skip the defaults
                            // search entirely.
                            printerStore.Add(session.Printer);
                        }
                    }
                }
            }
            else
            {
                // With no session printer, the first default whose name contains a fixed model
                // fragment is preferred.
                defaultPrinter = printerStore.Defaults.FirstOrDefault(x => x.Name != null && x.Name.Contains("Raise3D Pro3"));
                if (defaultPrinter != null)
                {
                    session.Printer = defaultPrinter;
                }
                else
                {
                    // Without that match, falls back to the first default in order, then to the
                    // first user entry.
                    defaultPrinter = printerStore.Defaults.FirstOrDefault();
                    if (defaultPrinter != null)
                    {
                        session.Printer = defaultPrinter;
                    }
                    else
                    {
                        defaultPrinter = printerStore.Users.FirstOrDefault();
                        if (defaultPrinter != null)
                        {
                            session.Printer = defaultPrinter;
                        }
                        else
                        {
                            // Reached only when both Defaults and Users are empty; the new printer
                            // gets default values through SetDefault and is both added to the
                            // store and assigned to the session.
                            var newDefaultPrinter = factory.CreateItem<IPrinterMemento>();
                            newDefaultPrinter.SetDefault();
                            printerStore.Add(newDefaultPrinter);
                            session.Printer = newDefaultPrinter;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the plastic used for extruders that have none, trying in order: a default whose
        /// name contains one fixed fragment, then a default containing a second fragment, then a
        /// user entry containing that second fragment. After these come the first default, the
        /// first user entry, and lastly a new defaulted item that is also added to plasticStore, so
        /// it never returns null.
        /// </summary>
        public static IMaterialPMemento GetDefaultPlastic(ISettingsStore<IMaterialPMemento> plasticStore,
           ISettingsFactory factory)
        {

            IMaterialPMemento defaultPlastic = plasticStore.Defaults.FirstOrDefault(x => x.Name != null && x.Name.Contains("Proline"));

            if (defaultPlastic != null)
            {
                return defaultPlastic;
            }
            else
            {
                defaultPlastic = plasticStore.Defaults.FirstOrDefault(x => x.Name != null && x.Name.Contains("CZPrinting"));
                if (defaultPlastic != null)
                {
                    return defaultPlastic;
                }
                else
                {
                    // This step searches user entries rather than defaults, so a user copy under
                    // the second fragment is picked only when no default contains either fragment.
                    defaultPlastic = plasticStore.Users.FirstOrDefault(x => x.Name != null && x.Name.Contains("CZPrinting"));
                    if (defaultPlastic != null)
                    {
                        return defaultPlastic;
                    }
                    else
                    {
                        // Name-independent fallbacks: any default first, then any user entry.
                        defaultPlastic = plasticStore.Defaults.FirstOrDefault();
                        if (defaultPlastic != null)
                        {
                            return defaultPlastic;
                        }
                        else
                        {
                            defaultPlastic = plasticStore.Users.FirstOrDefault();
                            if (defaultPlastic != null)
                            {
                                return defaultPlastic;
                            }
                            else
                            {
                                // Only reached with an empty store; the created plastic is stored
                                // as well as returned.
                                var newDefaultPlastic = factory.CreateItem<IMaterialPMemento>();
                                newDefaultPlastic.SetDefault();
                                plasticStore.Add(newDefaultPlastic);
                                return newDefaultPlastic;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same shape as GetDefaultPlastic but shorter. It tries a default with one fixed fragment,
        /// then a user entry with another fragment, then the first default and the first user
        /// entry. Finally it creates a defaulted fiber, adds it to fiberStore and returns it, so it
        /// never returns null.
        /// </summary>
        public static IMaterialFMemento GetDefaultFiber(ISettingsStore<IMaterialFMemento> fiberStore,
            ISettingsFactory factory)
        {
            IMaterialFMemento defaultFiber = fiberStore.Defaults.FirstOrDefault(x => x.Name != null && x.Name.Contains("Proline"));
            if (defaultFiber != null)
            {
                return defaultFiber;
            }
            else
            {
                // This second fragment is looked up only among user entries, never among defaults.
                defaultFiber = fiberStore.Users.FirstOrDefault(x => x.Name != null && x.Name.Contains("Confidential"));
                if (defaultFiber != null)
                {
                    return defaultFiber;
                }
                else
                {
                    defaultFiber = fiberStore.Defaults.FirstOrDefault();
                    if (defaultFiber != null)
                    {
                        return defaultFiber;
                    }
                    else
                    {
                        defaultFiber = fiberStore.Users.FirstOrDefault();
                        if (defaultFiber != null)
                        {
                            return defaultFiber;
                        }
                        else
                        {
                            var newDefaultFiber = factory.CreateItem<IMaterialFMemento>();
                            newDefaultFiber.SetDefault();
                            fiberStore.Add(newDefaultFiber);
                            return newDefaultFiber;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs SynchronizePlastic on each plastic-only extruder in session.ExtrudersPMaterials and
        /// writes the result back; an empty collection leaves everything untouched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static void SynchronizePlasticExtruders(ISessionMemento session, IMaterialPMemento defaultPlastic, ISettingsStore<IMaterialPMemento> plasticStore)
        {
            foreach (var extruder in session.ExtrudersPMaterials)
            {
                // The material is copied into a local because a property cannot be passed by ref,
                // so the write-back after the call is what actually updates the extruder.
                IMaterialPMemento memento = extruder.Material;
                SynchronizePlastic(ref memento, defaultPlastic, plasticStore);
                extruder.Material = memento as MaterialPMemento;
            }
        }

        /// <summary>
        /// Resolves a plastic through the ref parameter, so the caller's variable is replaced. Null
        /// becomes defaultPlastic, and a template or other-name match replaces the plastic. An
        /// approved plastic may be replaced by a same-named default of equal or higher TrueVersion;
        /// otherwise the plastic is added to plasticStore and kept.
        /// </summary>
        public static void SynchronizePlastic(ref IMaterialPMemento plastic, IMaterialPMemento defaultPlastic,
            ISettingsStore<IMaterialPMemento> plasticStore)
        {
            if (plastic == null)
            {
                plastic = defaultPlastic as MaterialPMemento;
            }
            else
            {
                var plasticByTemplate = plasticStore.GetByTemplate(plastic);
                if (plasticByTemplate != null)
                {
                    plastic = plasticByTemplate as MaterialPMemento;
                }
                else
                {
                    var plasticByTemplateAnotherName = plasticStore.GetByTemplateAnotherName(plastic);
                    if (plasticByTemplateAnotherName != null)
                    {
                        plastic = plasticByTemplateAnotherName as MaterialPMemento;
                    }
                    else
                    {
                        if (plastic.TrueIsBelmetoApproved)
                        {
                            var plasticName = plastic.Name;

                            // The default's name must contain the plastic's name. For a plastic
                            // "Beta" at TrueVersion 4, a default "Beta Plus" at TrueVersion 4
                            // replaces it, while one at TrueVersion 2 leaves it in place and adds
                            // it to the store.
                            var defaultSelectPlastikMemento = plasticStore.Defaults.FirstOrDefault(x => x.Name != null && x.Name.Contains(plasticName));
                            if (defaultSelectPlastikMemento != null)
                            {
                                if (defaultSelectPlastikMemento.TrueVersion >= plastic.TrueVersion)
                                {
                                    plastic = defaultSelectPlastikMemento as MaterialPMemento;
                                }
                                else
                                {
                                    plasticStore.Add(plastic);
                                }
                            }
                            else
                            {
                                plasticStore.Add(plastic);
                            }
                        }
                        else
                        {
                            // Plastics without approval never consult the defaults and are always
                            // added when both lookups miss.
                            plasticStore.Add(plastic);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fiber counterpart of SynchronizePlastic, with the same branching against fiberStore;
        /// defaultFiber is used when fiber is null.
        /// </summary>
        public static void SynchronizeFiber(ref IMaterialFMemento fiber, IMaterialFMemento defaultFiber,
            ISettingsStore<IMaterialFMemento> fiberStore)
        {
            if (fiber == null)
            {
                fiber = defaultFiber as MaterialFMemento;
            }
            else
            {
                // Lookup hits replace the caller's variable and add nothing to the store.
                var fiberByTemplate = fiberStore.GetByTemplate(fiber);
                if (fiberByTemplate != null)
                {
                    fiber = fiberByTemplate as MaterialFMemento;
                }
                else
                {
                    var fiberByTemplateAnotherName = fiberStore.GetByTemplateAnotherName(fiber);
                    if (fiberByTemplateAnotherName != null)
                    {
                        fiber = fiberByTemplateAnotherName as MaterialFMemento;
                    }
                    else
                    {
                        if (fiber.TrueIsBelmetoApproved)
                        {
                            var fiberName = fiber.Name;

                            // For a fiber "Gamma" at TrueVersion 1 and a default "Gamma 2" at
                            // TrueVersion 1, the versions are equal, so the default is chosen.
                            var defaultFiberMemento = fiberStore.Defaults.FirstOrDefault(x => x.Name != null && x.Name.Contains(fiberName));

                            if (defaultFiberMemento != null)
                            {
                                if (defaultFiberMemento.TrueVersion >= fiber.TrueVersion)
                                {
                                    fiber = defaultFiberMemento as MaterialFMemento;
                                }
                                else
                                {
                                    fiberStore.Add(fiber);
                                }
                            }
                            else
                            {
                                fiberStore.Add(fiber);
                            }
                        }
                        else
                        {
                            fiberStore.Add(fiber);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles extruders that carry both a plastic and a fiber. The plastic goes through
        /// SynchronizePlastic against plasticStore and the fiber through SynchronizeFiber against
        /// fiberStore, each read into a local for the ref call and then written back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static void SynchronizeFiberExtruders(
            ISessionMemento session,
            ISettingsStore<IMaterialPMemento> plasticStore,
            ISettingsStore<IMaterialFMemento> fiberStore,
            IMaterialPMemento defaultPlastic,
            IMaterialFMemento defaultFiber)
        {
            foreach (var extruders in session.ExtrudersPFMaterials)
            {
                IMaterialPMemento materialP = extruders.MaterialP;
                SynchronizePlastic(ref materialP, defaultPlastic, plasticStore);
                extruders.MaterialP = materialP as MaterialPMemento;

                IMaterialFMemento materialF = extruders.MaterialF;
                SynchronizeFiber(ref materialF, defaultFiber, fiberStore);
                extruders.MaterialF = materialF as MaterialFMemento;
            }
        }

        /// <summary>
        /// Entry point for materials. The defaults are resolved before either loop, so each is
        /// looked up or created once per call and shared by every extruder. This happens even when
        /// the session has no extruders, which can add new default items to the stores.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static void SynchronizeMaterials(ISessionMemento session,
            ISettingsStore<IMaterialPMemento> plasticStore,
            ISettingsStore<IMaterialFMemento> fiberStore,
            ISettingsFactory factory)
        {
            var defaultPlastic = GetDefaultPlastic(plasticStore, factory);
            var defaultFiber = GetDefaultFiber(fiberStore, factory);
            // Plastic-only extruders are processed before the plastic-and-fiber extruders, and
            // both loops may add unmatched plastics to plasticStore.
            SynchronizePlasticExtruders(session, defaultPlastic, plasticStore);
            SynchronizeFiberExtruders(session, plasticStore, fiberStore, defaultPlastic, defaultFiber);
        }

        /// <summary>
        /// Profile version of the same reconciliation, with two differences. A non-null profile is
        /// compared against defaults without any approval check, and the session's layup rule and
        /// global variable settings are carried onto whichever profile ends up in the session.
        /// </summary>
        public static void SynchronizeProfile(ISessionMemento session, ISettingsStore<IProfileMemento> profileStore,
            ISettingsFactory factory)
        {
            if (session.Profile != null)
            {
                // Both objects are built from the session profile's values before any lookup;
                // after a swap, session.Profile would point to the replacement and its values
                // would be read instead.
                var layupRule = factory.CreateNewLayupRule(session.Profile.LayupRule);
                var globalVariableSettings = factory.CreateNewGlobalVariableSettingsMemento(session.Profile.GlobalVariableSettingsMemento);
                var profile = profileStore.GetByTemplate(session.Profile);

                if (profile != null)
                {
                    session.Profile = profile;
                }
                else
                {
                    var profileByAnotherName = profileStore.GetByTemplateAnotherName(session.Profile);
                    if (profileByAnotherName != null)
                    {
                        session.Profile = profileByAnotherName;
                    }
                    else
                    {
                        var profileName = session.Profile.Name;
                        // Unlike printers and materials, every unmatched profile reaches this name
                        // search, and the first default whose name contains the profile's name is
                        // the candidate.
                        var defaultProfile = profileStore.Defaults.FirstOrDefault(x => x.Name != null && x.Name.Contains(profileName));
                        if (defaultProfile != null)
                        {
                            // Here the default's TrueVersion is compared with the session profile's
                            // TrueVersion. On equal values the default replaces the session
                            // profile.
                            if (defaultProfile.TrueVersion >= session.Profile.TrueVersion)
                            {
                                session.Profile = defaultProfile;
                            }
                            else
                            {
                                profileStore.Add(session.Profile);
                            }
                        }
                        else
                        {
                            // With no same-named default, the session profile is added to the
                            // store and kept.
                            profileStore.Add(session.Profile);
                        }
                    }
                }

                // Runs on every non-null path, so even a profile swapped in from the store carries
                // the session's layup rule and global variable settings afterwards.
                session.Profile.LayupRule = layupRule;
                session.Profile.GlobalVariableSettingsMemento = globalVariableSettings;
            }
            else
            {
                // With no profile, the first default whose name contains this fragment is
                // preferred, then the first default, then the first user entry.
                var defaultName = "Parametric";
                var defaultProfile = profileStore.Defaults.FirstOrDefault(x => x.Name != null && x.Name.Contains(defaultName));

                if (defaultProfile != null)
                {
                    session.Profile = defaultProfile;
                }
                else
                {
                    defaultProfile = profileStore.Defaults.FirstOrDefault();
                    if (defaultProfile != null)
                    {
                        session.Profile = defaultProfile;
                    }
                    else
                    {
                        defaultProfile = profileStore.Users.FirstOrDefault();
                        if (defaultProfile != null)
                        {
                            session.Profile = defaultProfile;
                        }
                        else
                        {
                            // Reached only when the store has neither defaults nor user entries;
                            // SetDefault runs before Add, so the stored item already holds default
                            // values.
                            var newDefaultProfile = factory.CreateItem<IProfileMemento>();
                            newDefaultProfile.SetDefault();
                            profileStore.Add(newDefaultProfile);
                            session.Profile = newDefaultProfile;
                        }
                    }
                }
            }
        }
    }
}

/*
 * Runs one command-line slicing job from start to finish. The options are checked first. Settings
 * and parts then come either from a project opened through the settings store, or from a session
 * file plus model files or an input file. Both paths feed a SessionSet built with the licence's
 * edition into the slicing engine, and its G-code is written to the output file. Async calls are
 * waited on synchronously, and failures end as a message on the error stream and a false result.
 */
namespace Aura.CLI
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using Aura.Engine.Util.Services;
    using Aura.Models.Entities;
    using LM;
    using SettingsDB.DataBase;
    using SettingsDB.Enums;
    using SettingsDB.Factory;
    using SettingsDB.Models;
    using SettingsDB.StoreManager;
    using SettingsJson;

    /// <summary>
    /// Checks the options, reads the session or the project, loads the parts, runs the slicing
    /// engine and writes its G-code, as the desktop program's SlicingManager drives the same engine.
    /// </summary>
    public class SlicingProcessor
    {
        /// <summary>
        /// Returns false, with a message on the error stream, when the options or the run fail.
        /// </summary>
        public bool Process(Program.Options options, LicenseManager licenseManager)
        {
            try
            {
                // CheckOptions has already written its message, so this returns without further
                // output.
                if (!CheckOptions(options))
                {
                    return false;
                }

                // A licence error is only reported; the run still continues.
                if (licenseManager.LicenseError.hasError)
                {
                    Console.Error.WriteLine(licenseManager.LicenseError.message);
                }

                var partHelper = new PartHelper(new MeshService(), new FileService(), new JsonService());
                ISessionModel session;
                List<SlicingEngine.Part> parts;
                if (!string.IsNullOrEmpty(options.Project))
                {
                    (session, parts) = OpenProject(options.Project, licenseManager, partHelper);
                    // OpenProject returns a null session after printing why, when the licence
                    // refuses the project.
                    if (session == null)
                    {
                        return false;
                    }
                }
                else
                {
                    // The null-conditional yields a null session for an unreadable file, so the
                    // check below catches it.
                    session = SettingsSerializer.ImportFromFile<SessionContainer>(options.Session)?.Session;
                    if (session?.Printer == null || session.Profile == null)
                    {
                        Console.Error.WriteLine($"Can't read the session file: {options.Session}");
                        return false;
                    }

                    // CheckOptions guarantees that exactly one of models or input is present here.
                    // The build plate size from the printer's totals goes to LoadPartsAsync
                    // together with the Center option.
                    parts = options.Models != null && options.Models.Any()
                        ? partHelper.LoadPartsAsync(options.Models.ToList(), options.Center, session.Printer.AreaSizeX.Total, session.Printer.AreaSizeY.Total).GetAwaiter().GetResult()
                        : partHelper.LoadPartsAsync(options.Input).GetAwaiter().GetResult();
                }

                var sessionSet = new SessionSet(session, licenseManager.Edition);
                // Engine errors come back in the tuple and are handled below; anything thrown
                // falls through to the catch.
                var (result, exception) = new SlicingEngine.SlicingEngine()
                    .GenerateAsync(sessionSet, parts, Array.Empty<byte>(), new Point3D(0, 0, 0), new GenerationService(), CancellationToken.None)
                    .GetAwaiter().GetResult();
                if (exception != null)
                {
                    Console.Error.WriteLine(exception.Message);
                    return false;
                }

                // This overwrites an existing file, which CheckOptions allows only when Force is
                // set.
                File.WriteAllText(options.Output, result.GCode);
                Console.WriteLine($"G-code written to {options.Output}");
                return true;
            }
            catch (Exception e)
            {
                // Only the message is printed, not the stack trace.
                Console.Error.WriteLine(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Opens the project through the settings store, with the licence manager's edition
        /// package; the store leaves the project's session in its SessionModel. The codes it returns
        /// leave out the masks and reset the settings that the edition disables to their base.
        /// </summary>
        private static (ISessionModel session, List<SlicingEngine.Part> parts) OpenProject(string path, LicenseManager licenseManager, PartHelper partHelper)
        {
            // Initialises the settings database before building the store that reads it.
            InitialDataBase.InitDataBase();
            // Adapter errors are printed to the error stream and do not stop the open.
            var store = new StoreManager(new StoreFactory(new AdapterFactory((sender, e) => Console.Error.WriteLine(e.Message))), licenseManager);
            var (entities, code) = store.OpenDBProject(path, licenseManager.EditionPackage, licenseManager.HasPremium);
            // The code is a set of flags, so each case below is tested on its own and several may
            // apply.
            if (code.HasFlag(LicenseErrorCode.INVALID_LICENSE) || entities == null)
            {
                Console.Error.WriteLine($"The project's settings are not available with this licence: {path}");
                return (null, null);
            }

            if (code.HasFlag(LicenseErrorCode.DISABLED_MASKS))
            {
                Console.Error.WriteLine("Masks are not available with this licence and are left out.");
                foreach (var entity in entities)
                {
                    // Masks are cleared in place on the returned entities before they are turned
                    // into parts.
                    entity.MaskRules.Clear();
                }
            }

            if (code.HasFlag(LicenseErrorCode.RESET_TO_BASE))
            {
                Console.Error.WriteLine("Settings not available with this licence are reset to their base values.");
                // This runs before SessionModel is read at the return, so the returned session
                // already holds the reset values.
                store.ResetDowngradeSettings();
            }

            // Only enabled entities become parts.
            return (store.SessionModel, entities.Where(e => e.IsEnabled).Select(partHelper.CreatePart).ToList());
        }

        private static bool CheckOptions(Program.Options options)
        {
            var hasModels = options.Models != null && options.Models.Any();
            var hasInput = !string.IsNullOrEmpty(options.Input);
            var hasProject = !string.IsNullOrEmpty(options.Project);
            var hasSession = !string.IsNullOrEmpty(options.Session);

            string error = null;
            // The checks run in order and only the first error found is reported.
            if (string.IsNullOrEmpty(options.Output))
            {
                error = "No output file given.";
            }
            else if (File.Exists(options.Output) && !options.Force)
            {
                error = $"The output file exists, use -f to overwrite it: {options.Output}";
            }
            else if (hasProject ? hasModels || hasInput || hasSession : !hasSession || hasModels == hasInput)
            {
                // A project must come alone. Otherwise a session is required with exactly one of
                // models or input; for example -s with both -m and -i fails here.
                error = "Give either a project (-p), or a session (-s) with models (-m) or an input file (-i).";
            }
            else
            {
                // This checks the project path alone, or the session followed by every model path
                // or the input path. The first file that does not exist is named, so -s a.json -m
                // x.stl y.stl with y.stl absent reports y.stl.
                var missing = (hasProject ? new[] { options.Project } : new[] { options.Session }.Concat(hasModels ? options.Models : new[] { options.Input }))
                    .FirstOrDefault(path => !File.Exists(path));
                if (missing != null)
                {
                    error = $"File not found: {missing}";
                }
            }

            if (error != null)
            {
                Console.Error.WriteLine(error);
            }

            return error == null;
        }
    }
}

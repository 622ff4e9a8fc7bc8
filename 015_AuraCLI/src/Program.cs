namespace Aura.CLI
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Aura.Engine.Util.Services;
    using Aura.Models.Enums;
    using CommandLine;
    using CommandLine.Text;
    using g3;
    using SettingsDB.Settings;

    /// <summary>
    /// Contains the application console entry point.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Represents the application main entry point, handling main thread setup and command line arguments.
        /// </summary>
        /// <param name="args">An array of <c>string</c> representing arguments.</param>
        [STAThread]
        private static void Main(string[] args)
        {
            // Printed before parsing, so it appears even when the arguments are invalid or help is
            // requested.
            Console.WriteLine("Aura.CLI is in beta stage. In case of any problems please write to support@belmeto.com.");

            // Parser.Default writes its own help and error messages, so the failure branch below
            // only needs to set the exit code.
            var parser = Parser.Default.ParseArguments<Options>(args);
            // Process runs only after a successful parse; any parse error ends the process with
            // code 1 before a SlicingProcessor is created.
            parser.WithParsed(options => Process(options))
                .WithNotParsed(errors => Environment.Exit(1));
        }

        /// <summary>
        /// Command line options.
        /// </summary>
        public class Options
        {
            /// <summary>
            /// Backing fields are readonly and set only through the constructor, so an Options
            /// instance cannot change after parsing.
            /// </summary>
            private readonly IEnumerable<string> _models;
            private readonly string _input;
            private readonly string _session;
            private readonly string _project;
            private readonly string _output;
            private readonly bool _center;
            private readonly bool _force;

            /// <summary>
            /// Gets displays the models to slice.
            /// </summary>
            [Option('m', "models", HelpText = "Model files to slice, several filenames should be separated by spaces. Models shouldn't intersect.")]
            public IEnumerable<string> Models => this._models;

            /// <summary>
            /// Gets the input data file with models and layups.
            /// </summary>
            [Option('i', "input", HelpText = "Input data file with information about models and layups in JSON format.")]
            public string Input => this._input;

            /// <summary>
            /// Gets displays the session file.
            /// </summary>
            [Option('s', "session", HelpText = "Session file with slicing settings in JSON format.")]
            public string Session => this._session;

            /// <summary>
            /// Gets displays the Aura project file.
            /// </summary>
            [Option('p', "project", HelpText = "The Aura project (*.auprojx) to slice.")]
            public string Project => this._project;

            /// <summary>
            /// Gets displays the output g-code .
            /// </summary>
            [Option('o', "output", Required = true, HelpText = "Output file.")]
            public string Output => this._output;

            /// <summary>
            /// Gets a value indicating whether center one model on the buildplate if exists.
            /// </summary>
            [Option('c', "center", HelpText = "In case of single part put it to the center of the buildplate.")]
            public bool Center => this._center;

            /// <summary>
            /// Gets a value indicating whether overwrite existing output file.
            /// </summary>
            [Option('f', "force", HelpText = "Overwrite existing output file.")]
            public bool Force => this._force;

            /// <summary>
            /// Gets the usage examples.
            /// </summary>
            /// <returns>UsageExamples.</returns>
            [Usage(ApplicationAlias = "aura.cli")]
            public static IEnumerable<Example> Examples
            {
                // Each example is a fully built Options instance; empty strings mark options that
                // the example does not use, e.g. the project example leaves models, input and
                // session empty.
                get
                {
                    return new List<Example>()
                    {
                      new Example("Process g-code for model", new Options(
                        models: new List<string>()
                        {
                          "part.stl"
                        },
                        input: string.Empty,
                        session: "settings.aus.json",
                        project: string.Empty,
                        output: "part.gcode",
                        center: true,
                        force: false)),
                      new Example("Process g-code for several models", new Options(
                        models: new List<string>()
                        {
                          "part.stl",
                          "part2.stp"
                        },
                        input: string.Empty,
                        session: "settings.aus.json",
                        project: string.Empty,
                        output: "part.gcode",
                        center: false,
                        force: false)),
                      new Example(
                        "Process g-code with custom layup rules for parts",
                        new Options(
                        models: new List<string>(),
                        input: "parts-data.json",
                        session: "settings.aus.json",
                        project: string.Empty,
                        output: "part.gcode",
                        center: false,
                        force: false)),
                      new Example(
                        "Process .auprojx project file",
                        new Options(
                        models: new List<string>(),
                        input: string.Empty,
                        session: string.Empty,
                        project: "part.auprojx",
                        output: "part.gcode",
                        center: false,
                        force: false)),
                    };
                }
            }

            /// <summary>
            /// Takes one argument per option property, in the same order as the properties are
            /// declared, and copies each into its readonly field.
            /// </summary>
            public Options(
              IEnumerable<string> models,
              string input,
              string session,
              string project,
              string output,
              bool center,
              bool force)
            {
                this._models = models;
                this._input = input;
                this._session = session;
                this._project = project;
                this._output = output;
                this._center = center;
                this._force = force;
            }
        }

        /// <summary>
        /// Runs only with parsed options and always ends the process through Environment.Exit.
        /// </summary>
        static private void Process(Options options)
        {
            // Apply overwrite for Console.Error to be red
            ConsoleErrorWriterDecorator.ApplyToConsole();

            // Combines the assembly name and informational version from ThisAssembly into a single
            // banner line.
            var versionInfo = $"{ThisAssembly.AssemblyName} {ThisAssembly.AssemblyInformationalVersion}";

            Console.WriteLine(versionInfo);

            var copyrightAttribute = Assembly.GetExecutingAssembly().GetCustomAttribute(typeof(AssemblyCopyrightAttribute)) as AssemblyCopyrightAttribute;
            if (copyrightAttribute != null)
            {
                Console.WriteLine(copyrightAttribute.Copyright);
            }

            var processor = new SlicingProcessor();
            var licenseManager = new LM.LicenseManager();

            // The boolean result decides the exit code: true exits with 0 and false exits with 2,
            // which keeps failures distinct from the parse-error code 1.
            if (processor.Process(options, licenseManager))
            {
                Environment.Exit(0);
            }
            else
            {
                Environment.Exit(2);
            }
        }
    }
}

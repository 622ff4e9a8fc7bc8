namespace Aura.CLI
{
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Class ConsoleErrorWriterDecorator - a <see cref="T:System.IO.TextWriter" />
    /// that is colorizing write operations with RED <see cref="T:System.ConsoleColor" />.
    /// </summary>
    /// <seealso cref="T:System.IO.TextWriter" />
    public class ConsoleErrorWriterDecorator : TextWriter
    {
        /// <summary>
        /// The original console stream
        /// </summary>
        private TextWriter m_OriginalConsoleStream;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConsoleErrorWriterDecorator"/> class.
        /// </summary>
        /// <param name="consoleTextWriter">The target console text writer to decorate.</param>
        public ConsoleErrorWriterDecorator(TextWriter consoleTextWriter)
        {
            // WriteLine(string), Write(string) and Write(char) are overridden; other write
            // calls in the TextWriter base route through Write(char).
            this.m_OriginalConsoleStream = consoleTextWriter;
        }

        /// <summary>
        /// Writes a line with <see cref="F:System.ConsoleColor.Red" /> foreground
        /// </summary>
        /// <param name="value">The string</param>
        public override void WriteLine(string value)
        {
            // Keep the current color
            var previousColor = Console.ForegroundColor;

            // overwrite the console setting with red
            Console.ForegroundColor = ConsoleColor.Red;
            // Delegates the actual operation to the original console stream
            this.m_OriginalConsoleStream.WriteLine(value);

            // reset to the previous color for further operations
            Console.ForegroundColor = previousColor;
        }

        /// <summary>
        /// Writes a string with <see cref="F:System.ConsoleColor.Red" /> foreground
        /// </summary>
        /// <param name="value">The string</param>
        public override void Write(string value)
        {
            var previousColor = Console.ForegroundColor;
            Console.ForegroundColor = ConsoleColor.Red;
            this.m_OriginalConsoleStream.Write(value);
            Console.ForegroundColor = previousColor;
        }

        /// <summary>
        /// Writes a character with <see cref="F:System.ConsoleColor.Red" /> foreground
        /// </summary>
        /// <param name="value">The character</param>
        public override void Write(char value)
        {
            var previousColor = Console.ForegroundColor;
            Console.ForegroundColor = ConsoleColor.Red;
            this.m_OriginalConsoleStream.Write(value);
            Console.ForegroundColor = previousColor;
        }

        /// <summary>
        /// Gets the <see cref="T:System.Text.Encoding" /> in which the output is written.
        /// </summary>
        /// <returns>The Encoding in which the output is written.</returns>
        public override Encoding Encoding => Encoding.Default;

        /// <summary>
        /// Applies this decorator to the <see cref="P:System.Console.Error" />
        /// </summary>
        public static void ApplyToConsole()
        {
            // Wraps whatever Console.Error currently is, so calling this twice nests two
            // decorators around the same stream.
            Console.SetError(new ConsoleErrorWriterDecorator(Console.Error));
        }
    }
}

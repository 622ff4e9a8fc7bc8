/*
 * Implements IFileService by forwarding existence checks and whole-file text reads directly to the
 * static System.IO.File methods, with no handling of its own.
 */
namespace Aura.CLI
{
    using System.IO;

    /// <summary>
    /// File service.
    /// </summary>
    public class FileService : IFileService
    {
        /// <inheritdoc/>
        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        /// <inheritdoc/>
        public string ReadAllText(string path)
        {
            return File.ReadAllText(path);
        }
    }
}

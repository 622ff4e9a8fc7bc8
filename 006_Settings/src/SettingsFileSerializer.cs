/*
 * Stores settings mementos (plastic and fiber materials, printers, profiles and sessions) as JSON
 * files under the common application data folder, and reads them back. The category of a memento
 * and its approval flag are turned into a Folders bit mask, and that mask drives both the folder
 * path and the file-name suffix that GetPath joins together. Loading by category scans the
 * matching DEFAULT or USER folder, and each file is rewritten right after it is read. Import and
 * export use a one-JSON-object-per-line format, so a file written by ExportMementos can be read
 * back by the import methods.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Settings.Memento;

namespace Settings
{
    [ExcludeFromCodeCoverage]
    public sealed class SettingsFileSerializer : ISettingFileSerializer
    {
        /// <summary>
        /// Path segments that are only assigned in the static constructor. The folder layout is
        /// SAVEPATH/USERPATH/EXTENSION/category, then PLASTIC or FIBERS for materials, then DEFAULT
        /// or USER.
        /// </summary>
        private static readonly string USERPATH;
        private static readonly string SAVEPATH;
        private static readonly string EXTENSION;
        private static readonly string MATERIALS;
        private static readonly string PRINTERS;
        private static readonly string FIBERS;
        private static readonly string PLASTIC;
        private static readonly string PROFILES;
        private static readonly string SESSIONS;
        private static readonly string DEFAULT;
        private static readonly string USER;
        /// <summary>
        /// Maps the approval flag to a location bit: true gives Folders.DEFAULT and false gives
        /// Folders.USER, so exactly one of the two is ever returned.
        /// </summary>
        internal static Folders GetFoldersFromApproval(bool belmetoApproved)
        {
            if (!belmetoApproved)
            {
                return Folders.USER;
            }
            else
            {
                return Folders.DEFAULT;
            }
        }
        /// <summary>
        /// These wrappers fix the concrete memento class and the approval flag for GetMementos, so
        /// each returns null when the target folder holds no matching files.
        /// </summary>
        private IEnumerable<IMaterialPMemento> GetDefaultMaterials()
        {
            return GetMementos<MaterialPMemento>(belmetoApproved: true);
        }
        private IEnumerable<IMaterialFMemento> GetDefaultMaterialsF()
        {
            return GetMementos<MaterialFMemento>(belmetoApproved: true);
        }
        private IEnumerable<IMaterialPMemento> GetUserMaterials()
        {
            return GetMementos<MaterialPMemento>(belmetoApproved: false);
        }
        private IEnumerable<IMaterialFMemento> GetUserMaterialsF()
        {
            return GetMementos<MaterialFMemento>(belmetoApproved: false);
        }
        /// <summary>
        /// ToList reads the whole file before returning, unlike the other import helpers, which
        /// stay lazy until they are enumerated.
        /// </summary>
        public IEnumerable<IMaterialPMemento> ImportMaterialsP(string path)
        {
            return GetMementosFromPath<MaterialPMemento>(path).ToList(); ;
        }
        private IEnumerable<IMaterialFMemento> ImportMaterialsF(string path)
        {
            return GetMementosFromPath<MaterialFMemento>(path);
        }
        private IEnumerable<IPrinterMemento> GetDefaultPrinters()
        {
            return GetMementos<PrinterMemento>(belmetoApproved: true);
        }
        private IEnumerable<IPrinterMemento> GetUserPrinters()
        {
            return GetMementos<PrinterMemento>(belmetoApproved: false);
        }
        private IEnumerable<IPrinterMemento> ImportPrinters(string path)
        {
            return GetMementosFromPath<PrinterMemento>(path);
        }
        private IEnumerable<IProfileMemento> GetDefaultProfiles()
        {
            return GetMementos<ProfileMemento>(belmetoApproved: true);
        }
        private IEnumerable<IProfileMemento> GetUserProfiles()
        {
            return GetMementos<ProfileMemento>(belmetoApproved: false);
        }
        private IEnumerable<IProfileMemento> ImportProfiles(string path)
        {
            return GetMementosFromPath<ProfileMemento>(path);
        }

        public ISessionMemento GetLastSession()
        {
            return GetMementosFromLastSession();
        }

        /// <summary>
        /// Only the first line of the file is deserialized. If the file is missing, the null
        /// yielded by GetMementosFromPath becomes the result, and an empty file makes First throw.
        /// </summary>
        public ISessionMemento ImportSession(string path)
        {
            return GetMementosFromPath<SessionMemento>(path).First();
        }
        /// <summary>
        /// Dispatches on the exact interface type passed as T, so asking for a concrete class such
        /// as MaterialPMemento gets null. A category with no user files also gives null, because
        /// GetMementos does.
        /// </summary>
        public IEnumerable<T> GetUsers<T>() where T : ISettingsMemento
        {
            Type type = typeof(T);
            if (type == typeof(IMaterialPMemento))
            {
                return (IEnumerable<T>)GetUserMaterials();
            }
            else if (type == typeof(IMaterialFMemento))
            {
                return (IEnumerable<T>)GetUserMaterialsF();
            }
            else if (type == typeof(IPrinterMemento))
            {
                return (IEnumerable<T>)GetUserPrinters();
            }
            else if (type == typeof(IProfileMemento))
            {
                return (IEnumerable<T>)GetUserProfiles();
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Same dispatch as GetUsers, but reads the DEFAULT folder of each category instead of
        /// USER.
        /// </summary>
        public IEnumerable<T> GetDefaults<T>() where T : ISettingsMemento
        {
            Type type = typeof(T);

            if (type == typeof(IMaterialPMemento))
            {
                return (IEnumerable<T>)GetDefaultMaterials();
            }
            else if (type == typeof(IMaterialFMemento))
            {
                return (IEnumerable<T>)GetDefaultMaterialsF();
            }
            else if (type == typeof(IPrinterMemento))
            {
                return (IEnumerable<T>)GetDefaultPrinters();
            }
            else if (type == typeof(IProfileMemento))
            {
                return (IEnumerable<T>)GetDefaultProfiles();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Dispatches on the exact interface type like GetUsers. The returned sequence reads the
        /// file one line per memento.
        /// </summary>
        public IEnumerable<T> Import<T>(string path) where T : ISettingsMemento
        {
            Type type = typeof(T);
            if (type == typeof(IMaterialPMemento))
            {
                return (IEnumerable<T>)ImportMaterialsP(path);
            }
            else if (type == typeof(IMaterialFMemento))
            {
                return (IEnumerable<T>)ImportMaterialsF(path);
            }
            else if (type == typeof(IPrinterMemento))
            {
                return (IEnumerable<T>)ImportPrinters(path);
            }
            else if (type == typeof(IProfileMemento))
            {
                return (IEnumerable<T>)ImportProfiles(path);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Builds the flag mask for one memento: category bits, the PLASTIC or FIBERS bit for
        /// materials, and the location bit from the approval flag. Printers, profiles and sessions
        /// are matched by their concrete classes, so any other object gets an empty mask.
        /// </summary>
        private Folders GetMementoFolder(object memento)
        {
            Folders folders;
            if (memento is IMaterialPMemento m)
            {
                folders = Folders.PLASTIC | Folders.MATERIALS | GetFoldersFromApproval(m.TrueIsBelmetoApproved);
            }
            else if (memento is IMaterialFMemento mf)
            {
                folders = Folders.FIBERS | Folders.MATERIALS | GetFoldersFromApproval(mf.TrueIsBelmetoApproved);
            }
            else if (memento is PrinterMemento p)
            {
                folders = Folders.PRINTERS | GetFoldersFromApproval(p.TrueIsBelmetoApproved);
            }
            else if (memento is ProfileMemento pr)
            {
                folders = Folders.PROFILES | GetFoldersFromApproval(pr.TrueIsBelmetoApproved);
            }
            else if (memento is SessionMemento)
            {
                folders = Folders.SESSIONS;
            }
            else
            {
                folders = 0; // empty Folders mask
            }

            return folders;
        }
        /// <summary>
        /// Turns the mask into a directory. For example, a plastic material that is not approved
        /// has MATERIALS, PLASTIC and USER set, which gives
        /// SAVEPATH/USERPATH/EXTENSION/MATERIALS/PLASTIC/USER. This is the same folder that
        /// GetMementos scans. A session gives just .../SESSIONS.
        /// </summary>
        private string GetFolder(object memento)
        {
            Folders source = GetMementoFolder(memento);

            string belmetoApprovalFolder = string.Empty;
            string environmentFolder = string.Empty;
            string settingsFolder = string.Empty;

            if (source.HasFlag(Folders.MATERIALS))
            {
                belmetoApprovalFolder = MATERIALS;
            }

            if (source.HasFlag(Folders.PRINTERS))
            {
                belmetoApprovalFolder = PRINTERS;
            }

            if (source.HasFlag(Folders.PROFILES))
            {
                belmetoApprovalFolder = PROFILES;
            }

            if (source.HasFlag(Folders.SESSIONS))
            {
                belmetoApprovalFolder = SESSIONS;
            }

            // Path.Combine with a single argument returns that argument unchanged.
            if (source.HasFlag(Folders.PLASTIC))
            {
                settingsFolder = Path.Combine(PLASTIC);
            }

            if (source.HasFlag(Folders.FIBERS))
            {
                settingsFolder = Path.Combine(FIBERS);
            }

            if (source.HasFlag(Folders.DEFAULT))
            {
                environmentFolder = Path.Combine(DEFAULT);
            }

            if (source.HasFlag(Folders.USER))
            {
                environmentFolder = Path.Combine(USER);
            }

            // The three root segments always come first. Optional segments follow in the order
            // category, material kind, location, and empty ones are skipped.
            List<string> returnString = new List<string> { SAVEPATH, USERPATH, EXTENSION };

            if (belmetoApprovalFolder != string.Empty)
            {
                returnString.Add(belmetoApprovalFolder);
            }

            if (settingsFolder != string.Empty)
            {
                returnString.Add(settingsFolder);
            }

            if (environmentFolder != string.Empty)
            {
                returnString.Add(environmentFolder);
            }

            return Path.Combine(returnString.ToArray());
        }
        /// <summary>
        /// Picks the per-category suffix resource that GetPath appends after the memento name. An
        /// empty mask leaves it as an empty string.
        /// </summary>
        private string GetFile(object memento)
        {
            Folders source = GetMementoFolder(memento);
            string fileName = string.Empty;

            if (source.HasFlag(Folders.PLASTIC))
            {
                fileName = Settings.Properties.Resources.FilenamePm;
            }

            if (source.HasFlag(Folders.FIBERS))
            {
                fileName = Settings.Properties.Resources.FilenameFm;
            }

            if (source.HasFlag(Folders.PRINTERS))
            {
                fileName = Settings.Properties.Resources.FilenamePrin;
            }

            if (source.HasFlag(Folders.PROFILES))
            {
                fileName = Settings.Properties.Resources.FilenamePro;
            }

            if (source.HasFlag(Folders.SESSIONS))
            {
                fileName = Settings.Properties.Resources.FilenameSess;
            }

            return fileName;
        }
        /// <summary>
        /// The full file path is the folder, the Backslash resource, the memento name and the
        /// category suffix, joined in that order.
        /// </summary>
        public string GetPath(object memento)
        {
            string folderPath = GetFolder(memento);
            string fileName = GetName(memento);
            string extension = GetFile(memento);
            return folderPath + Settings.Properties.Resources.Backslash + fileName + extension;
        }
        /// <summary>
        /// Reads Name through whichever settings interface the object implements first in this
        /// order. Any other object gives an empty string.
        /// </summary>
        private string GetName(object memento)
        {
            if (memento is IMaterialPMemento mP)
            {
                return mP.Name;
            }
            if (memento is IMaterialFMemento mF)
            {
                return mF.Name;
            }
            if (memento is IPrinterMemento p)
            {
                return p.Name;
            }
            if (memento is IProfileMemento pr)
            {
                return pr.Name;
            }
            if (memento is ISessionMemento s)
            {
                return s.Name;
            }

            return string.Empty;
        }
        /// <summary>
        /// The checks are separate ifs rather than else-ifs, so an object that implements several
        /// of these interfaces gets each Name set.
        /// </summary>
        private void SetName(ref ISettingsMemento memento, string name)
        {
            if (memento is IMaterialPMemento mP)
            {
                mP.Name = name;
            }

            if (memento is IMaterialFMemento mF)
            {
                mF.Name = name;
            }

            if (memento is IPrinterMemento p)
            {
                p.Name = name;
            }

            if (memento is IProfileMemento pr)
            {
                pr.Name = name;
            }

            if (memento is ISessionMemento s)
            {
                s.Name = name;
            }
        }

        /// <summary>
        /// Leaves the name alone if its path is free. Otherwise it tries name + DigitConstructor +
        /// index + File with index 1, 2, … and stops at the first free path. For example, if index
        /// 1 is taken and index 2 is not, the memento ends up with the index-2 name. The memento is
        /// changed in place, and the loop only ends once a free path is found.
        /// </summary>
        public void UpdateNameToUnique(ISettingsMemento memento)
        {
            int index = 1;
            string path = GetPath(memento);
            string name = GetName(memento);
            if (!File.Exists(path))
            {
                return;
            }

            while (true)
            {
                // The candidate is built from the name captured before the loop, so the suffixes
                // do not pile up from one try to the next.
                string newName = name + Properties.Resources.DigitConstructor + index.ToString() + Properties.Resources.File;
                SetName(ref memento, newName);
                if (!File.Exists(GetPath(memento)))
                {
                    break;
                }
                index++;
            }

        }

        /// <summary>
        /// Writes the whole memento as JSON to its GetPath location, creating or overwriting the
        /// file. Any failure is replaced by an exception carrying only the DirCreateError message,
        /// without the original exception attached.
        /// </summary>
        public void SaveMemento(object memento)
        {
            try
            {
                using (StreamWriter file = File.CreateText(GetPath(memento)))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, memento);
                }
            }
            catch (Exception)
            {
                throw new Exception(Settings.Properties.Resources.DirCreateError);
            }
        }

        /// <summary>
        /// Lazy reader for the line-per-object format: each line of the file is deserialized
        /// separately as T. Nothing is read until the sequence is enumerated.
        /// </summary>
        private static IEnumerable<T> GetMementosFromPath<T>(string path) where T : class
        {
            if (!File.Exists(path))
            {
                // A missing file gives a sequence holding a single null rather than an empty
                // sequence.
                yield return null;
                yield break;
            }

            string[] jsons = File.ReadAllLines(path);

            foreach (var mJson in jsons)
            {
                T memento;

                try
                {
                    memento = JsonConvert.DeserializeObject<T>(mJson);
                }
                catch (JsonSerializationException)
                {
                    throw;
                }

                yield return memento;
            }
        }
        /// <summary>
        /// Returns the first file in the SESSIONS folder that matches the SsFindCond pattern, or
        /// null if none matches. That file is rewritten in the export format before the memento is
        /// returned.
        /// </summary>
        private static ISessionMemento GetMementosFromLastSession()
        {
            string[] sessionFiles;
            sessionFiles = Directory.GetFiles(Path.Combine(SAVEPATH, USERPATH, EXTENSION, SESSIONS),
                Properties.Resources.SsFindCond);


            for (int i = 0; i < sessionFiles.Length; i++)
            {
                string sessionPath = sessionFiles[i];
                using (StreamReader filereader = File.OpenText(sessionPath))
                {
                    SessionMemento m = (SessionMemento)new JsonSerializer().Deserialize(filereader, typeof(SessionMemento));

                    // The reader is closed before ExportMementosHelper reopens the same path for
                    // writing.
                    filereader.Close();

                    var sessionList = new List<object>() { m };
                    ExportMementosHelper(sessionList, sessionPath);

                    return m;
                }
            }
            return null;
        }
        /// <summary>
        /// Loads every matching file in one category folder, deserializing each whole file as a
        /// single T. It returns null, not an empty list, when no files match. Directory.GetFiles
        /// throws if the folder does not exist.
        /// </summary>
        private static IEnumerable<T> GetMementos<T>(bool belmetoApproved) where T : ISettingsMemento
        {
            string[] files = null;

            Type t = typeof(T);


            // These are independent ifs, so if T matched several categories, the last matching one
            // would set files.
            if (t.GetInterfaces().Contains(typeof(IMaterialPMemento)) || t == typeof(IMaterialPMemento))
            {
                files = Directory.GetFiles
                        (Path.Combine(SAVEPATH, USERPATH, EXTENSION, MATERIALS,
                        PLASTIC, belmetoApproved ? DEFAULT : USER), Properties.Resources.Json);

            }

            if (t.GetInterfaces().Contains(typeof(IMaterialFMemento)) || t == typeof(IMaterialFMemento))
            {
                files = Directory.GetFiles
                    (Path.Combine(SAVEPATH, USERPATH, EXTENSION, MATERIALS,
                    FIBERS, belmetoApproved ? DEFAULT : USER), Properties.Resources.FileSearch);

            }

            if (t.GetInterfaces().Contains(typeof(IPrinterMemento)) || t == typeof(IPrinterMemento))
            {
                files = Directory.GetFiles

                      (Path.Combine(SAVEPATH, USERPATH, EXTENSION, PRINTERS, belmetoApproved ? DEFAULT : USER), Properties.Resources.FileSearcher);
            }

            if (t.GetInterfaces().Contains(typeof(IProfileMemento)) || t == typeof(IProfileMemento))
            {
                files = Directory.GetFiles
                       (Path.Combine(SAVEPATH, USERPATH, EXTENSION, PROFILES, belmetoApproved ? DEFAULT : USER), Properties.Resources.FileSearcherPro);
            }

            if (files == null || !files.Any())
            {
                return null;
            }

            List<T> listM = new List<T>();
            for (int i = 0; i < files.Length; ++i)
            {
                string file = files[i];
                using (StreamReader filereader = File.OpenText(file))
                {
                    T m = (T)new JsonSerializer().Deserialize(filereader, typeof(T));

                    filereader.Close();

                    listM.Add(m);
                    // Each file is rewritten right after it is read, as one JSON line holding its
                    // single memento.
                    ExportMementosHelper(new List<ISettingsMemento>() { m }, file); ;
                }
            }

            return listM;
        }
        /// <summary>
        /// Writes the mementos to the given path in the line-per-object format that the import
        /// methods read.
        /// </summary>
        public void ExportMementos<T>(IEnumerable<T> mementos, string path) where T : class
        {

            ExportMementosHelper(mementos, path);
        }
        /// <summary>
        /// Creates or overwrites the file and writes one JSON object per line. Any failure is
        /// replaced by an exception carrying the FileWriteError message.
        /// </summary>
        private static void ExportMementosHelper<T>(IEnumerable<T> mementos, string path)
        {
            try
            {
                using (StreamWriter sw = File.CreateText(path))
                {
                    foreach (var item in mementos)
                    {
                        var json = JsonConvert.SerializeObject(item);
                        sw.WriteLine(json);
                    }
                }
            }
            catch (System.Exception)
            {
                throw new System.Exception(Settings.Properties.Resources.FileWriteError);
            }
        }
        /// <summary>
        /// Deletes the file at the memento's computed path. Nothing happens if that file does not
        /// exist.
        /// </summary>
        public void RemoveMemento(ISettingsMemento memento)
        {
            RemoveFile(GetPath(memento));
        }
        private static void RemoveFile(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// Sets every path segment once, before the class is first used. The three root segments
        /// come from the common application data folder and from Global.WinUser and Global.Apdata.
        /// </summary>
        static SettingsFileSerializer()
        {
            USERPATH = Global.WinUser;
            MATERIALS = Global.Materials;
            PLASTIC = Global.Plast;
            FIBERS = Global.Fib;
            SAVEPATH = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            SESSIONS = Global.Sess;
            PRINTERS = Global.Prin;
            PROFILES = Global.Profi;
            DEFAULT = Global.Defaults;
            USER = Global.User;
            EXTENSION = Global.Apdata;
        }
    }
}

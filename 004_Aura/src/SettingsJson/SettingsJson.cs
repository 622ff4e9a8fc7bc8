/*
 * Reads and writes JSON with a custom contract resolver, and unpacks a zip archive into a shared
 * import folder. SessionContainer pairs a session with a format version for serialization.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Text;
using Aura.CLI;
using Aura.Models.Entities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using SettingsDB;
using SettingsDB.Helpers;
using SettingsDB.Models;
using SettingsDB.Settings;

namespace SettingsJson
{
    public class SessionContainer
    {
        public ISessionModel Session; 
        
        public string FormatVersion { get; set; }

        public SessionContainer(ISessionModel session, string formatVersion)
        {
            Session = session;
            FormatVersion = formatVersion;
        }

        /// <summary>
        /// Json.NET calls this constructor when reading, so the session is built as the concrete
        /// SessionModel, because the interface-typed field cannot be created directly.
        /// </summary>
        [JsonConstructor]
        public SessionContainer(SessionModel session, string formatVersion)
        {
            Session = session;
            FormatVersion = formatVersion;
        }
        
    }

	public class SettingsSerializer
	{
		//! Записывает всю Json в переданный файл.

		public static void ExportToFile<T>(T settings, string path)
		{
			try
			{
				// CreateText overwrites any existing file at the path.
				using (var file = File.CreateText(path))
				{
					var json = JsonConvert.SerializeObject(
						settings,
						new JsonSerializerSettings
						{
							ContractResolver = new CustomContractResolver()
						}
					);

					file.WriteLine(json);
				}
			}
			catch (Exception e)
			{
				var message = new StringBuilder();
				message.AppendLine("--- File writing exception ---");
				message.AppendLine("msg: " + e.Message);
				message.AppendLine(e.StackTrace);

				// The original exception type is lost, and only its message and stack trace are
				// kept in the new message.
				throw new Exception(message.ToString());
			}
		}

		public static string ExtractFFAura(string path)
		{
			try
			{
				if (!File.Exists(path))
				{
					// A missing archive gives null, the same result as a failed extraction.
					return null;
				}

				using (var file = ZipFile.OpenRead(path))
				{
					var importData = Path.Combine(
						Path.Combine(Global.CommonApplicationData,
							Global.BelmetoFolder, Global.AuraFolder, Global.ImportModelsDirectory));

					// Удаление прежней директории
					if (Directory.Exists(importData))
					{
						// The old import is cleared first, so files left from an earlier
						// extraction cannot collide with the new ones.
						Directory.Delete(importData, true);
					}

					Directory.CreateDirectory(importData);
					
					file.ExtractToDirectory(importData);

					return importData;
				}
			}
			catch (Exception e)
			{
				// Errors are only printed, and null is returned, so callers must check for null.
				Console.WriteLine(e);
				return null;
			}
		}

		//! Получение данных из Json-файлов по переданному пути

		public static T ImportFromFile<T>(string path)
		{
			if (!File.Exists(path))
			{
				// A missing file gives default(T), which is null for reference types, instead of
				// an error.
				return default(T);
			}

			// This read is outside the try, so I/O errors reach the caller unwrapped.
			var json = System.IO.File.ReadAllText(path);

			try
			{ 
				var obj = JsonConvert.DeserializeObject<T>(json, 
                    new JsonSerializerSettings
                        {
                            ContractResolver = new CustomContractResolver()
                        }
                );

                return obj;
            
			}
			catch (Exception)
			{
				// Parse errors are rethrown without the inner exception or its details.
				throw new Exception("File reading exception");
			}
		}

    }
    
}

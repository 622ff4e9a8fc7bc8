using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows;
using Aura.CORE;
using Aura.Properties;
using Newtonsoft.Json;

namespace Aura.Managers
{
    /// <summary>
    /// Finds a newer version on the update server (Preferences.ServerUrl gives the JSON that
    /// describes it), downloads its package to the temp folder, checks the file against the
    /// published SHA256 and starts it.
    /// </summary>
    public class UpdateManager
    {
        private HttpDownloader _downloader;

        /// <summary>
        /// The newer version the server offers; null while none is known.
        /// </summary>
        public UpdateInfo UpdateInfo { get; private set; }

        private string DownloadPath =>
            Path.Combine(Path.GetTempPath(), Path.GetFileName(new Uri(UpdateInfo.UpdateLink).LocalPath));

        /// <summary>
        /// Reads the server's description and keeps it when its version is above this program's.
        /// A server that cannot be reached or gives no readable description leaves UpdateInfo null.
        /// </summary>
        public async Task<bool> CheckForUpdateAsync()
        {
            UpdateInfo = null;
            try
            {
                using (var httpClient = new HttpClient())
                {
                    var json = await httpClient.GetStringAsync(Preferences.Default.ServerUrl);
                    var info = JsonConvert.DeserializeObject<UpdateInfo>(json);
                    if (info != null && Version.TryParse(info.Version, out var version)
                        && version > typeof(UpdateManager).Assembly.GetName().Version)
                    {
                        UpdateInfo = info;
                    }
                }
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is JsonException || ex is UriFormatException || ex is TaskCanceledException)
            {
                UpdateInfo = null;
            }

            return UpdateInfo != null;
        }

        /// <summary>
        /// The package's size in MiB as the server announces it, or null when it does not.
        /// </summary>
        public double? GetUpdateSize()
        {
            if (UpdateInfo == null)
            {
                return null;
            }

            try
            {
                using (var httpClient = new HttpClient())
                using (var request = new HttpRequestMessage(HttpMethod.Head, UpdateInfo.UpdateLink))
                using (var response = httpClient.Send(request))
                {
                    var length = response.Content.Headers.ContentLength;
                    return length.HasValue ? length.Value / 1048576.0 : null;
                }
            }
            catch (HttpRequestException)
            {
                return null;
            }
        }

        /// <summary>
        /// True when the downloaded package exists and its SHA256 is the published one (compared
        /// as hex, in any letter case).
        /// </summary>
        public bool CheckDownloadFile()
        {
            if (UpdateInfo == null || string.IsNullOrEmpty(UpdateInfo.SHA256) || !File.Exists(DownloadPath))
            {
                return false;
            }

            using (var stream = File.OpenRead(DownloadPath))
            {
                var hash = Convert.ToHexString(SHA256.HashData(stream));
                return string.Equals(hash, UpdateInfo.SHA256.Trim(), StringComparison.OrdinalIgnoreCase);
            }
        }

        public Task DownloadUpdateAsync(AsyncCompletedEventHandler completedHandler, EventHandler<(long, long)> progressHandler)
        {
            _downloader = new HttpDownloader();
            _downloader.DownloadComplete += (sender, e) => completedHandler(sender, e);
            _downloader.ProgressChanged += progressHandler;
            return _downloader.DownloadFileAsync(UpdateInfo.UpdateLink, DownloadPath);
        }

        public void CancelDownload()
        {
            _downloader?.CancelDownload();
        }

        /// <summary>
        /// Starts the downloaded package and closes the program so it can be replaced.
        /// </summary>
        public void InstallUpdate()
        {
            if (!CheckDownloadFile())
            {
                throw new InvalidOperationException("The update package is missing or damaged.");
            }

            Process.Start(new ProcessStartInfo(DownloadPath) { UseShellExecute = true });
            Application.Current?.Shutdown();
        }
    }
}

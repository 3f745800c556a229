using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Spotter.Mobile.Core.Network
{
    /// <summary>
    /// Downloads a file by URL, reporting byte counts as it goes. Like the API calls, a failed
    /// download is logged rather than thrown, and onDownloaded then does not run.
    /// </summary>
    public class WebClient
    {
        private static readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// onDownloaded gets the whole file, positioned at its start; the caller disposes it.
        /// onProgress gets (bytes read, total bytes), the total being 0 when the server sends no length.
        /// </summary>
        public async Task DownloadItem(string url, Action<Stream> onDownloaded, Action<int, int> onProgress = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            var result = new MemoryStream();
            try
            {
                using (var response = await httpClient.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false))
                {
                    response.EnsureSuccessStatusCode();
                    var total = (int)(response.Content.Headers.ContentLength ?? 0);
                    using (var content = await response.Content.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false))
                    {
                        var buffer = new byte[81920];
                        int read;
                        while ((read = await content.ReadAsync(buffer, 0, buffer.Length, cancellationToken).ConfigureAwait(false)) > 0)
                        {
                            result.Write(buffer, 0, read);
                            onProgress?.Invoke((int)result.Length, total);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                result.Dispose();
                App.Logger.LogError("Download " + url + ": " + e.Message);
                return;
            }

            result.Position = 0;
            onDownloaded(result);
        }
    }
}

/*
 * Downloads the whole body of a URL into memory, reading it in BufferSize chunks and reporting
 * running progress after each chunk. The caller gets the bytes as one array, or null if the token
 * cancels while reading.
 */
namespace MobileAlarmCentral
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Download helper class.
    /// </summary>
    public class DownloadHelper
    {
        /// <summary>
        /// Buffer size.
        /// </summary>
        public static readonly int BufferSize = 4096;

        /// <summary>
        /// Create download task.
        /// </summary>
        /// <param name="urlToDownload">Url to download.</param>
        /// <param name="progessReporter">Progress reporter.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>A task result consisting of bytes.</returns>
        public static async Task<byte[]> CreateDownloadTask(
            string urlToDownload,
            IProgress<DownloadBytesProgress> progessReporter,
            CancellationToken cancellationToken)
        {
            int receivedBytes = 0;
            int totalBytes = 0;

            WebClient client = new WebClient();
            using (Stream stream = await client.OpenReadTaskAsync(urlToDownload))
            {
                // Creating memory stream of array size.
                using (MemoryStream ms = new MemoryStream())
                {
                    var buffer = new byte[BufferSize];

                    int read = 0;

                    // When the response has no Content-Length header that parses as a number,
                    // TryParse leaves totalBytes at 0, so every progress report then carries a
                    // total of 0 while receivedBytes keeps growing.
                    int.TryParse(client.ResponseHeaders[HttpResponseHeader.ContentLength], out totalBytes);

                    try
                    {
                        // ReadAsync returns 0 only at the end of the stream, which ends the loop;
                        // the token is passed to each read, so cancelling shows up here as
                        // OperationCanceledException.
                        while ((read = await stream.ReadAsync(buffer, 0, buffer.Length, cancellationToken)) > 0)
                        {
                            ms.Write(buffer, 0, read);
                            receivedBytes += read;

                            if (progessReporter != null)
                            {
                                DownloadBytesProgress args = new DownloadBytesProgress(urlToDownload, receivedBytes, totalBytes);
                                progessReporter.Report(args);
                            }
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        // Cancellation yields null rather than the bytes read so far, so callers
                        // must check for null before using the result.
                        return null;
                    }

                    return ms.ToArray();
                }
            }
        }
    }
}

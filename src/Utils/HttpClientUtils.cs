/*
 * Extension helpers that download HTTP content into a file or stream, blocking the caller until
 * the copy finishes. DownloadFileWithProgress reads the response headers first, then copies the
 * body through the StreamExtensions.CopyToAsync overload, whose running byte total is turned into
 * a fraction between 0 and 1.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Utils
{
    public static class HttpClientUtils
    {
        public static void DownloadFile(this HttpClient client, Uri uri, String FileName)
        {
            using (var s = client.GetStreamAsync(uri).Result)
            {
                // FileMode.CreateNew throws an IOException when the file already exists, so an
                // existing file is never overwritten.
                using (var fs = new System.IO.FileStream(FileName, System.IO.FileMode.CreateNew))
                {
                    s.CopyToAsync(fs).Wait();
                }
            }
        }

        public static void DownloadFileWithProgress(this HttpClient client, string requestUri, System.IO.Stream destination, IProgress<float> progress = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            long? contentLength;
            // ResponseHeadersRead returns once the headers arrive, so the content length is known
            // before the body is read.
            using (var response = client.GetAsync(requestUri, HttpCompletionOption.ResponseHeadersRead).Result)
            {
                contentLength = response.Content.Headers.ContentLength;
                using (var download = response.Content.ReadAsStreamAsync().Result)
                {
                    // Without a progress sink or a Content-Length header no fraction can be
                    // computed, so a plain copy is done; the cancellation token is not used on
                    // this path.
                    if (progress == null || contentLength == null)
                    {
                        download.CopyToAsync(destination).Wait();
                        return;
                    }
                    // Turns the running byte count into a fraction: 40960 of 163840 bytes reports
                    // 0.25.
                    var relativeProgress = new Progress<long>(totalBytes => progress.Report((float)totalBytes / (float)(contentLength)));
                    download.CopyToAsync(destination, 81920, relativeProgress, cancellationToken).Wait();
                    // Reports completion once the copy has ended.
                    progress.Report(1);
                }
            }
        }
    }

    public static class StreamExtensions
    {
        public static async Task CopyToAsync(this System.IO.Stream source, System.IO.Stream destination, int bufferSize, IProgress<long> progress = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (!source.CanRead)
                throw new ArgumentException("Has to be readable", "source");
            if (destination == null)
                throw new ArgumentNullException("destination");
            if (!destination.CanWrite)
                throw new ArgumentException("Has to be writable", "destination");
            if (bufferSize < 0)
                throw new ArgumentOutOfRangeException("bufferSize");

            var buffer = new byte[bufferSize];
            long totalBytesRead = 0;
            int bytesRead;
            // ConfigureAwait(false) lets the loop resume without the captured context; the callers
            // above block on Wait, which could otherwise deadlock on a single-threaded
            // synchronization context.
            while ((bytesRead = await source.ReadAsync(buffer, 0, buffer.Length, cancellationToken).ConfigureAwait(continueOnCapturedContext: false)) != 0)
            {
                await destination.WriteAsync(buffer, 0, bytesRead, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
                totalBytesRead += bytesRead;
                // Reports the cumulative total so far, not the size of this chunk.
                progress?.Report(totalBytesRead);
            }
        }
    }
}

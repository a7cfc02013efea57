/*
 * Copies one stream into another asynchronously in chunks of a caller-chosen size, optionally
 * reporting the running byte count after each chunk is written.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace teacher.Services
{
    public static class StreamExtensions
    {
        public static async Task CopyToAsync(this Stream source,
            Stream destination, int bufferSize, IProgress<Int64> progress = null)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (!source.CanRead) throw new ArgumentException("Has to be readable", "source");
            if (destination == null) throw new ArgumentNullException("destination");
            if (!destination.CanWrite) throw new ArgumentException("Has to be writable", "destination");
            if (bufferSize < 0) throw new ArgumentOutOfRangeException("bufferSize");

            var buffer = new Byte[bufferSize];
            Int64 totalBytesRead = 0;
            int bytesRead;
            // The loop stops when ReadAsync returns zero, meaning the source is exhausted; a read
            // may return less than the buffer size, so only bytesRead bytes are written.
            while ((bytesRead = await source.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) != 0)
            {
                await destination.WriteAsync(buffer, 0, bytesRead).ConfigureAwait(false);
                totalBytesRead += bytesRead;
                // Reports the cumulative total: a 10000-byte source with a 4096-byte buffer whose
                // reads fill it reports 4096, 8192, 10000.
                progress?.Report(totalBytesRead);
            }
        }
    }
}

using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace FastReport.Reporting.Base
{
    /// <summary>
    /// String compressor based upon GZipStream
    /// </summary>
    public static class StringCompressor
    {
        /// <summary>
        /// Compress a string
        /// </summary>
        /// <param name="text">The source string.</param>
        /// <returns>A zipped, Base64 encoded string.</returns>
        public static string CompressString(string text)
        {
            byte[] buffer = Encoding.UTF8.GetBytes(text);
            var ms = new MemoryStream();
            // leaveOpen keeps ms usable after the GZipStream is disposed. Disposing it is what
            // writes the gzip trailer, so ms must be read only after this block.
            using (var zip = new GZipStream(ms, CompressionMode.Compress, true))
            {
                zip.Write(buffer, 0, buffer.Length);
            }

            ms.Position = 0;

            var compressed = new byte[ms.Length];
            ms.Read(compressed, 0, compressed.Length);

            // Layout: a 4-byte original UTF-8 length in machine byte order, then the gzip data,
            // Base64-encoded behind "<Compressed>". For "abc" the header holds 3.
            var gzipBuffer = new byte[compressed.Length + 4];
            System.Buffer.BlockCopy(compressed, 0, gzipBuffer, 4, compressed.Length);
            System.Buffer.BlockCopy(BitConverter.GetBytes(buffer.Length), 0, gzipBuffer, 0, 4);
            return "<Compressed>" + Convert.ToBase64String(gzipBuffer);
        }

        /// <summary>
        /// Uncompresses a (zipped) string, or if the string is not compressed return the source unchanged.
        /// </summary>
        /// <param name="compressedText">The zipped Base64 encoded string</param>
        /// <returns>The unzipped string.</returns>
        public static string DecompressString(string compressedText)
        {
            // if no compressed,
            if (!isCompressed(compressedText)) return compressedText;

            // remove prefix <Compressed>
            byte[] gzipBuffer = Convert.FromBase64String(compressedText.Substring(12));
            // Base64 starts after the 12 characters of "<Compressed>".
            using (var ms = new MemoryStream())
            {
                // The stored length sizes the output buffer. If the gzip data ends early, the rest
                // stays zero and decodes as NUL characters.
                int length = BitConverter.ToInt32(gzipBuffer, 0);
                ms.Write(gzipBuffer, 4, gzipBuffer.Length - 4);

                var buffer = new byte[length];

                ms.Position = 0;
                using (var zip = new GZipStream(ms, CompressionMode.Decompress))
                {
                    int totalRead = 0;
                    while (totalRead < buffer.Length)
                    {
                        int read = zip.Read(buffer, totalRead, buffer.Length - totalRead);
                        if (read <= 0)
                            break;
                        totalRead += read;
                    }
                }

                return Encoding.UTF8.GetString(buffer);
            }
        }

        public static bool isCompressed(string compressedText)
        {
            // Any text that begins with the marker is treated as compressed, and null throws.
            return compressedText.StartsWith("<Compressed>");
        }
    }
}

// Stand-in for the CyviDor.Services downloader used by PDFLibraryModelHandler: a WebClient that fetches
// a URL into a local file over HTTP and can decode a gzip or deflate response into a new file.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;

namespace CyviDor.Services
{
    public class PDFDownloader : WebClient
    {
        /// <summary>
        /// Decodes content sent with the given Content-Encoding, writes it to a new temporary PDF file
        /// and returns that file's path.
        /// </summary>
        public string DecodeContent(string encoding, byte[] encodedContent)
        {
            string path = Path.Combine(Path.GetTempPath(), "file" + Guid.NewGuid().ToString() + ".pdf");
            using (var input = new MemoryStream(encodedContent))
            using (Stream decoded = encoding == "gzip" ? new GZipStream(input, CompressionMode.Decompress)
                : encoding == "deflate" ? new DeflateStream(input, CompressionMode.Decompress) : (Stream)input)
            using (var output = File.Create(path))
            {
                decoded.CopyTo(output);
            }
            return path;
        }
    }
}

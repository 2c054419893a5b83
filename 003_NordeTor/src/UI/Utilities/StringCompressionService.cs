/*
 * Converts strings to and from GZip-compressed UTF-8 bytes. Zip encodes a string and pushes it
 * through a compressing GZipStream into memory. Unzip reads a decompressing GZipStream back into
 * memory and decodes it. CopyTo moves data between streams in reads of up to 4096 bytes.
 */
using System.IO.Compression;
using System.Text;

namespace NordeTor.UI.Utilities
{
    class StringCompressionService
    {
        public static void CopyTo(Stream src, Stream dest)
        {
            byte[] bytes = new byte[4096];

            int cnt;

            while ((cnt = src.Read(bytes, 0, bytes.Length)) != 0)
            {
                dest.Write(bytes, 0, cnt);
            }
        }

        public static byte[] Zip(string str)
        {
            var bytes = Encoding.UTF8.GetBytes(str);

            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                // The GZipStream must be disposed before ToArray so its final block and footer are
                // flushed into mso.
                using (var gs = new GZipStream(mso, CompressionMode.Compress))
                {
                    CopyTo(msi, gs);
                }

                return mso.ToArray();
            }
        }

        public static string Unzip(byte[] bytes)
        {
            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                using (var gs = new GZipStream(msi, CompressionMode.Decompress))
                {
                    CopyTo(gs, mso);
                }

                return Encoding.UTF8.GetString(mso.ToArray());
            }
        }
    }
}

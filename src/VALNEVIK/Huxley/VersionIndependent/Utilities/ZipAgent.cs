/*
 * Builds a zip archive by hand. For each listed file it computes the CRC-32, deflates the bytes,
 * optionally encrypts them, and writes a local header followed by the data, while a matching
 * central directory entry is collected in memory. After the last file, the central directory is
 * appended and closed with an end record that points to it. CRC-32 and the encryption key updates
 * share one lookup table, which is built once. Sizes and offsets are 32-bit, so an archive that
 * would pass that limit is refused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using VALNEVIK.Huxley.API;

namespace VALNEVIK.Huxley.VersionIndependent.Utilities
{
    /// <summary>
    /// Writes the listed files into one zip archive (deflated), protected with the traditional
    /// zip password encryption when a password is given, and reports its progress in percent.
    /// </summary>
    public class ZipAgent
    {
        /// <summary>
        /// Built at type initialization so that both Crc32 and UpdateKeys can index it.
        /// </summary>
        private static readonly uint[] CrcTable = CreateCrcTable();

        public ZipAgent()
        {
            FileNames = new List<string>();
        }

        public List<string> FileNames { get; private set; }

        /// <summary>
        /// Raised after each file with the share of all bytes written so far.
        /// </summary>
        public event EventHandler<AgentProgressEventArgs> PercentComplete;

        /// <summary>
        /// Writes the archive, replacing a file of that name. With includePaths false each entry
        /// is named by its file name alone, otherwise by its full path (without the root).
        /// </summary>
        public void Zip(string zipFileName, string password, bool includePaths)
        {
            if (string.IsNullOrEmpty(zipFileName)) throw new ArgumentNullException("zipFileName");

            // Summed before writing so that each progress report is a share of the whole; e.g.
            // files of 100 and 200 bytes report 33 after the first and 100 after the second.
            long totalBytes = 0;
            foreach (var fileName in FileNames)
            {
                totalBytes += new FileInfo(fileName).Length;
            }

            // Central entries need each local header's offset and must come after all file data,
            // so they are buffered here and copied to the end.
            var centralDirectory = new MemoryStream();
            var entryCount = 0;
            long bytesDone = 0;
            using (var output = new FileStream(zipFileName, FileMode.Create, FileAccess.Write))
            using (var writer = new BinaryWriter(output))
            {
                foreach (var fileName in FileNames)
                {
                    var data = File.ReadAllBytes(fileName);
                    var crc = Crc32(data);
                    var compressed = Deflate(data);
                    var encrypted = !string.IsNullOrEmpty(password);
                    if (encrypted)
                        compressed = Encrypt(compressed, password, crc);
                    // Checked after encryption because the stored size counts the 12-byte
                    // encryption header. Offsets and sizes go into 32-bit fields.
                    if (output.Position > uint.MaxValue || compressed.LongLength > uint.MaxValue)
                        throw new IOException("The archive would need the zip64 format, which is not written.");

                    var entryName = Encoding.UTF8.GetBytes(GetEntryName(fileName, includePaths));
                    var modified = ToDosDateTime(File.GetLastWriteTime(fileName));
                    // Bit 0: encrypted; bit 11: the name is UTF-8.
                    var flags = (ushort)((encrypted ? 1 : 0) | 0x800);
                    // Read before the header is written, so it marks where this entry's local
                    // header starts, which the central entry must record.
                    var localHeaderOffset = (uint)output.Position;

                    writer.Write(0x04034b50u);
                    WriteEntryFields(writer, flags, modified, crc, (uint)compressed.Length, (uint)data.Length, entryName.Length);
                    writer.Write(entryName);
                    writer.Write(compressed);

                    var central = new BinaryWriter(centralDirectory);
                    central.Write(0x02014b50u);
                    // The central entry starts with a version-made-by field, followed by the same
                    // fields as the local header in the same order.
                    central.Write((ushort)20);
                    WriteEntryFields(central, flags, modified, crc, (uint)compressed.Length, (uint)data.Length, entryName.Length);
                    central.Write((ushort)0); // comment length
                    central.Write((ushort)0); // disk number
                    central.Write((ushort)0); // internal attributes
                    central.Write(0u); // external attributes
                    central.Write(localHeaderOffset);
                    central.Write(entryName);
                    entryCount++;

                    bytesDone += data.Length;
                    // Integer division rounds down. If there are no bytes at all, each file
                    // reports 100.
                    OnPercentComplete(totalBytes == 0 ? 100 : (int)(bytesDone * 100 / totalBytes));
                }

                // The central directory begins right after the last entry's data. The end record
                // below gives its entry count (twice: on this disk and in total), size and offset,
                // with zero disk numbers and no comment.
                var centralDirectoryOffset = (uint)output.Position;
                centralDirectory.Position = 0;
                centralDirectory.CopyTo(output);

                writer.Write(0x06054b50u);
                writer.Write((ushort)0);
                writer.Write((ushort)0);
                writer.Write((ushort)entryCount);
                writer.Write((ushort)entryCount);
                writer.Write((uint)centralDirectory.Length);
                writer.Write(centralDirectoryOffset);
                writer.Write((ushort)0);
            }
        }

        protected virtual void OnPercentComplete(int percent)
        {
            PercentComplete?.Invoke(this, new AgentProgressEventArgs(percent));
        }

        /// <summary>
        /// Writes the fields shared by the local and central headers, from version needed to extra
        /// field length, so both stay identical.
        /// </summary>
        private static void WriteEntryFields(BinaryWriter writer, ushort flags, uint modified, uint crc, uint compressedSize, uint size, int nameLength)
        {
            writer.Write((ushort)20); // version needed: 2.0
            writer.Write(flags);
            writer.Write((ushort)8); // deflate
            writer.Write(modified);
            writer.Write(crc);
            writer.Write(compressedSize);
            writer.Write(size);
            writer.Write((ushort)nameLength);
            writer.Write((ushort)0); // extra field length
        }

        private static string GetEntryName(string fileName, bool includePaths)
        {
            if (!includePaths)
                return Path.GetFileName(fileName);

            var fullPath = Path.GetFullPath(fileName);
            // Cutting off the root and turning backslashes into slashes gives a relative name with
            // forward slashes; e.g. /data/in/a.txt becomes data/in/a.txt.
            return fullPath.Substring(Path.GetPathRoot(fullPath).Length).Replace('\\', '/');
        }

        private static byte[] Deflate(byte[] data)
        {
            using (var buffer = new MemoryStream())
            {
                // leaveOpen keeps the buffer usable after the DeflateStream is disposed, and
                // disposing it flushes the final block, so ToArray must come afterwards. The
                // output is raw deflate, matching method 8 in the headers.
                using (var deflate = new DeflateStream(buffer, CompressionLevel.Optimal, true))
                {
                    deflate.Write(data, 0, data.Length);
                }
                return buffer.ToArray();
            }
        }

        /// <summary>
        /// Traditional PKWARE encryption: a 12-byte header (random, its last byte the top byte of
        /// the CRC) followed by the data, each byte masked by a key stream seeded with the password.
        /// </summary>
        private static byte[] Encrypt(byte[] data, string password, uint crc)
        {
            // The scheme's fixed starting keys, stirred with each password byte before any data is
            // masked.
            var keys = new uint[] { 0x12345678, 0x23456789, 0x34567890 };
            foreach (var b in Encoding.UTF8.GetBytes(password))
            {
                UpdateKeys(keys, b);
            }

            var header = RandomNumberGenerator.GetBytes(12);
            header[11] = (byte)(crc >> 24);

            var result = new byte[header.Length + data.Length];
            for (var i = 0; i < result.Length; i++)
            {
                var plain = i < header.Length ? header[i] : data[i - header.Length];
                var temp = (keys[2] | 2) & 0xffff;
                // The mask comes from the low 16 bits of the third key. The keys then advance on
                // the plain byte, so decryption, which recovers that byte first, can follow the
                // same key stream.
                result[i] = (byte)(plain ^ (byte)((temp * (temp ^ 1)) >> 8));
                UpdateKeys(keys, plain);
            }
            return result;
        }

        private static void UpdateKeys(uint[] keys, byte b)
        {
            keys[0] = CrcTable[(keys[0] ^ b) & 0xff] ^ (keys[0] >> 8);
            keys[1] = (keys[1] + (keys[0] & 0xff)) * 134775813 + 1;
            keys[2] = CrcTable[(keys[2] ^ (byte)(keys[1] >> 24)) & 0xff] ^ (keys[2] >> 8);
        }

        private static uint Crc32(byte[] data)
        {
            // Starts at all ones and is complemented at the end, so empty data gives 0.
            var crc = 0xffffffffu;
            foreach (var b in data)
            {
                crc = CrcTable[(crc ^ b) & 0xff] ^ (crc >> 8);
            }
            return ~crc;
        }

        private static uint[] CreateCrcTable()
        {
            var table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                var c = n;
                for (var k = 0; k < 8; k++)
                {
                    // Each table entry is its index run through eight shift-and-xor steps.
                    c = (c & 1) != 0 ? 0xedb88320 ^ (c >> 1) : c >> 1;
                }
                table[n] = c;
            }
            return table;
        }

        private static uint ToDosDateTime(DateTime time)
        {
            // The date fields count years from 1980, so earlier times are clamped there.
            if (time.Year < 1980)
                time = new DateTime(1980, 1, 1);
            var date = (uint)(((time.Year - 1980) << 9) | (time.Month << 5) | time.Day);
            // Seconds are stored halved, which gives two-second steps; e.g. 13:45:31 packs as
            // (13<<11)|(45<<5)|15 = 28079.
            var clock = (uint)((time.Hour << 11) | (time.Minute << 5) | (time.Second / 2));
            // The date goes in the high 16 bits and the time in the low 16 bits.
            return (date << 16) | clock;
        }
    }
}

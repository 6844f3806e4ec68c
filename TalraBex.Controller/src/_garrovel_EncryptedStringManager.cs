/*
 * Holds a table of strings packed as one encrypted, deflate-compressed block and hands them out by
 * index, decoding lazily. The first GetString call runs InitStrings, which decrypts a copy of
 * _compressed with XXTEA using _key, inflates it into _data, and reads a count and per-string
 * offsets from its header. Each later lookup reads its string from _data once and caches the
 * interned result in _strings. Because _key is read during that first decoding, CreateStringKey
 * has to run before it.
 */
using System;
using System.Globalization;  // for Culture info
using System.Drawing;        // for bitmaps
using System.Drawing.Imaging;
using System.IO;             // for Stream and MemoryStream
using System.Resources;      // for ResourceManager
using System.Reflection;     // for AssemblyGetmanifestResourceStream
using System.Text;           // for ASCIIEncoding
using System.IO.Compression; // for deflatestream
using System.Security;       // for SuppressUnmanagedCodeSecurityAttribute

/**
 * EncryptedStringManager. This class is internal by design and should not be changed.
 */
internal class _garrovel_EncryptedStringManager
{
    /// <summary>
    /// Cache of decoded strings: a null array means the table is not initialized yet, and a null
    /// entry means that string has not been read yet.
    /// </summary>
    private static string[] _strings;

    private static byte[] _data;

    private static int[] _offsets;

    private static int _rootOffset;

    private static uint[] _key;

    private static uint[] _compressed;

    internal static string GetString(int index)
    {
        if (_strings == null) {
            InitStrings(index == 1);
        }

        // Out-of-range indexes return an empty string instead of throwing; when nothing is packed,
        // the table is empty and every index lands here.
        if (index < 0 || index >= _strings.Length) {
            return "";
        }

        string s = _strings[index];
        if (s != null) {
            return s;
        }

        int offset = _offsets[index];
        using (MemoryStream ms = new MemoryStream(_data))
        using (BinaryReader reader = new BinaryReader(ms))
        {
            // Offsets count from the end of the header, so _rootOffset is added; ReadString reads
            // a 7-bit-encoded length prefix followed by UTF-8 text.
            ms.Position = offset + _rootOffset;
            s = reader.ReadString();
        }

        s = string.Intern(s);

        _strings[index] = s;
        return s;
    }

    private static void InitStrings(bool dummy)
    {
        if (_compressed == null)
        {
            _strings = new string[0];
            return;
        }

        // Decrypts a copy so _compressed itself stays encrypted; BlockCopy then lays the words out
        // as bytes in machine byte order for the inflater.
        byte[] bytes = new byte[_compressed.Length * 4];
        uint[] keep = new uint[_compressed.Length];
        Buffer.BlockCopy(_compressed, 0, keep, 0, keep.Length * 4);
        DecryptxxTEA(keep);
        Buffer.BlockCopy(keep, 0, bytes, 0, bytes.Length);

        using (MemoryStream ms = new MemoryStream(bytes))
        using (DeflateStream inflater = new DeflateStream(ms, CompressionMode.Decompress))
        {
            // The inflated stream starts with the payload length, in the same variable-length
            // format as the header values.
            int size = ReadCompressedInt(inflater);
            _data = new byte[size];
            inflater.Read(_data, 0, size);
        }

        using (MemoryStream ms = new MemoryStream(_data))
        using (BinaryReader reader = new BinaryReader(ms))
        {
            // The header holds the string count, then one offset per string; the position after
            // the header becomes _rootOffset, where the string bodies begin.
            int count = ReadCompressedInt(ms);
            _strings = new string[count];
            _offsets = new int[count];

            for (int i = 0; i < count; i++)
            {
                _offsets[i] = ReadCompressedInt(ms);
            }

            _rootOffset = Convert.ToInt32(ms.Position);
        }
    }
    
    // http://en.wikipedia.org/wiki/XXTEA
    private static void DecryptxxTEA(uint[] v)
    {
        uint[] k = _key;
        uint y, z;
        uint mx;
        uint DELTA = 0x9e3779b9u;

        int n = v.Length;
        uint rounds = (uint)(6 + 52 / n);
        uint n1 = (uint)(n - 1);

        z = v[n1];
        y = v[0];
        for (uint sum = rounds * DELTA; sum != 0; sum -= DELTA)
        {
            // Together with the word position p, e selects which key word mixes into each step.
            uint e = sum >> 2 & 3;

            uint p;
            for (p = n1; p > 0; p--)
            {
                z = v[p - 1];
                y = (v[p] -= (z >> 5 ^ y << 2) + (y >> 3 ^ z << 4) ^ (sum ^ y) + (k[p & 3 ^ e] ^ z));
            }

            z = v[n1];
            y = (v[0] -= (z >> 5 ^ y << 2) + (y >> 3 ^ z << 4) ^ (sum ^ y) + (k[p & 3 ^ e] ^ z));
        }
    }

    /// <summary>
    /// Reads a big-endian variable-length integer. A clear top bit means one byte (0 to 127). Top
    /// bits 10 mean two bytes, keeping 14 bits. Top bits 11 mean four bytes, keeping the low 29
    /// bits. Example: bytes 0x81 0x02 form 0x8102, and masking with 0x3fff gives 0x102, which is
    /// 258.
    /// </summary>
    private static int ReadCompressedInt(Stream reader)
    {
        int value;
        int next;
        value = reader.ReadByte();

        // Returns -1 when the stream is already at its end before the first byte.
        if (value == -1) {
            return -1;
        }
        
        if ((value & 0x80) == 0) {
            return value;
        }
        
        value <<= 8;
        value |= reader.ReadByte();
        if ((value & 0x4000) == 0) {
            return value & 0x3fff;
        }
        
        value <<= 8;
        next = reader.ReadByte();
        value |= next;
        
        value <<= 8;
        next = reader.ReadByte();
        value |= next;
        return value & 0x1fffffff;
    }
    
    /// <summary>
    /// Installs the key array that DecryptxxTEA reads.
    /// </summary>
    internal static void CreateStringKey()
    {
        uint[] keep = { 0x00000000u, 0x00000000u, 0x00000000u, 0x00000000u };
        _key = keep;
    }
}

/*
 * Serves string-table entries by index and builds the table lazily on the first GetString call.
 * InitStrings decrypts a copy of _compressed with XXTEA using _key and deflate-decompresses the
 * result into _data. It then reads a count and one offset per entry. Each entry is read on demand
 * at _rootOffset plus its offset, then interned and cached in _strings. CreateStringKey must run
 * before the first call when _compressed is set, because DecryptxxTEA indexes _key.
 */
using System;
using System.IO;
using System.IO.Compression;

internal class _garrovel_EncryptedStringManager {
    /// <summary>
    /// Strings cache.
    /// </summary>
    private static string[] _strings;
    /// <summary>
    /// Decompressed data
    /// </summary>
    private static byte[] _data;
    /// <summary>
    /// Data offsets
    /// </summary>
    private static int[] _offsets;
    /// <summary>
    /// Strings offset
    /// </summary>
    private static int _rootOffset;
    /// <summary>
    /// Encryption key.
    /// </summary>
    private static uint[] _key;
    /// <summary>
    /// Compressed data.
    /// </summary>
    private static uint[] _compressed;

    public _garrovel_EncryptedStringManager() {}

    /// <summary>
    /// Gets the decrypted 'System.String' at the specified index.
    /// </summary>
    internal static string GetString(int index) {
        if (_strings == null) {
            // The flag passed here has no effect on InitStrings.
            InitStrings(index == 1);
        }

        // An out-of-range index yields an empty string, and so does every index when the table is
        // empty.
        if (index < 0 || index >= _strings.Length) {
            return "";
        }

        string s = _strings[index];

        if (s != null) {
            return s;
        }

        int offset = _offsets[index];

        using (MemoryStream ms = new MemoryStream(_data)) {
            using (BinaryReader reader = new BinaryReader(ms)) {
                ms.Position = offset + _rootOffset;
                // BinaryReader.ReadString reads a 7-bit-encoded byte length, followed by that many
                // UTF-8 bytes.
                s = reader.ReadString();
            }
        }

        s = string.Intern(s);
        _strings[index] = s;

        return s;
    }

    /// <summary>
    /// Decrypts 'System.String' salts.
    /// </summary>
    private static void InitStrings(bool dummy) {

        if (_compressed == null) { // no smart strings in the file
            _strings = new string[0];
            return;
        }
        // decrypt
        byte[] buf = new byte[_compressed.Length * 4];
        uint[] result = new uint[_compressed.Length];
        // Decrypting a copy leaves _compressed unchanged; the decrypted bytes then leave the uint
        // array in the machine's memory order.
        Buffer.BlockCopy(_compressed, 0, result, 0, result.Length * 4);
        DecryptxxTEA(result);
        Buffer.BlockCopy(result, 0, buf, 0, buf.Length);

        // decompress
        using (MemoryStream ms = new MemoryStream(buf)) {
            using (DeflateStream def = new DeflateStream(ms, CompressionMode.Decompress)) {
                // The first value in the decompressed stream is the length of the payload that
                // follows.
                int ln = ReadCompressedInt(def);
                _data = new byte[ln];
                def.Read(_data, 0, ln);
            }
        }

        // initialize the cache
        using (MemoryStream ms = new MemoryStream(_data)) {
            using (BinaryReader reader = new BinaryReader(ms)) {
                int count = ReadCompressedInt(ms);
                _strings = new string[count];
                _offsets = new int[count];

                for (int i = 0; i < count; i++) {
                    _offsets[i] = ReadCompressedInt(ms);
                }

                // Entry offsets are relative to the first byte after the offset table.
                _rootOffset = Convert.ToInt32(ms.Position);
            }
        }
    }

    private static void DecryptxxTEA(uint[] v) {
        uint[] k = _key;
        uint z, y, sum, e, rounds, n;
        int length = v.Length;
        uint p = (uint)(length - 1);

        z = v[p];
        y = v[0];

        // The round count is 6 plus 52 divided by the word count, so 4 words give 6 + 13 = 19
        // rounds. sum starts at rounds times the XXTEA delta, wrapping as uint, and is stepped
        // back down to zero.
        rounds = 6u + 52u / (uint)length;
        for (sum = rounds * 0x9E3779B9; sum != 0; sum -= 0x9E3779B9) {
            e = sum >> 2 & 3;

            for (n = p; n > 0; n--) {
                z = v[n - 1];
                y = (v[n] -= (((z >> 5 ^ y << 2) + (y >> 3 ^ z << 4)) ^ ((sum ^ y) + (k[n & 3 ^ e] ^ z))));
            }

            z = v[p];
            // n is 0 here, so e alone selects the key word.
            y = (v[0] -= (((z >> 5 ^ y << 2) + (y >> 3 ^ z << 4)) ^ ((sum ^ y) + (k[n & 3 ^ e] ^ z))));
        }
    }

    /// <summary>
    /// Reads a big-endian variable-length integer. A first byte below 0x80 is the value itself.
    /// Otherwise two bytes give 14 bits, unless bit 0x4000 is set, in which case four bytes give 29
    /// bits. For example, 0x81 0x2C gives 0x812C; bit 0x4000 is clear, and masking with 0x3FFF
    /// leaves 300.
    /// </summary>
    private static int ReadCompressedInt(System.IO.Stream reader) {
        int value = reader.ReadByte();

        // End of stream yields -1.
        if (value == -1) {
            return -1;
        }

        if ((value & 0x80) != 0) {
            value <<= 8;
            value |= reader.ReadByte();

            if ((value & 0x4000) != 0) {
                value <<= 8;
                value |= reader.ReadByte();
                value <<= 8;
                value |= reader.ReadByte();
                return value & 0x1FFFFFFF;
            } else {
                value &= 0x3FFF;
            }
        }

        return value;
    }

    internal static void CreateStringKey() {
        _key = new uint[]{ 0x00000000u, 0x00000000u, 0x00000000u, 0x00000000u };
    }
}

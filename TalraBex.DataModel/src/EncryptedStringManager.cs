/*
 * Supplies strings by index from one packed table. On the first lookup, InitStrings decrypts a
 * copy of _compressed with XXTEA, inflates it into _data and reads the string offsets. Each later
 * GetString reads one length-prefixed string at its offset, then interns and caches it.
 * CreateStringKey must set _key before that first lookup, since decryption reads it.
 */
using System;
using System.IO;
using System.IO.Compression;

[System.Reflection.Obfuscation(Exclude = false, Feature = "<Type encryptMsil=\"true\" encryptStrings=\"false\" />")]
internal class EncryptedStringManager
{
	private static string[] _strings;
	private static byte[] _data;
	private static int[] _offsets;
	private static int _rootOffset;
	private static uint[] _key;
	private static uint[] _compressed;

	public EncryptedStringManager()
	{
	}

	/// <summary>
	/// Returns "" for any index outside the table. Each decoded value is interned and cached, so
	/// later calls for the same index return the same instance.
	/// </summary>
	/// <summary>
	/// The same string; no escaping is applied for ESC_NONE, the only flag the callers pass.
	/// </summary>
	internal static string GetString(int index, EscapeFlags xiFlags)
	{
		return GetString(index);
	}

	internal static string GetString(int index)
	{
		// Setup runs on the first call only; with no _compressed table, _strings stays empty, so
		// every index is out of range.
		if (_strings == null)
			InitStrings(index == 1);

		if (index < 0 || index >= _strings.Length)
			return "";

		string lValue = _strings[index];
		if (lValue != null)
			return lValue;

		int lOffset = _offsets[index];
		using (MemoryStream lStream = new MemoryStream(_data))
		{
			using (BinaryReader lReader = new BinaryReader(lStream))
			{
				// Strings start _rootOffset bytes in, right after the offset table.
				// BinaryReader.ReadString reads a 7-bit-encoded length prefix and then UTF-8 text.
				lStream.Position = (long)(lOffset + _rootOffset);
				lValue = lReader.ReadString();
			}
		}
		lValue = string.Intern(lValue);
		_strings[index] = lValue;
		return lValue;
	}

	private static void InitStrings(bool xiDummy)
	{
		if (_compressed == null)
		{
			_strings = new string[0];
			return;
		}

		byte[] lBytes = new byte[_compressed.Length * 4];
		uint[] lWords = new uint[_compressed.Length];
		Buffer.BlockCopy(_compressed, 0, lWords, 0, lWords.Length * 4);
		DecryptxxTEA(lWords);
		Buffer.BlockCopy(lWords, 0, lBytes, 0, lBytes.Length);

		using (MemoryStream lStream = new MemoryStream(lBytes))
		{
			using (DeflateStream lInflater = new DeflateStream(lStream, CompressionMode.Decompress))
			{
				int lSize = ReadCompressedInt(lInflater);
				_data = new byte[lSize];
				lInflater.Read(_data, 0, lSize);
			}
		}

		using (MemoryStream lStream = new MemoryStream(_data))
		{
			using (new BinaryReader(lStream))
			{
				// _data holds a string count, then that many offsets, then the string bytes;
				// _rootOffset marks where the offsets end.
				int lCount = ReadCompressedInt(lStream);
				_strings = new string[lCount];
				_offsets = new int[lCount];
				for (int i = 0; i < lCount; i++)
					_offsets[i] = ReadCompressedInt(lStream);
				_rootOffset = Convert.ToInt32(lStream.Position);
			}
		}
	}

	private static void DecryptxxTEA(uint[] xiData)
	{
		uint[] lKey = _key;
		int lLength = xiData.Length;
		uint lLast = (uint)(lLength - 1);
		uint lPrevious = xiData[lLast];
		uint lCurrent = xiData[0];
		// XXTEA round count is 6 + 52 / n, so 4 words give 19 rounds. lSum starts at rounds times
		// the round constant, wrapping modulo 2^32, and stepping down by that constant reaches
		// exactly zero after the last round.
		uint lRounds = 6u + 52u / (uint)lLength;
		uint lIndex;

		for (uint lSum = lRounds * 2654435769u; lSum != 0u; lSum -= 2654435769u)
		{
			uint lKeySelect = (lSum >> 2) & 3u;
			// Words are restored from the last down to index 1, each using its already-restored
			// right neighbour lCurrent; word 0 then wraps around to the last word.
			for (lIndex = lLast; lIndex > 0u; lIndex--)
			{
				lPrevious = xiData[lIndex - 1u];
				xiData[lIndex] -= (((lPrevious >> 5) ^ (lCurrent << 2)) + ((lCurrent >> 3) ^ (lPrevious << 4)))
					^ ((lSum ^ lCurrent) + (lKey[(lIndex & 3u) ^ lKeySelect] ^ lPrevious));
				lCurrent = xiData[lIndex];
			}
			lPrevious = xiData[lLast];
			xiData[0] -= (((lPrevious >> 5) ^ (lCurrent << 2)) + ((lCurrent >> 3) ^ (lPrevious << 4)))
				^ ((lSum ^ lCurrent) + (lKey[(lIndex & 3u) ^ lKeySelect] ^ lPrevious));
			lCurrent = xiData[0];
		}
	}

	private static int ReadCompressedInt(Stream xiReader)
	{
		// A clear top bit gives one byte, 0 to 127. Top bits 10 give two bytes keeping 14 bits.
		// Otherwise four bytes keep 29 bits. For example, 0x81 0x02 gives 0x8102 with bit 14
		// clear, so the result is 0x0102 = 258.
		int lValue = xiReader.ReadByte();
		if (lValue == -1)
			return -1;

		if ((lValue & 128) == 0)
			return lValue;

		lValue <<= 8;
		lValue |= xiReader.ReadByte();
		if ((lValue & 16384) == 0)
			return lValue & 16383;

		lValue <<= 8;
		lValue |= xiReader.ReadByte();
		lValue <<= 8;
		lValue |= xiReader.ReadByte();
		return lValue & 536870911;
	}

	internal static void CreateStringKey()
	{
		// XXTEA takes its 128-bit key as four 32-bit words.
		uint[] lKey = new uint[4];
		_key = lKey;
		lKey[0] = 0x00000000u;
		lKey[1] = 0x00000000u;
		lKey[2] = 0x00000000u;
		lKey[3] = 0x00000000u;
	}
}

/// <summary>
/// How a hidden string is escaped when it is read. ESC_NONE reads it as it is.
/// </summary>
internal enum EscapeFlags
{
	ESC_NONE = 0
}

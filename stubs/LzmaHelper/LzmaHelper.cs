// Replacement of the LzmaHelper wrapper over the 7-Zip LZMA SDK, written from its callers (the
// resource download and cache): it hands on to the LZMA decoder of the SharpCompress package.
using System;
using System.Buffers.Binary;
using System.IO;
using SharpCompress.Compressors.LZMA;

public static class LzmaHelper
{
    /// <summary>
    /// Decompresses a single-file 7-Zip LZMA blob (the .lzma layout): 5 bytes of coder
    /// properties, the uncompressed size as 8 little-endian bytes (all ones when unknown, the
    /// stream then ends with its end marker), then the compressed stream.
    /// </summary>
    public static byte[] Decompress(byte[] inBuf)
    {
        byte[] properties = new byte[5];
        Array.Copy(inBuf, 0, properties, 0, 5);
        long outSize = BinaryPrimitives.ReadInt64LittleEndian(new ReadOnlySpan<byte>(inBuf, 5, 8));

        using (MemoryStream input = new MemoryStream(inBuf, 13, inBuf.Length - 13))
        using (LzmaStream lzma = new LzmaStream(properties, input, inBuf.Length - 13, outSize))
        using (MemoryStream output = new MemoryStream())
        {
            lzma.CopyTo(output);
            return output.ToArray();
        }
    }
}

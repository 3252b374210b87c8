/*
 * Checks LZO compression on repetitive and random bytes, and that corrupt input and too small
 * destinations raise IppException. The helper compresses into a buffer with headroom, decompresses
 * into one exactly the input's size, checks that the bytes match and returns only the packed bytes
 * that were written, so later tests can reuse them.
 */
using System;
using NORVOLOR.Intel.IPP;
using Xunit;

namespace NORVOLOR.Intel.Tests
{
    public unsafe class CompressionTests
    {
        private static byte[] RoundTrip(byte[] input)
        {
            // Incompressible data can grow, so the destination gets room beyond the input: for
            // 1000 bytes that is 1000 + 62 + 67 = 1129.
            byte[] packed = new byte[input.Length + input.Length / 16 + 67];
            byte[] unpacked = new byte[input.Length];
            int packedLength, unpackedLength;
            fixed (byte* pIn = input, pPacked = packed, pOut = unpacked)
            {
                packedLength = Compression.LzoCompress(pIn, input.Length, pPacked, packed.Length);
                // Only the packedLength bytes actually produced are handed to the decompressor.
                unpackedLength = Compression.LzoDecompress(pPacked, packedLength, pOut, unpacked.Length);
            }
            Assert.Equal(input.Length, unpackedLength);
            Assert.Equal(input, unpacked);
            // Slicing drops the unused tail of the oversized buffer.
            return packed[..packedLength];
        }

        [Fact]
        public void RoundTripOfRepetitiveAndRandomData()
        {
            byte[] repetitive = new byte[10000];
            for (int i = 0; i < repetitive.Length; i++)
                repetitive[i] = (byte)"abcabcabd"[i % 9];
            // A 9-byte pattern over 10000 bytes must pack below 1000 bytes.
            Assert.True(RoundTrip(repetitive).Length < repetitive.Length / 10);

            byte[] random = new byte[5000];
            new Random(42).NextBytes(random);
            RoundTrip(random);
        }

        [Fact]
        public void BrokenStreamsAndSmallDestinationsThrow()
        {
            byte[] junk = { 0x00, 0x12, 0x34 };
            byte[] output = new byte[1000];
            byte[] input = new byte[1000];
            new Random(1).NextBytes(input);
            byte[] packed = RoundTrip(input);
            fixed (byte* pJunk = junk, pOut = output, pIn = input, pPacked = packed)
            {
                // Fixed locals cannot be captured by the lambdas, hence the copies.
                byte* j = pJunk, o = pOut, i = pIn, p = pPacked;
                // Three arbitrary bytes do not form a valid stream, which the native status
                // reports.
                var e = Assert.Throws<IppException>(() => Compression.LzoDecompress(j, 3, o, 1000));
                Assert.Equal(IppStatus.LzoBrokenStreamError, e.IppResult);
                // Random data does not shrink, so it cannot fit in a tenth of its size.
                Assert.Throws<IppException>(() => Compression.LzoCompress(i, 1000, o, 100));
                // A valid stream whose output needs 1000 bytes, given one byte less.
                Assert.Throws<IppException>(() => Compression.LzoDecompress(p, packed.Length, o, 999));
            }
        }
    }
}

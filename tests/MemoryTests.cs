/*
 * Exercises the aligned native allocators in two forms. One is disposable wrapper objects that own
 * a buffer for the length of a using block. The other is raw SignalProcessing pointers that must
 * each be handed back to Free. The tests check 64-byte alignment, round-tripping of written
 * values, repeated disposal and the refusal of non-positive lengths.
 */
using NORVOLOR.Intel.IPP;
using Xunit;

namespace NORVOLOR.Intel.Tests
{
    public unsafe class MemoryTests
    {
        private const int Length = 1000;

        [Fact]
        public void AlignedBuffersHoldWhatIsWritten()
        {
            using (var bytes = new IppMallocByte(Length))
            using (var shorts = new IppMallocUShort(Length))
            using (var floats = new IppMallocFloat(Length))
            using (var doubles = new IppMallocDouble(Length))
            {
                // GetBuffer returns the owned pointer, which the checks below require to start on
                // a 64-byte boundary.
                byte* b = bytes.GetBuffer();
                ushort* s = shorts.GetBuffer();
                float* f = floats.GetBuffer();
                double* d = doubles.GetBuffer();
                Assert.Equal(0, (long)b % 64);
                Assert.Equal(0, (long)s % 64);
                Assert.Equal(0, (long)f % 64);
                Assert.Equal(0, (long)d % 64);
                for (int i = 0; i < Length; i++)
                {
                    b[i] = (byte)i;
                    // i*60 stays below 65536 for every i under 1000 (999*60=59940), so only the
                    // byte cast wraps.
                    s[i] = (ushort)(i * 60);
                    f[i] = i * 0.5f;
                    d[i] = i * 0.25;
                }
                for (int i = 0; i < Length; i++)
                {
                    Assert.Equal((byte)i, b[i]);
                    Assert.Equal((ushort)(i * 60), s[i]);
                    Assert.Equal(i * 0.5f, f[i]);
                    Assert.Equal(i * 0.25, d[i]);
                }
                // Disposed twice here and once more by the using block; the test passes only if
                // repeated disposal does not throw.
                bytes.Dispose();
                bytes.Dispose();
            }
        }

        [Fact]
        public void SignalProcessingAllocatesAndFrees()
        {
            float* f = SignalProcessing.MallocFloat(Length);
            byte* b = SignalProcessing.MallocByte(Length);
            ushort* s = SignalProcessing.MallocUshort(Length);
            double* d = SignalProcessing.MallocDouble(Length);
            Assert.Equal(0, (long)f % 64);
            f[0] = 1.5f;
            f[Length - 1] = 2.5f;
            d[Length - 1] = 3.5;
            Assert.Equal(1.5f + 2.5f + 3.5, f[0] + f[Length - 1] + d[Length - 1]);
            // Each pointer from a Malloc call is released exactly once through the Free overload
            // for its type.
            SignalProcessing.Free(f);
            SignalProcessing.Free(b);
            SignalProcessing.Free(s);
            SignalProcessing.Free(d);
        }

        [Fact]
        public void NonPositiveLengthIsOutOfMemory()
        {
            // A zero length in the wrapper constructor and a negative length in the raw allocator
            // both surface as OutOfMemoryException.
            Assert.Throws<System.OutOfMemoryException>(() => new IppMallocFloat(0));
            Assert.Throws<System.OutOfMemoryException>(() => { SignalProcessing.MallocDouble(-1); });
        }
    }
}

using NORVOLOR.Intel.IPP.Native;

namespace NORVOLOR.Intel.IPP
{
    /// <summary>
    /// Manages memory allocation and de-allocation for
    /// aligned single precision (32-bit) data.
    /// </summary>
    public class IppMallocFloat : IppMalloc
    {
        /// <summary>
        /// Allocate a number of data items of type float and align to default boundary.
        /// </summary>
        /// <param name="length">The number of float items to allocate.</param>
        public unsafe IppMallocFloat(int length)
        {
            // Length counts floats, so 100 items asks the native allocator for 400 bytes.
            this.Assign(UnsafeNativeMethods.ippsMalloc_32f(length));
        }

        /// <summary>
        /// Get pointer to allocated buffer.
        /// </summary>
        /// <returns>Pointer to allocated buffer.</returns>
        public unsafe float* GetBuffer()
        {
            // The pointer is valid only until Dispose or finalisation frees the buffer.
            return (float*)base.GetBuffer();
        }
    }
}

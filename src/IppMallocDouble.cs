using NORVOLOR.Intel.IPP.Native;

namespace NORVOLOR.Intel.IPP
{
    /// <summary>
    /// Manages memory allocation and de-allocation for aligned double precision (64-bit) data.
    /// </summary>
    public class IppMallocDouble : IppMalloc
    {
        /// <summary>
        /// Allocate a number of data items of type double and align to default boundary.
        /// </summary>
        /// <param name="length">The number of double items to allocate.</param>
        public unsafe IppMallocDouble(int length)
        {
            // Length counts doubles, so 100 items asks the native allocator for 800 bytes.
            this.Assign(UnsafeNativeMethods.ippsMalloc_64f(length));
        }

        /// <summary>
        /// Get pointer to allocated buffer.
        /// </summary>
        /// <returns>Pointer to allocated buffer.</returns>
        public unsafe double* GetBuffer()
        {
            // The pointer is valid only until Dispose or finalisation frees the buffer.
            return (double*)base.GetBuffer();
        }
    }
}

using NORVOLOR.Intel.IPP.Native;

namespace NORVOLOR.Intel.IPP
{
    /// <summary>
    /// Manages memory allocation and de-allocation for
    /// aligned 16-bit unsigned integer data.
    /// </summary>
    public class IppMallocUShort : IppMalloc
    {
        /// <summary>
        /// Allocate a number of data items of 16-bit unsigned integer type and align to default boundary.
        /// </summary>
        /// <param name="length">The number of 16-bit unsigned integer items to allocate.</param>
        public unsafe IppMallocUShort(int length)
        {
            // Length counts ushorts, so 100 items asks the native allocator for 200 bytes.
            this.Assign(UnsafeNativeMethods.ippsMalloc_16u(length));
        }

        /// <summary>
        /// Get pointer to allocated buffer.
        /// </summary>
        /// <returns>Pointer to allocated buffer.</returns>
        public unsafe ushort* GetBuffer()
        {
            // The pointer is valid only until Dispose or finalisation frees the buffer.
            return (ushort*)base.GetBuffer();
        }
    }
}

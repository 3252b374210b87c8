using System;
using NORVOLOR.Intel.IPP.Native;

namespace NORVOLOR.Intel.IPP
{
    /// <summary>
    /// Manages memory allocation and de-allocation for
    /// aligned 8-bit unsigned integer data.
    /// </summary>
    public class IppMallocByte : IppMalloc
    {
        /// <summary>
        /// Allocate a number of data items of 8-bit unsigned integer type and align to default boundary.
        /// </summary>
        /// <param name="length">The number of 8-bit unsigned integer items to allocate.</param>
        public unsafe IppMallocByte(int length)
        {
            // Length counts items, not bytes; a null result from the native allocator becomes
            // OutOfMemoryException in Assign.
            this.Assign(UnsafeNativeMethods.ippsMalloc_8u(length));
        }

        /// <summary>
        /// Get pointer to allocated buffer.
        /// </summary>
        /// <returns>Pointer to allocated buffer.</returns>
        public unsafe byte* GetBuffer()
        {
            // The pointer is valid only until Dispose or finalisation frees the buffer.
            return (Byte*)base.GetBuffer();
        }
    }
}

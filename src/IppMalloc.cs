using System;
using NORVOLOR.Intel.IPP.Native;

namespace NORVOLOR.Intel.IPP
{
    /// <summary>
    /// Abstract class for aligned memory allocation and de-allocation.
    /// </summary>
    public abstract class IppMalloc : IDisposable
    {
        /// <summary>
        /// Owns memory from the native allocator; it must be released with ippsFree, never the
        /// managed heap.
        /// </summary>
        private unsafe void* pointer;

        /// <summary>
        /// Initialises the <see cref="IppMalloc"/> class.
        /// </summary>
        static IppMalloc()
        {
            // ensure IPP is initialised
            IppUtils.Init();
        }

        /// <summary>
        /// Assigns a pointer to the allocated memory.
        /// </summary>
        /// <param name="pointer">The pointer to the allocated memory.</param>
        protected unsafe void Assign(void* pointer)
        {
            // The native allocator returns null on failure, which becomes a managed out-of-memory
            // error here.
            if (pointer == null)
            {
                throw new OutOfMemoryException();
            }

            this.pointer = pointer;
            // Clears the flag so the newly assigned buffer will be freed on Dispose.
            disposed = false;
        }

        /// <summary>
        /// Gets a pointer to the allocated memory.
        /// </summary>
        /// <returns>A pointer to the allocated memory.</returns>
        protected unsafe void* GetBuffer()
        {
            return this.pointer;
        }

        /// <summary>
        /// Releases all resources used by this <see cref="IppMalloc"/>.
        /// </summary> 
        public void Dispose()
        {
            this.Dispose(true);
            // The buffer is already freed, so the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        private bool disposed = false;

        /// <summary>
        /// Releases all resources used by this <see cref="IppMalloc"/>.
        /// </summary> 
        protected virtual unsafe void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Freeing and then nulling the pointer makes repeat calls harmless; this runs on
                // both the Dispose and finalizer paths.
                if (pointer != null)
                {
                    UnsafeNativeMethods.ippsFree(pointer);
                    pointer = null;
                }

                disposed = true;
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="IppMalloc" /> class. 
        /// </summary>
        ~IppMalloc()
        {
            this.Dispose(false);
        }
    }
}

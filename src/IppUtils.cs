using System;
using NORVOLOR.Intel.IPP.Native;

namespace NORVOLOR.Intel.IPP
{
    /// <summary>
    /// Utility methods for initialising libraries and checking return values.
    /// </summary>
    public static class IppUtils
    {
        private static readonly object InitLock;
        private static bool initialised = false;
        
        /// <summary>
        /// Initialises the <see cref="IppUtils"/> class.
        /// </summary>
        static IppUtils()
        {
            // The lock object must exist before Init runs, because Init locks on it.
            InitLock = new object();
            Init();
        }

        /// <summary>
        /// Get the current CPU features as determined by IPP.
        /// </summary>
        public static unsafe CpuFeatures GetCpuFeatures()
        {
            ulong features = 0;
            
            IppUtils.VerifyIppStatus(
                UnsafeNativeMethods.ippGetCpuFeatures(
                    &features,
                    null));
            
            return (CpuFeatures)features;
        }

        /// <summary>
        /// Initialise IPP dispatchers.
        /// </summary>
        public static unsafe void Init()
        {
            // Double-checked locking: the first test skips the lock once set up, and the second
            // stops two threads that both passed it from initialising twice.
            if (!initialised)
            {
                lock (InitLock)
                {
                    if (!initialised)
                    {
                        // The search path must be updated before the first native call so the IPP
                        // libraries can be found.
                        Utils.UpdatePathEnvironmentVariable();

                        CpuFeatures features = GetCpuFeatures();

                        // Features are read and set again before ippInit picks the dispatch code
                        // for this CPU.
                        VerifyIppStatus(UnsafeNativeMethods.ippSetCpuFeatures(features));
                        VerifyIppStatus(UnsafeNativeMethods.ippInit());

                        int threadCount;
                        VerifyIppStatus(UnsafeNativeMethods.ippGetNumThreads(&threadCount));
                        // The native library is held to one thread, so callers own all
                        // parallelism.
                        if (threadCount > 1)
                        {
                            VerifyIppStatus(UnsafeNativeMethods.ippSetNumThreads(1));
                        }

                        // Set only after every step succeeds; if any step throws, the next call
                        // tries the whole sequence again.
                        initialised = true;
                    }
                }                
            }
        }
        
        /// <summary>
        /// Returns string message correspondent to the
        /// passed Intel® IPP function call status.
        /// </summary>
        /// <param name="status">Status value returned by an Intel® IPP function.</param>
        /// <returns>String message correspondent to the
        /// passed Intel® IPP function call status.</returns>
        public static unsafe string GetMessageForIppStatus(IppStatus status)
        {
            return new string(UnsafeNativeMethods.ippGetStatusString(status));
        }

        /// <summary>
        /// Verifies the status returned by an Intel® IPP function and throws 
        /// an exception if the status indicates a failure.
        /// </summary>
        /// <param name="status">The status.</param>
        internal static void VerifyIppStatus(IppStatus status)
        {
            // Negative statuses are errors; positive ones are warnings and pass without throwing.
            if (status < IppStatus.NoError)
            {
                throw new IppException(status);
            }
        }
    }
}

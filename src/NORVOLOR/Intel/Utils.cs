using System;
using System.Linq;
using System.Reflection;

namespace NORVOLOR.Intel
{
    /// <summary>
    /// Adds the architecture-specific native library folder to the process PATH so the MKL and IPP
    /// native libraries can be resolved when their entry points are first called.
    /// </summary>
    internal static class Utils
    {
        /// <summary>
        /// Only the current process environment changes; the machine and user PATH are untouched.
        /// Calling this more than once is harmless because the folder is added once.
        /// </summary>
        internal static void UpdatePathEnvironmentVariable()
        {
            // Get the current PATH environment variable
            string environmentPath = Environment.GetEnvironmentVariable("Path", EnvironmentVariableTarget.Process);
            // Get current version directory path
            string versonPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Get path to sub directory for the current process architecture (x86/x64)
            string subDirPath = System.IO.Path.Combine(versonPath, Environment.Is64BitProcess ? "x64" : "x86");

            // The comparison ignores case because Windows paths are case-insensitive, so
            // "C:\App\x64" and "c:\app\x64" count as the same entry and no duplicate is added.
            bool subPathExists = environmentPath.Split(';').Contains(subDirPath, StringComparer.OrdinalIgnoreCase);
            if (!subPathExists)
            {
                // Append the path to the PATH environment variable
                string updatedPath = string.Join(";", subDirPath, environmentPath );
                // The folder is put in front of the existing entries so that it is searched before
                // any other folder holding libraries with the same names.
                Environment.SetEnvironmentVariable("Path", updatedPath, EnvironmentVariableTarget.Process);
            }

        }
    }
}

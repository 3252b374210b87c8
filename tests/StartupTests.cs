/*
 * Checks that library startup can run twice and that CPU feature flags match the process
 * architecture. It also checks that status codes, even unknown ones, map to distinct non-blank
 * messages, which IppException reuses as its Message.
 */
using System.Runtime.InteropServices;
using NORVOLOR.Intel.IPP;
using Xunit;

namespace NORVOLOR.Intel.Tests
{
    public class StartupTests
    {
        [Fact]
        public void InitReportsFeaturesAndStatusMessages()
        {
            IppUtils.Init();
            IppUtils.Init();

            CpuFeatures features = IppUtils.GetCpuFeatures();
            var arch = RuntimeInformation.ProcessArchitecture;
            // On x86 and x64 the test requires the SSE2 flag; on any other architecture it
            // requires an empty set.
            if (arch == Architecture.X64 || arch == Architecture.X86)
                Assert.True(features.HasFlag(CpuFeatures.SSE2));
            else
                Assert.Equal(CpuFeatures.None, features);

            string message = IppUtils.GetMessageForIppStatus(IppStatus.SizeError);
            Assert.False(string.IsNullOrWhiteSpace(message));
            Assert.NotEqual(message, IppUtils.GetMessageForIppStatus(IppStatus.NullPtrError));
            // Even the cast value -12345 must yield some non-blank text.
            Assert.False(string.IsNullOrWhiteSpace(IppUtils.GetMessageForIppStatus((IppStatus)(-12345))));

            var exception = new IppException(IppStatus.SizeError);
            Assert.Equal(IppStatus.SizeError, exception.IppResult);
            Assert.Equal(message, exception.Message);
        }
    }
}

/*
 * Tests how the runtime chooses an OpenXR library. Desktop platforms get their library whatever
 * the device name, with macOS treated as Windows. Android picks by device name and yields null for
 * unrecognised devices.
 */
using Evvavo.OpenXR;
using UnityEngine;
using Xunit;

// The tests set the engine's platform, device name and settings instance, which are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Evvavo.OpenXR.Tests
{
    public class RuntimeOpenXRLibrariesTests
    {
        [Fact]
        public void DesktopPlatformsTakeTheirLibraryForAnyDeviceAndMacOSCountsAsWindows()
        {
            Application.platform = RuntimePlatform.LinuxPlayer;
            // The name matches a Pico headset, yet Linux still gets its own library, so the
            // platform is decided before the device name.
            Assert.IsType<LinuxOpenXRLibrary>(RuntimeOpenXRLibraries.GetLibrary("Pico 4"));

            Application.platform = RuntimePlatform.OSXPlayer;
            Assert.IsType<WindowsOpenXRLibrary>(RuntimeOpenXRLibraries.GetLibrary("Any Mac"));
        }

        [Fact]
        public void AndroidChoosesByDeviceNameWithOculusFirst()
        {
            Application.platform = RuntimePlatform.Android;

            Assert.IsType<OculusOpenXRLibrary>(RuntimeOpenXRLibraries.GetLibrary("META QUEST 3"));
            Assert.IsType<PicoOpenXRLibrary>(RuntimeOpenXRLibraries.GetLibrary("pico neo 3"));
            // A name containing both Pico and Oculus goes to Oculus, showing Oculus is matched
            // first.
            Assert.IsType<OculusOpenXRLibrary>(RuntimeOpenXRLibraries.GetLibrary("Pico on Oculus"));
            // A name matching neither vendor returns null rather than a default library.
            Assert.Null(RuntimeOpenXRLibraries.GetLibrary("Galaxy S24"));
        }
    }
}

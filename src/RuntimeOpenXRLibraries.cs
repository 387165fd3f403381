/*
 * Holds a fixed set of runtime libraries, picks one for the current platform and device name, and
 * lets every library edit the Android manifest.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Evvavo.OpenXR
{
    public static class RuntimeOpenXRLibraries
    {
        static RuntimeOpenXRLibraries()
        {
            // Order matters here: GetLibrary returns the first match, so on Android Oculus is
            // tried before Pico.
            _libraries = new List<RuntimeOpenXRLibrary>
            {
                new OculusOpenXRLibrary(),
                new PicoOpenXRLibrary(),
                new LinuxOpenXRLibrary(),
                new WindowsOpenXRLibrary()
            };
        }

        private static List<RuntimeOpenXRLibrary> _libraries;

        public static RuntimeOpenXRLibrary GetLibrary(string deviceName)
        {
            Debug.Log($"Requested OpenXR library for '{deviceName}'");
            foreach (var lib in _libraries)
            {
                if (lib.Platform != Platform.GetCurrentPlatform()) continue;

                // A library without name detection matches any device on its platform.
                if (!lib.UseDeviceNameDetection) return lib;

                foreach (var supportedDevice in lib.DeviceNames)
                {
                    // This is a case-insensitive substring match. Oculus Quest 2 contains quest
                    // and picks Oculus, while Pico Neo 3 matches only pico and picks Pico. An
                    // Android device matching neither name list gets null, and a null deviceName
                    // throws here.
                    if (deviceName.ToLowerInvariant().Contains(supportedDevice.ToLowerInvariant()))
                    {
                        return lib;
                    }
                }
            }

            return null;
        }

        public static void PostProcessManifest(AndroidManifest manifest)
        {
            foreach (var lib in _libraries)
            {
                lib.OnPostProcessManifest(manifest);
            }
        }
    }
}

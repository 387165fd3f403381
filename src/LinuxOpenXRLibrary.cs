/*
 * Linux runtime entry naming libopenxr_loader.so; because name detection is off, GetLibrary picks
 * it for any Linux device.
 */
namespace Evvavo.OpenXR
{
    public class LinuxOpenXRLibrary : RuntimeOpenXRLibrary
    {
        public override TargetPlatform Platform => TargetPlatform.Linux;
        public override bool UseDeviceNameDetection => false;

        public override string LibraryPath => "./libopenxr_loader.so";

        public override string[] DeviceNames => null;
    }
}

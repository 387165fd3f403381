/*
 * Windows runtime entry naming openxr_loader.dll; because name detection is off, GetLibrary picks
 * it for any Windows device.
 */
namespace Evvavo.OpenXR
{
    public class WindowsOpenXRLibrary : RuntimeOpenXRLibrary
    {
        public override TargetPlatform Platform => TargetPlatform.Windows;
        public override bool UseDeviceNameDetection => false;

        public override string LibraryPath => "./openxr_loader.dll";

        public override string[] DeviceNames => null;
    }
}

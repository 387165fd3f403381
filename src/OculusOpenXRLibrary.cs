/*
 * Android runtime entry for Quest, Meta and Oculus headsets, picked by device name; it lists the
 * Pico profile as excluded and tags the manifest's intent filter with the Oculus VR category.
 */
using System;
using System.Collections.Generic;

namespace Evvavo.OpenXR
{
    public class OculusOpenXRLibrary : RuntimeOpenXRLibrary
    {
        public override TargetPlatform Platform => TargetPlatform.Android;
        public override bool UseDeviceNameDetection => true;

        public override string LibraryPath => "./liboculus_loader.so";

        public override string[] DeviceNames => new[] {"Quest", "Meta", "Oculus"};

        public override List<Type> ExcludeInteractionProfiles => new List<Type>
        {
            typeof(PicoInteractionControllerProfile)
        };

        public override void OnPostProcessManifest(AndroidManifest manifest)
        {
            // PostProcessManifest calls this for every library, so this category is written even
            // for non-Oculus builds.
            manifest.UpdateOrCreateAttribute(manifest.ActivityIntentFilterElement, "category", "name",
                "com.oculus.intent.category.VR");
        }
    }
}

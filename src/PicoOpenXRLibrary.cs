/*
 * Android runtime entry for Pico headsets, chosen when the device name contains Pico; it restricts
 * profiles to the Pico controller profile and adds a VR app-type meta-data tag to the manifest.
 */
using System;
using System.Collections.Generic;

namespace Evvavo.OpenXR
{
    public class PicoOpenXRLibrary : RuntimeOpenXRLibrary
    {
        public override TargetPlatform Platform => TargetPlatform.Android;
        public override bool UseDeviceNameDetection => true;

        public override string LibraryPath => "./libpico_loader.so";

        public override string[] DeviceNames => new[] {"Pico"};

        public override List<Type> ValidInteractionProfiles => new List<Type>
        {
            typeof(PicoInteractionControllerProfile)
        };

        public override void OnPostProcessManifest(AndroidManifest manifest)
        {
            // Each call appends a new meta-data element, so running it twice on one manifest
            // leaves two tags; PostProcessManifest calls it even for non-Pico builds.
            var ApplicationTypeElement = manifest.CreateElement("meta-data");
            ApplicationTypeElement.Attributes.Append(manifest.CreateAndroidAttribute("name", "pvr.app.type"));
            ApplicationTypeElement.Attributes.Append(manifest.CreateAndroidAttribute("value", "vr"));
            manifest.ApplicationElement.AppendChild(ApplicationTypeElement);
        }
    }
}

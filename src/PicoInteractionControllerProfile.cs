/*
 * Describes Pico controllers as an OpenXR interaction profile whose path is chosen from the device
 * name on each read, so one class serves both Pico 4 and Neo 3 controllers. The rest follows the
 * Touch-style layout: A, B, X and Y buttons with touch, analog grip and trigger, thumbstick and
 * haptics, with both hands sharing one binding table. Arrays are rebuilt on every property access.
 */
using UnityEngine;
using UnityEngine.XR;

namespace Evvavo.OpenXR
{
    public class PicoInteractionControllerProfile : OpenXRInteractionProfile
    {
        /// <summary>
        /// Side-independent flags; UserPaths adds Left or Right.
        /// </summary>
        private InputDeviceCharacteristics ControllerCharacteristics = InputDeviceCharacteristics.Controller
            | InputDeviceCharacteristics.HeldInHand | InputDeviceCharacteristics.TrackedDevice;

        public override string Name => "picocontrollerprofile";
        public override string LocalizedName => "Pico Controller Profile";

        /// <summary>
        /// SystemInfo.deviceName is lowercased and searched for "pico 4" with a space. A device
        /// reporting Pico 4 Pro gets the pico4_controller path, while Pico Neo3, or a name written
        /// Pico4 without the space, falls back to pico_neo3_controller. The check runs on every
        /// read, so the result follows the current device and is not cached.
        /// </summary>
        public override string Path =>
            !SystemInfo.deviceName.ToLowerInvariant().Contains("pico 4") ? "/interaction_profiles/bytedance/pico_neo3_controller" : "/interaction_profiles/bytedance/pico4_controller";

        /// <summary>
        /// XR_BD_controller_interaction is listed only by this profile; the other two names also
        /// appear in the Vive or Index profiles.
        /// </summary>
        public override string[] Extensions => new[]
        {
            "XR_KHR_composition_layer_depth",
            "XR_VALVE_analog_threshold",
            "XR_BD_controller_interaction"
        };

        /// <summary>
        /// Left and right differ only in label, user path and side flag.
        /// </summary>
        public override UserPath[] UserPaths => new[]
        {
            new UserPath("Pico Touch Controller Left", "/user/hand/left",
                InputDeviceCharacteristics.Left | ControllerCharacteristics),
            new UserPath("Pico Touch Controller Right", "/user/hand/right",
                InputDeviceCharacteristics.Right | ControllerCharacteristics)
        };

        /// <summary>
        /// Unlike the other profiles, deviceposition here reads the aim pose rather than the grip
        /// pose.
        /// </summary>
        public override ComponentPath[] ComponentPaths => new[]
        {
            new ComponentPath
            {
                // Entries with two paths pair the left controller's X and Y with the right
                // controller's A and B under one action. Touch entries with no CommonUsages field
                // use literal Unity names.
                ActionName = "primarybutton",
                Paths = new[] {"/input/x/click", "/input/a/click"},
                Type = ComponentType.Bool,
                UnityFeatureName = CommonUsages.primaryButton.name
            },
            new ComponentPath
            {
                ActionName = "primarybuttontouch",
                Paths = new[] {"/input/x/touch", "/input/a/touch"},
                Type = ComponentType.Bool,
                UnityFeatureName = "PrimaryButtonTouch"
            },
            new ComponentPath
            {
                ActionName = "secondarybutton",
                Paths = new[] {"/input/y/click", "/input/b/click"},
                Type = ComponentType.Bool,
                UnityFeatureName = CommonUsages.secondaryButton.name
            },
            new ComponentPath
            {
                ActionName = "secondarybuttontouch",
                Paths = new[] {"/input/y/touch", "/input/b/touch"},
                Type = ComponentType.Bool,
                UnityFeatureName = "SecondaryButtonTouch"
            },
            new ComponentPath
            {
                ActionName = "grip",
                Paths = new[] {"/input/squeeze/value"},
                Type = ComponentType.Float,
                UnityFeatureName = CommonUsages.grip.name
            },
            new ComponentPath
            {
                ActionName = "trigger",
                Paths = new[] {"/input/trigger/value"},
                Type = ComponentType.Float,
                UnityFeatureName = CommonUsages.trigger.name
            },
            new ComponentPath
            {
                ActionName = "triggertouch",
                Paths = new[] {"/input/trigger/touch"},
                Type = ComponentType.Bool,
                UnityFeatureName = "TriggerTouch"
            },
            new ComponentPath
            {
                ActionName = "primaryaxis",
                Paths = new[] {"/input/thumbstick"},
                Type = ComponentType.Vector2,
                UnityFeatureName = CommonUsages.primary2DAxis.name
            },
            new ComponentPath
            {
                ActionName = "primaryaxisclick",
                Paths = new[] {"/input/thumbstick/click"},
                Type = ComponentType.Bool,
                UnityFeatureName = CommonUsages.primary2DAxisClick.name
            },
            new ComponentPath
            {
                ActionName = "primaryaxistouch",
                Paths = new[] {"/input/thumbstick/touch"},
                Type = ComponentType.Bool,
                UnityFeatureName = CommonUsages.primary2DAxisTouch.name
            },
            new ComponentPath
            {
                ActionName = "deviceposition",
                Paths = new[] {"/input/aim/pose"},
                Type = ComponentType.Pose,
                UnityFeatureName = CommonUsages.devicePosition.name
            },
            new ComponentPath
            {
                ActionName = "haptics",
                Paths = new[] {"/output/haptic"},
                Type = ComponentType.Haptics,
                UnityFeatureName = "Haptics"
            }
        };
    }
}

/*
 * Declares the HTC Vive controller profile: the OpenXR profile path, the extensions it needs, left
 * and right hand user paths, and a binding table from Vive input paths to Unity usages that
 * includes haptic output. Properties are expression-bodied, so every access allocates new arrays.
 */
using UnityEngine.XR;

namespace Evvavo.OpenXR
{
    public class HTCViveControllerProfile : OpenXRInteractionProfile
    {
        /// <summary>
        /// Combined with Left or Right in UserPaths to form each hand's device characteristics.
        /// </summary>
        private InputDeviceCharacteristics ControllerCharacteristics = InputDeviceCharacteristics.Controller
            | InputDeviceCharacteristics.HeldInHand | InputDeviceCharacteristics.TrackedDevice;

        /// <summary>
        /// Name is the lowercase key for this profile; LocalizedName is its readable label.
        /// </summary>
        public override string Name => "htcvivecontrollerprofile";
        public override string LocalizedName => "HTC Vive Controller Profile";
        public override string Path => "/interaction_profiles/htc/vive_controller";

        /// <summary>
        /// Extension names this profile lists; the Valve analog threshold name also appears in the
        /// Pico and Index profiles.
        /// </summary>
        public override string[] Extensions => new[]
        {
            "XR_KHR_composition_layer_depth",
            "XR_VALVE_analog_threshold"
        };

        /// <summary>
        /// Both hands use the standard OpenXR left and right hand user paths.
        /// </summary>
        public override UserPath[] UserPaths => new[]
        {
            new UserPath("HTC Vive Controller Left", "/user/hand/left",
                InputDeviceCharacteristics.Left | ControllerCharacteristics),
            new UserPath("HTC Vive Controller Right", "/user/hand/right",
                InputDeviceCharacteristics.Right | ControllerCharacteristics)
        };

        /// <summary>
        /// The haptics entry binds an output path rather than an input, and it uses the literal
        /// Unity name Haptics instead of a CommonUsages value.
        /// </summary>
        public override ComponentPath[] ComponentPaths => new[]
        {
            new ComponentPath
            {
                // The trigger is bound twice, once as a Float value and once as a Bool click, so
                // Unity receives both trigger and triggerButton.
                ActionName = "grip",
                Paths = new[] {"/input/squeeze/click"},
                Type = ComponentType.Float,
                UnityFeatureName = CommonUsages.grip.name
            },
            new ComponentPath
            {
                ActionName = "menubutton",
                Paths = new[] {"/input/menu/click"},
                Type = ComponentType.Bool,
                UnityFeatureName = CommonUsages.menuButton.name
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
                ActionName = "triggerclick",
                Paths = new[] {"/input/trigger/click"},
                Type = ComponentType.Bool,
                UnityFeatureName = CommonUsages.triggerButton.name
            },
            new ComponentPath
            {
                ActionName = "primaryaxis",
                Paths = new[] {"/input/trackpad"},
                Type = ComponentType.Vector2,
                UnityFeatureName = CommonUsages.primary2DAxis.name
            },
            new ComponentPath
            {
                ActionName = "primaryaxisclick",
                Paths = new[] {"/input/trackpad/click"},
                Type = ComponentType.Bool,
                UnityFeatureName = CommonUsages.primary2DAxisClick.name
            },
            new ComponentPath
            {
                ActionName = "primaryaxistouch",
                Paths = new[] {"/input/trackpad/touch"},
                Type = ComponentType.Bool,
                UnityFeatureName = CommonUsages.primary2DAxisTouch.name
            },
            new ComponentPath
            {
                ActionName = "deviceposition",
                Paths = new[] {"/input/grip/pose"},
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

/*
 * Binds Valve Index controllers to OpenXR with the most detailed table here. It covers A and B
 * buttons with touch, analog grip, the trigger as value, click and touch, a thumbstick, a
 * touch-sensing trackpad, the grip pose and haptics. Unlike the Touch and Pico profiles, each
 * action lists one path, since both Index controllers carry A and B buttons. Every property read
 * builds new arrays.
 */
using UnityEngine.XR;

namespace Evvavo.OpenXR
{
    public class ValveIndexControllerProfile : OpenXRInteractionProfile
    {
        /// <summary>
        /// Shared flags ORed with a side flag for each hand in UserPaths.
        /// </summary>
        private InputDeviceCharacteristics ControllerCharacteristics = InputDeviceCharacteristics.Controller
            | InputDeviceCharacteristics.HeldInHand | InputDeviceCharacteristics.TrackedDevice;

        /// <summary>
        /// Name is the lowercase key and LocalizedName the readable label.
        /// </summary>
        public override string Name => "valveindexcontrollerprofile";
        public override string LocalizedName => "Valve Index Controller Profile";
        /// <summary>
        /// OpenXR path for the Index controller profile.
        /// </summary>
        public override string Path => "/interaction_profiles/valve/index_controller";

        /// <summary>
        /// The depth layer and Valve analog threshold extension names, the same pair the Vive
        /// profile lists.
        /// </summary>
        public override string[] Extensions => new[]
        {
            "XR_KHR_composition_layer_depth",
            "XR_VALVE_analog_threshold"
        };

        /// <summary>
        /// Both hands use the standard left and right hand paths; only the side flag separates
        /// their characteristics.
        /// </summary>
        public override UserPath[] UserPaths => new[]
        {
            new UserPath("Oculus Touch Controller Left", "/user/hand/left",
                InputDeviceCharacteristics.Left | ControllerCharacteristics),
            new UserPath("Oculus Touch Controller Right", "/user/hand/right",
                InputDeviceCharacteristics.Right | ControllerCharacteristics)
        };

        /// <summary>
        /// The trigger is bound three ways, as a Float value, a Bool click and a Bool touch,
        /// feeding trigger, triggerButton and TriggerTouch, so pull depth, full press and finger
        /// contact can be read separately. Touch usages with no CommonUsages field use literal
        /// names such as PrimaryButtonTouch, shared with the Touch and Pico profiles.
        /// </summary>
        public override ComponentPath[] ComponentPaths => new[]
        {
            new ComponentPath
            {
                // The thumbstick feeds the primary 2D axis with click and touch, while the
                // trackpad feeds the secondary axis with touch only, so this profile does not bind
                // secondary2DAxisClick. Grip reads squeeze/value as a Float.
                ActionName = "primarybutton",
                Paths = new[] {"/input/a/click"},
                Type = ComponentType.Bool,
                UnityFeatureName = CommonUsages.primaryButton.name
            },
            new ComponentPath
            {
                ActionName = "primarybuttontouch",
                Paths = new[] {"/input/a/touch"},
                Type = ComponentType.Bool,
                UnityFeatureName = "PrimaryButtonTouch"
            },
            new ComponentPath
            {
                ActionName = "secondarybutton",
                Paths = new[] {"/input/b/click"},
                Type = ComponentType.Bool,
                UnityFeatureName = CommonUsages.secondaryButton.name
            },
            new ComponentPath
            {
                ActionName = "secondarybuttontouch",
                Paths = new[] {"/input/b/touch"},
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
                ActionName = "triggerclick",
                Paths = new[] {"/input/trigger/click"},
                Type = ComponentType.Bool,
                UnityFeatureName = CommonUsages.triggerButton.name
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
                ActionName = "secondaryaxis",
                Paths = new[] {"/input/trackpad"},
                Type = ComponentType.Vector2,
                UnityFeatureName = CommonUsages.secondary2DAxis.name
            },
            new ComponentPath
            {
                ActionName = "secondaryaxistouch",
                Paths = new[] {"/input/trackpad/touch"},
                Type = ComponentType.Bool,
                UnityFeatureName = CommonUsages.secondary2DAxisTouch.name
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

/*
 * Describes the Windows Mixed Reality motion controller profile, which has both a thumbstick and a
 * trackpad: the thumbstick feeds Unity's primary 2D axis and the trackpad the secondary axis.
 * Alongside the bindings it lists four extension names and the two hand user paths, whose flags
 * come from a shared controller mask. Arrays are rebuilt on every property read.
 */
using UnityEngine.XR;

namespace Evvavo.OpenXR
{
    public class MicrosoftMixedRealityMotionControllerProfile : OpenXRInteractionProfile
    {
        /// <summary>
        /// Controller, held-in-hand and tracked flags shared by both hands; UserPaths adds the side
        /// flag.
        /// </summary>
        private InputDeviceCharacteristics ControllerCharacteristics = InputDeviceCharacteristics.Controller
            | InputDeviceCharacteristics.HeldInHand | InputDeviceCharacteristics.TrackedDevice;

        /// <summary>
        /// Name is the lowercase key for this profile and LocalizedName its display label.
        /// </summary>
        public override string Name => "microsoftmixedrealitymotioncontrollerprofile";
        public override string LocalizedName => "Microsoft Mixed Reality Motion Controller Profile";
        public override string Path => "/interaction_profiles/microsoft/motion_controller";

        /// <summary>
        /// Four extension names, the most of any profile here, covering depth layers, the unbounded
        /// reference space, spatial anchors and hand interaction.
        /// </summary>
        public override string[] Extensions => new[]
        {
            "XR_KHR_composition_layer_depth",
            "XR_MSFT_unbounded_reference_space",
            "XR_MSFT_spatial_anchor",
            "XR_MSFT_hand_interaction"
        };

        /// <summary>
        /// The left and right entries differ only in label, user path and side flag.
        /// </summary>
        public override UserPath[] UserPaths => new[]
        {
            new UserPath("Microsoft Mixed Reality Motion Controller Left", "/user/hand/left",
                InputDeviceCharacteristics.Left | ControllerCharacteristics),
            new UserPath("Microsoft Mixed Reality Motion Controller Right", "/user/hand/right",
                InputDeviceCharacteristics.Right | ControllerCharacteristics)
        };

        /// <summary>
        /// Paths here are component paths such as /input/menu/click, which OpenXR pairs with a user
        /// path like /user/hand/left.
        /// </summary>
        public override ComponentPath[] ComponentPaths => new[]
        {
            new ComponentPath
            {
                // Menu and grip are Bool clicks and the trigger is a Float value; the thumbstick
                // has axis and click but no touch entry, while the trackpad has axis, click and
                // touch, so this table binds secondary2DAxisTouch but not primary2DAxisTouch.
                ActionName = "menubutton",
                Paths = new[] {"/input/menu/click"},
                Type = ComponentType.Bool,
                UnityFeatureName = CommonUsages.menuButton.name
            },
            new ComponentPath
            {
                ActionName = "grip",
                Paths = new[] {"/input/squeeze/click"},
                Type = ComponentType.Bool,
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
                ActionName = "secondaryaxis",
                Paths = new[] {"/input/trackpad"},
                Type = ComponentType.Vector2,
                UnityFeatureName = CommonUsages.secondary2DAxis.name
            },
            new ComponentPath
            {
                ActionName = "secondaryaxisclick",
                Paths = new[] {"/input/trackpad/click"},
                Type = ComponentType.Bool,
                UnityFeatureName = CommonUsages.secondary2DAxisClick.name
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

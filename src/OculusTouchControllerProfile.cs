/*
 * Maps the Oculus Touch controller to OpenXR with a profile path, one extension, left and right
 * hand user paths and thirteen bindings. The bindings cover buttons with touch sensing, grip,
 * trigger, thumbstick, grip pose and haptics. Several actions list two paths, one per hand,
 * because the face buttons differ between the two controllers. Expression-bodied properties mean
 * every read allocates new arrays.
 */
using UnityEngine.XR;

namespace Evvavo.OpenXR
{
    public class OculusTouchControllerProfile : OpenXRInteractionProfile
    {
        /// <summary>
        /// Shared controller flags; each UserPath ORs in Left or Right.
        /// </summary>
        private InputDeviceCharacteristics ControllerCharacteristics = InputDeviceCharacteristics.Controller
            | InputDeviceCharacteristics.HeldInHand | InputDeviceCharacteristics.TrackedDevice;

        /// <summary>
        /// Lowercase key and readable label for this profile.
        /// </summary>
        public override string Name => "oculustouchcontrollerprofile";
        public override string LocalizedName => "Oculus Touch Controller Profile";
        /// <summary>
        /// OpenXR interaction profile path for Touch controllers.
        /// </summary>
        public override string Path => "/interaction_profiles/oculus/touch_controller";

        public override string[] Extensions => new[]
        {
            "XR_KHR_composition_layer_depth"
        };

        /// <summary>
        /// Both hands share the same binding table; only the side flag and label differ.
        /// </summary>
        public override UserPath[] UserPaths => new[]
        {
            new UserPath("Oculus Touch Controller Left", "/user/hand/left",
                InputDeviceCharacteristics.Left | ControllerCharacteristics),
            new UserPath("Oculus Touch Controller Right", "/user/hand/right",
                InputDeviceCharacteristics.Right | ControllerCharacteristics)
        };

        /// <summary>
        /// Entries with two paths cover both controllers with one action: X and Y exist only on the
        /// left controller and A and B only on the right, and the left controller's menu path is
        /// paired with the right controller's system path.
        /// </summary>
        public override ComponentPath[] ComponentPaths => new[]
        {
            new ComponentPath
            {
                // For example, A on the right hand and X on the left are both listed for
                // primarybutton, whose Unity usage is primaryButton. Touch variants with no
                // CommonUsages field use literal names such as PrimaryButtonTouch and
                // TriggerTouch. Grip reads squeeze/value as a Float, giving an analog amount.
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
                ActionName = "menubutton",
                Paths = new[] {"/input/menu/click", "/input/system/click"},
                Type = ComponentType.Bool,
                UnityFeatureName = CommonUsages.menuButton.name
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

/*
 * Defines the Khronos simple controller profile, the minimal OpenXR controller layout: select and
 * menu buttons, a grip pose and haptic output for each hand. Left and right user paths are built
 * from shared controller flags. Each property read returns newly built arrays.
 */
using UnityEngine.XR;

namespace Evvavo.OpenXR
{
    public class KhronosSimpleControllerProfile : OpenXRInteractionProfile
    {
        /// <summary>
        /// ORed with Left or Right for each hand in UserPaths.
        /// </summary>
        private InputDeviceCharacteristics ControllerCharacteristics = InputDeviceCharacteristics.Controller
            | InputDeviceCharacteristics.HeldInHand | InputDeviceCharacteristics.TrackedDevice;

        public override string Name => "khronossimplecontrollerprofile";
        public override string LocalizedName => "Khronos Simple Controller Profile";
        /// <summary>
        /// Follows the /interaction_profiles/ vendor and device form that every profile here uses.
        /// </summary>
        public override string Path => "/interaction_profiles/khr/simple_controller";

        public override string[] Extensions => new[]
        {
            "XR_KHR_composition_layer_depth"
        };

        public override UserPath[] UserPaths => new[]
        {
            new UserPath("Khronos Simple Controller Left", "/user/hand/left",
                InputDeviceCharacteristics.Left | ControllerCharacteristics),
            new UserPath("Khronos Simple Controller Right", "/user/hand/right",
                InputDeviceCharacteristics.Right | ControllerCharacteristics)
        };

        public override ComponentPath[] ComponentPaths => new[]
        {
            new ComponentPath
            {
                // The select click is exposed as Unity's primaryButton and the menu click as
                // menuButton; the grip pose feeds devicePosition, and haptics uses the literal
                // name Haptics.
                ActionName = "primarybutton",
                Paths = new[] {"/input/select/click"},
                Type = ComponentType.Bool,
                UnityFeatureName = CommonUsages.primaryButton.name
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

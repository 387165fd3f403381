/*
 * Describes the Daydream controller as an OpenXR interaction profile: its profile path, the
 * extensions it asks for, one user path per hand, and a table binding OpenXR input paths to Unity
 * input feature names. Every property is expression-bodied, so each read builds fresh arrays and
 * edits to a returned array do not persist.
 */
using UnityEngine.XR;

namespace Evvavo.OpenXR
{
    public class GoogleDaydreamControllerProfile : OpenXRInteractionProfile
    {
        /// <summary>
        /// Flags shared by both hands; UserPaths ORs in Left or Right, so each hand's
        /// characteristics are this set plus its side.
        /// </summary>
        private InputDeviceCharacteristics ControllerCharacteristics = InputDeviceCharacteristics.Controller
            | InputDeviceCharacteristics.HeldInHand | InputDeviceCharacteristics.TrackedDevice;

        public override string Name => "googledaydreamcontrollerprofile";
        public override string LocalizedName => "Google Daydream Controller Profile";
        public override string Path => "/interaction_profiles/google/daydream_controller";

        public override string[] Extensions => new[]
        {
            "XR_KHR_composition_layer_depth"
        };

        public override UserPath[] UserPaths => new[]
        {
            new UserPath("Google Daydream Controller Left", "/user/hand/left",
                InputDeviceCharacteristics.Left | ControllerCharacteristics),
            new UserPath("Google Daydream Controller Right", "/user/hand/right",
                InputDeviceCharacteristics.Right | ControllerCharacteristics)
        };

        public override ComponentPath[] ComponentPaths => new[]
        {
            new ComponentPath
            {
                // Each entry ties an action name to the OpenXR input paths it reads, the value
                // type expected and the Unity usage it feeds; here the Bool select click feeds
                // primaryButton, and the trackpad supplies the 2D axis with its click and touch.
                ActionName = "primarybutton",
                Paths = new[] {"/input/select/click"},
                Type = ComponentType.Bool,
                UnityFeatureName = CommonUsages.primaryButton.name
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
            }
        };
    }
}

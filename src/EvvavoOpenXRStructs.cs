/*
 * Data types that describe interaction profile inputs and user paths, which the loader passes
 * field by field to the native plugin, plus an opaque struct of pointer-sized session handles.
 */
using System.Runtime.InteropServices;
using UnityEngine.XR;

namespace Evvavo.OpenXR
{
    public struct ComponentPath
    {
        public string ActionName;
        /// <summary>
        /// The length of this array is sent to the plugin as the path count.
        /// </summary>
        public string[] Paths;

        public string UnityFeatureName;

        public ComponentType Type;
    }

    public enum ComponentType
    {
        Pose,
        Bool,
        Float,
        Vector2,
        Haptics,
    }

    public struct OpenXRSessionInfo
    {
        private nint _xrInstance;
        private nint _xrSystemId;
        private nint _xrSession;
        private nint _getInstanceProcAddr;
    }

    public struct UserPath
    {
        [MarshalAs(UnmanagedType.LPStr)]
        public string LocalizedName;
        [MarshalAs(UnmanagedType.LPStr)]
        public string Path;

        /// <summary>
        /// Passed to the plugin together with the path when the loader registers user paths.
        /// </summary>
        public InputDeviceCharacteristics Characteristics;

        public UserPath(string localizedName, string path, InputDeviceCharacteristics characteristics)
        {
            LocalizedName = localizedName;
            Path = path;
            Characteristics = characteristics;
        }
    }
}

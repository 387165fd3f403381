/*
 * Declares the entry points of the native OpenXRProvider plugin that the loader and logger call.
 * All of them use the cdecl convention, and their string parameters are passed as null-terminated
 * ANSI strings. The loader calls them in a fixed order: it registers the callbacks and the logger,
 * loads the OpenXR library, and resets and rebuilds the interaction profiles through the handle
 * that CreateInteractionProfile returns. On shutdown it unloads the library.
 */
using System.Runtime.InteropServices;
using UnityEngine.XR;

namespace Evvavo.OpenXR
{
    public static class EvvavoOpenXRProvider
    {
        #region IMPORTS

        private const string OpenXRPluginDll = "OpenXRProvider";

        [DllImport(OpenXRPluginDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetLogger(System.IntPtr fp);

        [DllImport(OpenXRPluginDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetEventSessionStopping(System.IntPtr fp);

        [DllImport(OpenXRPluginDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetEventSessionExiting(System.IntPtr fp);

        /// <summary>
        /// Returns a native handle that the three Add functions take as their first argument.
        /// </summary>
        [DllImport(OpenXRPluginDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern System.IntPtr CreateInteractionProfile([MarshalAs(UnmanagedType.LPStr)] string name,
                                                                    [MarshalAs(UnmanagedType.LPStr)] string localizedName,
                                                                    [MarshalAs(UnmanagedType.LPStr)] string path);

        /// <summary>
        /// pathCount must match the length of paths, which is marshaled as an array of ANSI string
        /// pointers.
        /// </summary>
        [DllImport(OpenXRPluginDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void AddComponentPathToInteractionProfile(System.IntPtr profile,
                                                                       [MarshalAs(UnmanagedType.LPStr)] string actionName,
                                                                       int pathCount,
                                                                       [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr)]
                                                                       string[] paths,
                                                                       [MarshalAs(UnmanagedType.LPStr)] string unityFeatureName,
                                                                       ComponentType type);

        [DllImport(OpenXRPluginDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void AddUserPathToInteractionProfile(System.IntPtr profile, [MarshalAs(UnmanagedType.LPStr)] string localizedName,
                                                                  [MarshalAs(UnmanagedType.LPStr)] string path,
                                                                  InputDeviceCharacteristics characteristics);


        [DllImport(OpenXRPluginDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void AddExtensionToInteractionProfile(System.IntPtr profile, [MarshalAs(UnmanagedType.LPStr)] string extensionName);

        /// <summary>
        /// Clears the profiles registered earlier so Initialize can rebuild them from scratch.
        /// </summary>
        [DllImport(OpenXRPluginDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void ResetInteractionProfiles();

        /// <summary>
        /// A bool return value is marshaled by default as a 4-byte Win32 BOOL, so the native
        /// function returns an int-sized value here.
        /// </summary>
        [DllImport(OpenXRPluginDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool LoadOpenXRLibrary([MarshalAs(UnmanagedType.LPStr)] string path);

        [DllImport(OpenXRPluginDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool UnloadOpenXRLibrary();

        [DllImport(OpenXRPluginDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool SetRenderMode(EvvavoOpenXRRenderMode renderMode);

        [DllImport(OpenXRPluginDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Close();

        /// <summary>
        /// Returns a raw pointer to a native string; the caller has to convert it, for example with
        /// Marshal.PtrToStringAnsi.
        /// </summary>
        [DllImport(OpenXRPluginDll, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern System.IntPtr XrGetHeadsetName();
        
        #endregion
    }
}

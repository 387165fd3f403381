/*
 * Brings up an XR Management loader backed by a native OpenXR plugin. Initialize registers session
 * and log callbacks with the plugin and picks the OpenXR library for the current device, then
 * loads it. It then rebuilds the plugin's interaction profiles from the profile types named in the
 * current platform's settings, and only after that creates the display and input subsystems.
 * Start, Stop and Deinitialize drive those two subsystems, and Deinitialize also unloads the
 * library and removes the runtime helper object. A session-exiting callback from native code goes
 * back through that helper to deinitialize the active loader.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using AOT;
using UnityEngine;
using UnityEngine.XR;
using UnityEngine.XR.Management;

namespace Evvavo.OpenXR
{
    public class EvvavoOpenXRLoader : XRLoaderHelper
    {
        /// <summary>
        /// Scratch lists that CreateSubsystem fills with the registered descriptors before it
        /// creates the one whose id matches the given name.
        /// </summary>
        private static List<XRInputSubsystemDescriptor> _inputSubsystemDescriptors = new List<XRInputSubsystemDescriptor>();
        private static List<XRDisplaySubsystemDescriptor> _displaySubsystemDescriptors = new List<XRDisplaySubsystemDescriptor>();

        /// <summary>
        /// Managed profile instances built by the most recent Initialize; the list is cleared and
        /// refilled on each call.
        /// </summary>
        private static List<OpenXRInteractionProfile> _profiles;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void EventDelegate();

        /// <summary>
        /// Held in static readonly fields so the delegates stay reachable for as long as the native
        /// plugin may call the function pointers made from them.
        /// </summary>
        private static readonly EventDelegate _sessionStopping = OnSessionStopping;
        private static readonly EventDelegate _sessionExiting = OnSessionExiting;

        public override bool Initialize()
        {
            // The runtime helper has to exist before the session-exiting callback can fire,
            // because that callback only sets a flag on it.
            EvvavoOpenXRRuntime.Initialize();
            var sessionStoppingPtr = Marshal.GetFunctionPointerForDelegate(_sessionStopping);
            var sessionExitingCallbackPtr = Marshal.GetFunctionPointerForDelegate(_sessionExiting);

            EvvavoOpenXRProvider.SetEventSessionExiting(sessionExitingCallbackPtr);
            EvvavoOpenXRProvider.SetEventSessionStopping(sessionStoppingPtr);

            // The log callback is registered before the library load below, so native messages
            // produced while loading reach the Unity console.
            EvvavoOpenXRLogger.Initialize();

            // The library is chosen by device name; a null result means no entry matches, and
            // initialization fails before any subsystem is created.
            RuntimeOpenXRLibrary library = RuntimeOpenXRLibraries.GetLibrary(SystemInfo.deviceName);
            if (library == null)
            {
                Debug.LogError($"This platform or device not supported! Platform {Platform.GetCurrentPlatform()} DeviceName = {SystemInfo.deviceName}");
                return false;
            }

            bool hasLoader = EvvavoOpenXRProvider.LoadOpenXRLibrary(library.LibraryPath);
            if (!hasLoader)
            {
                Debug.LogError($"OpenXR Library not found! Loader path: {library.LibraryPath}");
                return false;
            }


            if (_profiles == null)
            {
                _profiles = new List<OpenXRInteractionProfile>();
            }

            // Cleared so a second Initialize does not keep the profiles from the first.
            _profiles.Clear();

            EvvavoOpenXRPlatformSettings settings = EvvavoOpenXRSettings.Instance.GetSettings(Platform.GetCurrentPlatform());

            // The native profile list is reset as well, so the registrations below do not add to
            // profiles left from an earlier call.
            EvvavoOpenXRProvider.ResetInteractionProfiles();
            EvvavoOpenXRProvider.SetRenderMode(settings.RenderMode);

            IEnumerable<Type> openXRInteractionProfileTypes = GetInteractionProfileTypes(settings.ProfileTypeNames);
            foreach (var type in openXRInteractionProfileTypes)
            {
                // Exclusion is checked first, so a type listed in both the exclude and valid lists
                // is skipped; a null valid list lets every type that is not excluded through.
                if (library.ExcludeInteractionProfiles != null && library.ExcludeInteractionProfiles.Contains(type))
                {
                    continue;
                }

                if (library.ValidInteractionProfiles != null && !library.ValidInteractionProfiles.Contains(type))
                {
                    continue;
                }

                // Requires a public parameterless constructor on the profile type.
                OpenXRInteractionProfile profile = (OpenXRInteractionProfile) Activator.CreateInstance(type);
                _profiles.Add(profile);

                // The returned pointer identifies this profile in the native plugin and is what
                // the Add calls below attach paths and extensions to.
                IntPtr profilePtr = EvvavoOpenXRProvider.CreateInteractionProfile(profile.Name, profile.LocalizedName, profile.Path);
                foreach (ComponentPath componentPath in profile.ComponentPaths)
                {
                    // The path count comes from Paths.Length, so Paths must not be null.
                    EvvavoOpenXRProvider.AddComponentPathToInteractionProfile(
                        profilePtr,
                        componentPath.ActionName,
                        componentPath.Paths.Length,
                        componentPath.Paths,
                        componentPath.UnityFeatureName,
                        componentPath.Type
                    );
                }

                foreach (UserPath userPath in profile.UserPaths)
                {
                    EvvavoOpenXRProvider.AddUserPathToInteractionProfile(
                        profilePtr,
                        userPath.LocalizedName,
                        userPath.Path,
                        userPath.Characteristics
                    );
                }

                // Extensions is the only collection checked for null; ComponentPaths and UserPaths
                // are iterated directly.
                if (profile.Extensions != null)
                {
                    foreach (string extension in profile.Extensions)
                    {
                        EvvavoOpenXRProvider.AddExtensionToInteractionProfile(profilePtr, extension);
                    }
                }
            }

            // Subsystems are created only after every profile has been registered with the plugin.
            CreateSubsystem<XRDisplaySubsystemDescriptor, XRDisplaySubsystem>(_displaySubsystemDescriptors, "Evvavo OpenXR Display");
            CreateSubsystem<XRInputSubsystemDescriptor, XRInputSubsystem>(_inputSubsystemDescriptors, "Evvavo OpenXR Input");

            return true;
        }

        public override bool Start()
        {
            StartSubsystem<XRDisplaySubsystem>();
            StartSubsystem<XRInputSubsystem>();
            return true;
        }

        public override bool Stop()
        {
            StopSubsystem<XRDisplaySubsystem>();
            StopSubsystem<XRInputSubsystem>();
            return true;
        }

        public override bool Deinitialize()
        {
            // Subsystems are destroyed before the OpenXR library they run on is unloaded.
            DestroySubsystem<XRDisplaySubsystem>();
            DestroySubsystem<XRInputSubsystem>();

            EvvavoOpenXRProvider.UnloadOpenXRLibrary();

            EvvavoOpenXRRuntime.Deinitialize();
            return true;
        }

        [AOT.MonoPInvokeCallback(typeof(EventDelegate))]
        private static void OnSessionStopping()
        {
        }

        [AOT.MonoPInvokeCallback(typeof(EventDelegate))]
        private static void OnSessionExiting()
        {
            // Only sets a flag on the runtime helper; the loader itself is deinitialized later
            // from that helper's Update.
            EvvavoOpenXRRuntime.StopRuntime();
        }

        /// <summary>
        /// Collects public types whose direct base class is OpenXRInteractionProfile and whose full
        /// name appears in profileTypeNames; a type that derives through an intermediate class is
        /// not found. Results follow assembly and type order, not the order of the names.
        /// </summary>
        private static List<Type> GetInteractionProfileTypes(List<string> profileTypeNames)
        {
            var list = new List<Type>();
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();


            foreach (Assembly assembly in assemblies)
            {
                // GetExportedTypes is not supported on dynamic assemblies and would throw.
                if (assembly.IsDynamic)
                {
                    continue;
                }

                foreach (Type t in assembly.GetExportedTypes())
                {
                    if (t.BaseType != typeof(OpenXRInteractionProfile))
                    {
                        continue;
                    }

                    if (profileTypeNames.Contains(t.FullName))
                    {
                        list.Add(t);
                    }
                }
            }

            return list;
        }
    }
}

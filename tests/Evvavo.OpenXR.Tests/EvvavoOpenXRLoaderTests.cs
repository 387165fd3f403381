/*
 * Drives the loader through XR Plug-in Management's settings as a player would, and reads the
 * results from what Debug writes to the console. Each test gets a fresh loader and manager, and
 * console output is captured from construction on. Dispose deinitialises the loader, so each test
 * ends with nothing active. The Initialize helper sets the platform and device name, creates
 * settings with the chosen profile types and MultiPass, and then runs loader selection. The tests
 * then compare log lines and subsystems.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.XR;
using UnityEngine.XR.Management;
using Xunit;

namespace Evvavo.OpenXR.Tests
{
    /// <summary>
    /// Listed, but derives from a profile rather than directly from OpenXRInteractionProfile.
    /// </summary>
    public class IndirectValveIndexProfile : ValveIndexControllerProfile
    {
        /// <summary>
        /// The log is searched for this name to show that this listed profile, which only inherits
        /// from another profile, is skipped.
        /// </summary>
        public override string Name => "indirectprofile";
    }

    /// <summary>
    /// Drives the loader as XR Plug-in Management does in a player, on the native plug-in stand-in.
    /// </summary>
    public class EvvavoOpenXRLoaderTests : IDisposable
    {
        /// <summary>
        /// Field initialisers run in order, so capture begins before the loader and manager exist
        /// and keeps anything their Awake or OnEnable writes.
        /// </summary>
        private readonly ConsoleLog _log = new ConsoleLog();
        private readonly EvvavoOpenXRLoader _loader = ScriptableObject.CreateInstance<EvvavoOpenXRLoader>();
        private readonly XRManagerSettings _manager = ScriptableObject.CreateInstance<XRManagerSettings>();

        [DllImport("OpenXRProvider")]
        private static extern void EndSession();

        public EvvavoOpenXRLoaderTests()
        {
            _manager.loaders.Add(_loader);
            // CreateInstance sends Awake, which makes this settings object the static Instance, so
            // XRGeneralSettings.Instance.Manager gives this test's manager.
            ScriptableObject.CreateInstance<XRGeneralSettings>().Manager = _manager;
        }

        public void Dispose()
        {
            // Stops and deinitialises whatever a test left active; when nothing is active it
            // returns at once.
            _manager.DeinitializeLoader();
            _log.Dispose();
        }

        private bool Initialize(RuntimePlatform platform, string deviceName, params Type[] profiles)
        {
            // Both values are static, so each call overrides what an earlier test or call set;
            // they are set before the settings lookup and initialisation below.
            Application.platform = platform;
            SystemInfo.deviceName = deviceName;
            var settings = ScriptableObject.CreateInstance<EvvavoOpenXRSettings>();
            EvvavoOpenXRPlatformSettings entry = settings.GetSettings(Platform.GetCurrentPlatform());
            entry.RenderMode = EvvavoOpenXRRenderMode.MultiPass;
            // ProfileTypeNames holds strings, so profiles are listed by their full type names.
            entry.ProfileTypeNames.AddRange(profiles.Select(profile => profile.FullName));
            _manager.InitializeLoaderSync();
            // A successful Initialize makes this loader, the manager's only one, the active
            // loader.
            return _manager.activeLoader == _loader;
        }

        [Fact]
        public void InitializeRegistersTheListedProfilesAndCreatesTheSubsystems()
        {
            Assert.True(Initialize(RuntimePlatform.LinuxPlayer, "Desktop", typeof(ValveIndexControllerProfile),
                typeof(KhronosSimpleControllerProfile), typeof(IndirectValveIndexProfile)));

            Assert.Contains("[Log] Loaded OpenXR library ./libopenxr_loader.so", _log.Text);
            Assert.Contains("[Log] Render mode MultiPass", _log.Text);
            Assert.Contains("Interaction profile valveindexcontrollerprofile (Valve Index Controller Profile): /interaction_profiles/valve/index_controller", _log.Text);
            Assert.Contains("valveindexcontrollerprofile component primarybutton: /input/a/click -> PrimaryButton (Bool)", _log.Text);
            // The characteristics are the flag sum HeldInHand 4 + TrackedDevice 32 + Controller 64
            // + Right 512 = 612.
            Assert.Contains("valveindexcontrollerprofile user path /user/hand/right (Oculus Touch Controller Right): characteristics 612", _log.Text);
            Assert.Contains("valveindexcontrollerprofile extension XR_VALVE_analog_threshold", _log.Text);
            Assert.Contains("Interaction profile khronossimplecontrollerprofile", _log.Text);
            // The indirect profile is listed but must not appear, and the unlisted Vive profile
            // must not appear either.
            Assert.DoesNotContain("indirectprofile", _log.Text);
            Assert.DoesNotContain("htcvivecontrollerprofile", _log.Text);
            Assert.NotNull(_loader.GetLoadedSubsystem<XRDisplaySubsystem>());
            Assert.NotNull(_loader.GetLoadedSubsystem<XRInputSubsystem>());
        }

        [Fact]
        public void InitializeFailsWithoutADeviceLibraryOrItsFile()
        {
            // An Android device with no library of its own fails first, then Windows fails because
            // its loader file is absent; both messages are searched in the same growing log.
            Assert.False(Initialize(RuntimePlatform.Android, "Galaxy S24"));
            Assert.Contains("[Error] This platform or device not supported!", _log.Text);

            Assert.False(Initialize(RuntimePlatform.WindowsPlayer, "Desktop"));
            Assert.Contains("[Error] OpenXR Library not found! Loader path: ./openxr_loader.dll", _log.Text);
            // A failed initialisation must leave no subsystems created.
            Assert.Null(_loader.GetLoadedSubsystem<XRDisplaySubsystem>());
            Assert.Null(_loader.GetLoadedSubsystem<XRInputSubsystem>());
        }

        [Fact]
        public void AndroidLibrariesFilterTheProfiles()
        {
            // On Android the device name picks the loader library, and that decides which listed
            // profiles are registered: the Quest gets the Oculus Touch profile but not the Pico
            // one.
            Assert.True(Initialize(RuntimePlatform.Android, "Meta Quest 3", typeof(OculusTouchControllerProfile),
                typeof(PicoInteractionControllerProfile)));
            Assert.Contains("Interaction profile oculustouchcontrollerprofile", _log.Text);
            Assert.DoesNotContain("picocontrollerprofile", _log.Text);
            _manager.DeinitializeLoader();
            // The log keeps growing, so the Pico run is checked only on text written after this
            // offset; otherwise the Quest run's Oculus line would fail the DoesNotContain below.
            int picoStart = _log.Text.Length;

            Assert.True(Initialize(RuntimePlatform.Android, "Pico Neo 3", typeof(OculusTouchControllerProfile),
                typeof(PicoInteractionControllerProfile)));
            string picoRun = _log.Text.Substring(picoStart);
            Assert.Contains("Loaded OpenXR library ./libpico_loader.so", picoRun);
            Assert.Contains("Interaction profile picocontrollerprofile", picoRun);
            Assert.DoesNotContain("oculustouchcontrollerprofile", picoRun);
        }

        [Fact]
        public void StartAndStopRunTheSubsystems()
        {
            Assert.True(Initialize(RuntimePlatform.LinuxPlayer, "Desktop"));

            // Starting must run both subsystems; stopping must halt them while leaving them
            // loaded, since running is still read on them.
            _manager.StartSubsystems();
            Assert.True(_loader.GetLoadedSubsystem<XRDisplaySubsystem>().running);
            Assert.True(_loader.GetLoadedSubsystem<XRInputSubsystem>().running);

            _manager.StopSubsystems();
            Assert.False(_loader.GetLoadedSubsystem<XRDisplaySubsystem>().running);
            Assert.False(_loader.GetLoadedSubsystem<XRInputSubsystem>().running);
        }

        [Fact]
        public void DeinitializeDestroysTheSubsystemsAndUnloadsTheLibrary()
        {
            Assert.True(Initialize(RuntimePlatform.LinuxPlayer, "Desktop"));

            _manager.DeinitializeLoader();

            Assert.Null(_loader.GetLoadedSubsystem<XRDisplaySubsystem>());
            Assert.Null(_loader.GetLoadedSubsystem<XRInputSubsystem>());
            Assert.Contains("[Log] Unloaded OpenXR library", _log.Text);
            // Initialising again after deinitialising must work on the same loader object and
            // recreate its subsystems.
            _manager.InitializeLoaderSync();
            Assert.Same(_loader, _manager.activeLoader);
            Assert.NotNull(_loader.GetLoadedSubsystem<XRDisplaySubsystem>());
        }

        [Fact]
        public void SessionEndDeinitializesTheLoaderOnALaterFrame()
        {
            Assert.True(Initialize(RuntimePlatform.LinuxPlayer, "Desktop"));
            // Session-end handling must survive a reinitialisation and a full garbage collection
            // with finalizers run before the session ends.
            _manager.DeinitializeLoader();
            _manager.InitializeLoaderSync();
            GC.Collect();
            GC.WaitForPendingFinalizers();

            EndSession();
            // The end is handled on a later frame, so the loader is still active right after
            // EndSession; two RunFrame calls must be enough to deinitialise it and destroy its
            // subsystems.
            Assert.Same(_loader, _manager.activeLoader);
            MonoBehaviour.RunFrame();
            MonoBehaviour.RunFrame();

            Assert.Null(_manager.activeLoader);
            Assert.Null(_loader.GetLoadedSubsystem<XRDisplaySubsystem>());
        }

        [Fact]
        public void NativeLogLevelsReachTheirEngineCalls()
        {
            // Set up first so that native messages from the calls below reach Debug at their
            // level: an error, a warning and a plain log.
            EvvavoOpenXRLogger.Initialize();

            EvvavoOpenXRProvider.LoadOpenXRLibrary("./no_such_loader.so");
            // Coming after the failed load, this unload has no library to unload and gives the
            // warning.
            EvvavoOpenXRProvider.UnloadOpenXRLibrary();
            EvvavoOpenXRProvider.SetRenderMode(EvvavoOpenXRRenderMode.SinglePass);

            Assert.Contains("[Error] Cannot load OpenXR library ./no_such_loader.so", _log.Text);
            Assert.Contains("[Warning] No OpenXR library is loaded", _log.Text);
            Assert.Contains("[Log] Render mode SinglePass", _log.Text);
        }
    }
}

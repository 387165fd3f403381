/*
 * Stores per-platform OpenXR settings in a ScriptableObject registered with XR Management under
 * SettingsKey. GetSettings looks up the entry for a platform and creates one when it is missing.
 * Instance returns the most recently enabled settings object.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using UnityEngine;
using UnityEngine.XR.Management;

namespace Evvavo.OpenXR
{
    [XRConfigurationData("Evvavo OpenXR", SettingsKey)]
    public class EvvavoOpenXRSettings : ScriptableObject
    {
        public const string SettingsKey = "com.evvavo.xr.openxr_settings";

        [SuppressMessage("ReSharper", "NotAccessedField.Local")]
        private static EvvavoOpenXRSettings _instance;

        public List<EvvavoOpenXRPlatformSettingsContainer> PlatformSettings;
        public static EvvavoOpenXRSettings _runtimeInstance;

        private void Awake()
        {
            _instance = this;
        }

        public EvvavoOpenXRPlatformSettings GetSettings(TargetPlatform platform)
        {
            if (PlatformSettings == null)
            {
                PlatformSettings = new List<EvvavoOpenXRPlatformSettingsContainer>();
            }

            // Find returns the first match, so a second entry for the same platform is never read.
            EvvavoOpenXRPlatformSettingsContainer platformSettings = PlatformSettings.Find(a => a.Target == platform);
            if (platformSettings != null)
            {
                return platformSettings.Settings;
            }

            // A missing platform gets a new settings object added to the list, named after the
            // enum value, for example Android.
            var container = new EvvavoOpenXRPlatformSettingsContainer()
            {
                Settings = CreateInstance<EvvavoOpenXRPlatformSettings>(),
                Target = platform
            };
            container.Settings.name = platform.ToString();

            PlatformSettings.Add(container);

            return container.Settings;
        }

        public static EvvavoOpenXRSettings Instance
        {
            get
            {
                var s = _runtimeInstance;
                // With no enabled instance, each call creates a new unsaved object, so settings
                // added through it are lost between calls.
                if (s == null)
                {
                    s = CreateInstance<EvvavoOpenXRSettings>();
                }

                return s;
            }
        }

        private void OnEnable()
        {
            _runtimeInstance = this;
        }
    }
}

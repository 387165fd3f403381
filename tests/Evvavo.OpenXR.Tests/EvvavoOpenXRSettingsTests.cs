/*
 * Tests for the OpenXR settings asset. They check that each target platform gets one named entry,
 * which is reused on later calls. They check that Instance yields a new object when none is set
 * and otherwise the settings created last. They also check that the class is registered for XR
 * configuration under its own key.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.XR.Management;
using Xunit;

namespace Evvavo.OpenXR.Tests
{
    public class EvvavoOpenXRSettingsTests
    {
        [Fact]
        public void GetSettingsCreatesANamedEntryOnceForEachPlatform()
        {
            var settings = ScriptableObject.CreateInstance<EvvavoOpenXRSettings>();

            EvvavoOpenXRPlatformSettings android = settings.GetSettings(TargetPlatform.Android);

            Assert.Equal("Android", android.name);
            Assert.Same(android, settings.GetSettings(TargetPlatform.Android));
            // A different platform gets a separate entry, so entries are kept per platform rather
            // than shared.
            Assert.NotSame(android, settings.GetSettings(TargetPlatform.Linux));
        }

        [Fact]
        public void InstanceIsTheSettingsEnabledLastElseAFreshObject()
        {
            // The runtime instance is static and shared across tests, so it is cleared to force
            // the fallback path.
            EvvavoOpenXRSettings._runtimeInstance = null;
            Assert.NotNull(EvvavoOpenXRSettings.Instance);

            // This first object is then superseded by the next one, showing that the newest
            // settings replace earlier ones.
            ScriptableObject.CreateInstance<EvvavoOpenXRSettings>();
            var last = ScriptableObject.CreateInstance<EvvavoOpenXRSettings>();
            Assert.Same(last, EvvavoOpenXRSettings.Instance);
        }

        [Fact]
        public void SettingsAreRegisteredUnderTheSettingsKey()
        {
            var registration = typeof(EvvavoOpenXRSettings).GetCustomAttribute<XRConfigurationDataAttribute>();

            // The attribute's build settings key must equal the class constant.
            Assert.Equal(EvvavoOpenXRSettings.SettingsKey, registration.buildSettingsKey);
        }
    }
}

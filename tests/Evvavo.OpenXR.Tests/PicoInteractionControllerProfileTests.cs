/*
 * Tests that a controller profile's interaction path is worked out from the engine's current
 * device name.
 */
using UnityEngine;
using Xunit;

namespace Evvavo.OpenXR.Tests
{
    public class PicoInteractionControllerProfileTests
    {
        [Fact]
        public void PathFollowsTheDeviceName()
        {
            var profile = new PicoInteractionControllerProfile();

            SystemInfo.deviceName = "PICO 4 Ultra";
            Assert.Equal("/interaction_profiles/bytedance/pico4_controller", profile.Path);

            // The same profile object is reused, so Path must be read again from the new device
            // name.
            SystemInfo.deviceName = "Pico Neo 3";
            Assert.Equal("/interaction_profiles/bytedance/pico_neo3_controller", profile.Path);
        }
    }
}

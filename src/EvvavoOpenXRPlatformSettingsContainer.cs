/*
 * Serializable pairing of a target platform with its settings asset.
 */
using System;

namespace Evvavo.OpenXR
{
    [Serializable]
    public class EvvavoOpenXRPlatformSettingsContainer
    {
        public TargetPlatform Target;
        public EvvavoOpenXRPlatformSettings Settings;
    }
}

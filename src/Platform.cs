/*
 * Maps Unity's running platform to the TargetPlatform that settings are looked up by; the editor
 * and the player map the same way.
 */
using UnityEngine;

namespace Evvavo.OpenXR
{
    public static class Platform
    {
        public static TargetPlatform GetCurrentPlatform()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.WindowsPlayer:
                case RuntimePlatform.WindowsEditor:
                    return TargetPlatform.Windows;

                case RuntimePlatform.Android:
                    return TargetPlatform.Android;

                case RuntimePlatform.LinuxPlayer:
                case RuntimePlatform.LinuxEditor:
                    return TargetPlatform.Linux;

                // Every other platform, macOS included, falls back to the Windows settings.
                default:
                    return TargetPlatform.Windows;
            }
        }
    }
}

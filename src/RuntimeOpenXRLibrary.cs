/*
 * Abstract base for a platform's OpenXR loader: platform, loader path, device-name matching,
 * optional profile include and exclude lists, and a manifest hook.
 */
using System;
using System.Collections.Generic;

namespace Evvavo.OpenXR
{
    public abstract class RuntimeOpenXRLibrary
    {
        public abstract TargetPlatform Platform { get; }
        public abstract bool UseDeviceNameDetection { get; }
        public abstract string LibraryPath { get; }
        public abstract string[] DeviceNames { get; }

        /// <summary>
        /// Get-only auto-properties with no initializer, so both are null unless overridden.
        /// </summary>
        public virtual List<Type> ValidInteractionProfiles { get; }
        public virtual List<Type> ExcludeInteractionProfiles { get; }
        
        public virtual void OnPostProcessManifest(AndroidManifest manifest)
        {
        }
    }
}

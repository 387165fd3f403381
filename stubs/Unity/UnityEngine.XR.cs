// Stand-in for the Unity engine's XR input types and its display and input subsystems: a plain
// replacement that lets the plug-in run outside the engine. The subsystem descriptors come, as in
// the engine, from the UnitySubsystemsManifest.json that lies beside the native plug-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine.XR
{
    /// <summary>
    /// These values cross into native code.
    /// </summary>
    [Flags]
    public enum InputDeviceCharacteristics : uint
    {
        HeldInHand = 4,
        TrackedDevice = 32,
        Controller = 64,
        Left = 256,
        Right = 512
    }

    public class InputFeatureUsage
    {
        public readonly string name;

        public InputFeatureUsage(string name)
        {
            this.name = name;
        }
    }

    public static class CommonUsages
    {
        public static readonly InputFeatureUsage primaryButton = new InputFeatureUsage("PrimaryButton");
        public static readonly InputFeatureUsage secondaryButton = new InputFeatureUsage("SecondaryButton");
        public static readonly InputFeatureUsage menuButton = new InputFeatureUsage("MenuButton");
        public static readonly InputFeatureUsage grip = new InputFeatureUsage("Grip");
        public static readonly InputFeatureUsage trigger = new InputFeatureUsage("Trigger");
        public static readonly InputFeatureUsage triggerButton = new InputFeatureUsage("TriggerButton");
        public static readonly InputFeatureUsage primary2DAxis = new InputFeatureUsage("Primary2DAxis");
        public static readonly InputFeatureUsage primary2DAxisClick = new InputFeatureUsage("Primary2DAxisClick");
        public static readonly InputFeatureUsage primary2DAxisTouch = new InputFeatureUsage("Primary2DAxisTouch");
        public static readonly InputFeatureUsage secondary2DAxis = new InputFeatureUsage("Secondary2DAxis");
        public static readonly InputFeatureUsage secondary2DAxisClick = new InputFeatureUsage("Secondary2DAxisClick");
        public static readonly InputFeatureUsage secondary2DAxisTouch = new InputFeatureUsage("Secondary2DAxisTouch");
        public static readonly InputFeatureUsage devicePosition = new InputFeatureUsage("DevicePosition");
    }

    public abstract class IntegratedSubsystem
    {
        public bool running { get; private set; }

        /// <summary>
        /// Start and Stop here only flip running; in the engine they reach the provider's native
        /// subsystem.
        /// </summary>
        public void Start()
        {
            running = true;
        }

        public void Stop()
        {
            running = false;
        }

        /// <summary>
        /// Destroy here only clears running, while in the engine it also releases the native
        /// subsystem.
        /// </summary>
        public void Destroy()
        {
            running = false;
        }
    }

    public class XRDisplaySubsystem : IntegratedSubsystem
    {
    }

    public class XRInputSubsystem : IntegratedSubsystem
    {
    }

    public abstract class IntegratedSubsystemDescriptor
    {
        public string id { get; internal set; }
    }

    public abstract class IntegratedSubsystemDescriptor<TSubsystem> : IntegratedSubsystemDescriptor
        where TSubsystem : IntegratedSubsystem, new()
    {
        public TSubsystem Create()
        {
            // Create here only constructs a managed object; in the engine the subsystem comes from
            // the native provider registered under the descriptor's id.
            return new TSubsystem();
        }
    }

    public class XRDisplaySubsystemDescriptor : IntegratedSubsystemDescriptor<XRDisplaySubsystem>
    {
    }

    public class XRInputSubsystemDescriptor : IntegratedSubsystemDescriptor<XRInputSubsystem>
    {
    }

    internal static class SubsystemManifest
    {
        private static readonly Dictionary<Type, string> _lists = new Dictionary<Type, string>
        {
            [typeof(XRDisplaySubsystemDescriptor)] = "displays",
            [typeof(XRInputSubsystemDescriptor)] = "inputs"
        };

        /// <summary>
        /// Fills the list with one descriptor per entry of the descriptor type's list in the
        /// manifest beside the native plug-in; with no manifest the list stays empty.
        /// </summary>
        internal static void GetDescriptors<TDescriptor>(List<TDescriptor> descriptors)
            where TDescriptor : IntegratedSubsystemDescriptor, new()
        {
            descriptors.Clear();
            string path = Path.Combine(AppContext.BaseDirectory, "UnitySubsystemsManifest.json");
            if (!File.Exists(path))
            {
                return;
            }

            using JsonDocument manifest = JsonDocument.Parse(File.ReadAllText(path));
            if (manifest.RootElement.TryGetProperty(_lists[typeof(TDescriptor)], out JsonElement entries))
            {
                foreach (JsonElement entry in entries.EnumerateArray())
                {
                    descriptors.Add(new TDescriptor { id = entry.GetProperty("id").GetString() });
                }
            }
        }
    }
}

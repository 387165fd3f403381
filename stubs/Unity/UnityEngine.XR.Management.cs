// Stand-in for Unity's XR Plug-in Management: a plain replacement that creates, starts, stops and
// tears down loaders the way the package drives them in a player.
using System;
using System.Collections.Generic;
using UnityEngine.XR;

namespace UnityEngine.XR.Management
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class XRConfigurationDataAttribute : Attribute
    {
        public XRConfigurationDataAttribute(string displayName, string buildSettingsKey)
        {
            this.buildSettingsKey = buildSettingsKey;
        }

        public string buildSettingsKey { get; }
    }

    public abstract class XRLoader : ScriptableObject
    {
        public virtual bool Initialize()
        {
            return true;
        }

        public virtual bool Start()
        {
            return true;
        }

        public virtual bool Stop()
        {
            return true;
        }

        public virtual bool Deinitialize()
        {
            return true;
        }

        public abstract T GetLoadedSubsystem<T>() where T : IntegratedSubsystem;
    }

    /// <summary>
    /// Keeps one subsystem per type for the loader that derives from it.
    /// </summary>
    public abstract class XRLoaderHelper : XRLoader
    {
        private readonly Dictionary<Type, IntegratedSubsystem> _subsystems = new Dictionary<Type, IntegratedSubsystem>();

        public override T GetLoadedSubsystem<T>()
        {
            return _subsystems.TryGetValue(typeof(T), out IntegratedSubsystem subsystem) ? (T) subsystem : null;
        }

        /// <summary>
        /// Fills the descriptor list as the engine knows it, and creates the subsystem of the
        /// descriptor with that id; none is created when no descriptor has it.
        /// </summary>
        protected void CreateSubsystem<TDescriptor, TSubsystem>(List<TDescriptor> descriptors, string id)
            where TDescriptor : IntegratedSubsystemDescriptor<TSubsystem>, new()
            where TSubsystem : IntegratedSubsystem, new()
        {
            SubsystemManifest.GetDescriptors(descriptors);
            TDescriptor descriptor = descriptors.Find(d => d.id == id);
            if (descriptor != null)
            {
                _subsystems[typeof(TSubsystem)] = descriptor.Create();
            }
        }

        protected void StartSubsystem<T>() where T : IntegratedSubsystem
        {
            GetLoadedSubsystem<T>()?.Start();
        }

        protected void StopSubsystem<T>() where T : IntegratedSubsystem
        {
            GetLoadedSubsystem<T>()?.Stop();
        }

        protected void DestroySubsystem<T>() where T : IntegratedSubsystem
        {
            GetLoadedSubsystem<T>()?.Destroy();
            _subsystems.Remove(typeof(T));
        }
    }

    public class XRManagerSettings : ScriptableObject
    {
        public List<XRLoader> loaders { get; } = new List<XRLoader>();
        public XRLoader activeLoader { get; private set; }

        /// <summary>
        /// The first loader whose Initialize returns true becomes the active one.
        /// </summary>
        public void InitializeLoaderSync()
        {
            foreach (XRLoader loader in loaders)
            {
                if (loader.Initialize())
                {
                    activeLoader = loader;
                    return;
                }
            }
        }

        public void StartSubsystems()
        {
            activeLoader?.Start();
        }

        public void StopSubsystems()
        {
            activeLoader?.Stop();
        }

        /// <summary>
        /// Stops and deinitialises the active loader, and leaves none active.
        /// </summary>
        public void DeinitializeLoader()
        {
            if (activeLoader == null)
            {
                return;
            }

            activeLoader.Stop();
            activeLoader.Deinitialize();
            activeLoader = null;
        }
    }

    public class XRGeneralSettings : ScriptableObject
    {
        public static XRGeneralSettings Instance { get; private set; }

        public XRManagerSettings Manager { get; set; }

        private void Awake()
        {
            Instance = this;
        }
    }
}

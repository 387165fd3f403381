// Stand-in for the attribute that IL2CPP reads on native callbacks and for the Unity editor's
// Android build hook: a plain replacement that lets the plug-in compile and run outside the engine.
using System;

namespace AOT
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}

namespace UnityEditor.Android
{
    /// <summary>
    /// The editor calls each implementation after it generates the Android Gradle project, with
    /// that project's path.
    /// </summary>
    public interface IPostGenerateGradleAndroidProject
    {
        int callbackOrder { get; }

        void OnPostGenerateGradleAndroidProject(string path);
    }
}

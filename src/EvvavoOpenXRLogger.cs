/*
 * Forwards log messages from the native plugin to the Unity console, mapping the plugin's integer
 * level onto Debug.Log, Debug.LogWarning or Debug.LogError.
 */
using System.Runtime.InteropServices;
using AOT;
using UnityEngine;

namespace Evvavo.OpenXR
{
    public static class EvvavoOpenXRLogger
    {
        public enum Level
        {
            LogInfo = 0,
            LogWarning,
            LogError,
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void LogDelegate(int level, string str);

        /// <summary>
        /// The static field keeps the delegate alive while native code holds a pointer to it.
        /// </summary>
        private static readonly LogDelegate _logCallback = LogCallback;

        public static void Initialize()
        {
            EvvavoOpenXRProvider.SetLogger(Marshal.GetFunctionPointerForDelegate(_logCallback));
        }

        [MonoPInvokeCallback(typeof(LogDelegate))]
        private static void LogCallback(int level, string msg)
        {
            if (level == (int) Level.LogInfo)
            {
                Debug.Log(msg);
                return;
            }

            if (level == (int) Level.LogWarning)
            {
                Debug.LogWarning(msg);
                return;
            }

            // A level outside 0 to 2 fails every check, so its message is dropped.
            if (level == (int) Level.LogError)
            {
                Debug.LogError(msg);
            }
        }
    }
}

/*
 * Keeps a hidden, persistent GameObject whose component can deinitialize the active XR loader on
 * request. StopRuntime only raises a flag; Update or LateUpdate picks it up and starts a coroutine
 * that waits one frame before calling DeinitializeLoader.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.XR.Management;

namespace Evvavo.OpenXR
{
    public class EvvavoOpenXRRuntime : MonoBehaviour
    {
        private static EvvavoOpenXRRuntime _instance;
        private bool _stopCalled;

        public static void Initialize()
        {
            // Repeated Initialize calls reuse the existing object.
            if (_instance)
            {
                return;
            }

            var go = new GameObject("~oxrestarter");
            // Hidden, not saved, and marked DontDestroyOnLoad, so it survives scene loads.
            go.hideFlags = HideFlags.HideAndDontSave;
            DontDestroyOnLoad(go);

            _instance = go.AddComponent<EvvavoOpenXRRuntime>();
        }

        public static void Deinitialize()
        {
            Destroy(_instance.gameObject);
        }

        public static void StopRuntime()
        {
            _instance._stopCalled = true;
        }

        private void Update()
        {
            if (_stopCalled)
            {
                StopCurrentRuntime();
                _stopCalled = false;
            }
        }
        /// <summary>
        /// Checking again in LateUpdate catches a flag set after this frame's Update has already
        /// run.
        /// </summary>
        private void LateUpdate()
        {
            Update();
        }

        public void StopCurrentRuntime()
        {
            StartCoroutine(StopCurrentXRRuntime());
        }

        private IEnumerator StopCurrentXRRuntime()
        {
            // Defers the teardown to the next frame instead of running it inside the Update that
            // saw the flag.
            yield return null;

            XRGeneralSettings.Instance.Manager.DeinitializeLoader();
        }
    }
}

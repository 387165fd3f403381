/*
 * ScriptableObject asset holding a render mode and a list of profile type names stored as strings.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Evvavo.OpenXR
{
    public class EvvavoOpenXRPlatformSettings : ScriptableObject
    {
        public EvvavoOpenXRRenderMode RenderMode;
        public List<string> ProfileTypeNames = new List<string>();
    }
}

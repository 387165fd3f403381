using System.IO;
using UnityEditor.Android;

namespace Evvavo.OpenXR
{
    /// <summary>
    /// The editor calls this after it generates the Android Gradle project: every loader's changes
    /// are made to that project's manifest.
    /// </summary>
    public class EvvavoOpenXRAndroidBuildProcessor : IPostGenerateGradleAndroidProject
    {
        public int callbackOrder => 0;

        public void OnPostGenerateGradleAndroidProject(string path)
        {
            var manifest = new AndroidManifest(Path.Combine(path, "src", "main", "AndroidManifest.xml"));
            RuntimeOpenXRLibraries.PostProcessManifest(manifest);
            manifest.Save();
        }
    }
}

/*
 * Runs the Android build hook twice on a small Gradle project manifest that has two activities. It
 * checks that only the MAIN activity's intent filter gains the VR category, and only once despite
 * the second run. It also checks that the application gains a pvr.app.type meta-data element with
 * the value vr.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Evvavo.OpenXR.Tests
{
    public class EvvavoOpenXRAndroidBuildProcessorTests
    {
        private static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";

        [Fact]
        public void GradleProjectManifestGetsTheVRCategoryOnceAndThePicoAppType()
        {
            // Each run gets its own temporary folder, laid out as a Gradle project with the
            // manifest under src/main.
            string project = Directory.CreateTempSubdirectory().FullName;
            string manifestPath = Path.Combine(project, "src", "main", "AndroidManifest.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(manifestPath));
            File.WriteAllText(manifestPath,
                "<manifest xmlns:android=\"http://schemas.android.com/apk/res/android\" package=\"com.example.game\">" +
                "<application><activity android:name=\"Share\"><intent-filter><action android:name=\"android.intent.action.SEND\" /></intent-filter></activity>" +
                "<activity android:name=\"Player\"><intent-filter><action android:name=\"android.intent.action.MAIN\" />" +
                "<category android:name=\"android.intent.category.LAUNCHER\" /></intent-filter></activity></application></manifest>");
            var hook = new EvvavoOpenXRAndroidBuildProcessor();

            // A second run must add nothing twice: the launcher filter must still hold exactly two
            // categories afterwards.
            hook.OnPostGenerateGradleAndroidProject(project);
            hook.OnPostGenerateGradleAndroidProject(project);

            XDocument manifest = XDocument.Load(manifestPath);
            // Descendants keeps document order, so index 0 is the SEND filter of the Share
            // activity and index 1 is the launcher's.
            XElement[] filters = manifest.Descendants("intent-filter").ToArray();
            string[] launcherCategories = filters[1].Elements("category").Select(c => (string) c.Attribute(Android + "name")).ToArray();
            Assert.Equal(new[] {"android.intent.category.LAUNCHER", "com.oculus.intent.category.VR"}, launcherCategories);
            Assert.Empty(filters[0].Elements("category"));
            XElement appType = manifest.Root.Element("application").Element("meta-data");
            Assert.Equal("pvr.app.type", (string) appType.Attribute(Android + "name"));
            Assert.Equal("vr", (string) appType.Attribute(Android + "value"));
        }
    }
}

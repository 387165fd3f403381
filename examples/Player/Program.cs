// The host's part, for trying the plug-in here: it plays XR Plug-in Management in a player on the
// given platform and device, or, with --gradle, the editor's Android build step.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Evvavo.OpenXR;
using UnityEngine;
using UnityEngine.XR;
using UnityEngine.XR.Management;

if (args.Length == 2 && args[0] == "--gradle")
{
    new EvvavoOpenXRAndroidBuildProcessor().OnPostGenerateGradleAndroidProject(args[1]);
    Console.WriteLine(File.ReadAllText(Path.Combine(args[1], "src", "main", "AndroidManifest.xml")));
    return 0;
}

if (args.Length < 3)
{
    Console.Error.WriteLine("usage: Player PLATFORM DEVICE-NAME RENDER-MODE [PROFILE-TYPE...] | --gradle GRADLE-PROJECT");
    return 2;
}

// A player runs from its own folder, where the native plug-in and the OpenXR loader lie.
Directory.SetCurrentDirectory(AppContext.BaseDirectory);
Application.platform = Enum.Parse<RuntimePlatform>(args[0]);
SystemInfo.deviceName = args[1];

var settings = ScriptableObject.CreateInstance<EvvavoOpenXRSettings>();
EvvavoOpenXRPlatformSettings platformSettings = settings.GetSettings(Platform.GetCurrentPlatform());
platformSettings.RenderMode = Enum.Parse<EvvavoOpenXRRenderMode>(args[2]);
platformSettings.ProfileTypeNames.AddRange(args.Skip(3));

var loader = ScriptableObject.CreateInstance<EvvavoOpenXRLoader>();
var manager = ScriptableObject.CreateInstance<XRManagerSettings>();
manager.loaders.Add(loader);
ScriptableObject.CreateInstance<XRGeneralSettings>().Manager = manager;

manager.InitializeLoaderSync();
Console.WriteLine($"Loader initialised: {manager.activeLoader == loader}");
if (manager.activeLoader != loader)
{
    return 1;
}

manager.StartSubsystems();
Console.WriteLine($"Display running: {loader.GetLoadedSubsystem<XRDisplaySubsystem>().running}, input running: {loader.GetLoadedSubsystem<XRInputSubsystem>().running}");
for (int frame = 0; frame < 3; frame++)
{
    MonoBehaviour.RunFrame();
}

Console.WriteLine("The headset ends its session");
EndSession();
int frames = 0;
while (manager.activeLoader != null && frames < 10)
{
    MonoBehaviour.RunFrame();
    frames++;
}

Console.WriteLine($"Active loader after {frames} frames: {manager.activeLoader?.ToString() ?? "none"}; display subsystem: {loader.GetLoadedSubsystem<XRDisplaySubsystem>()?.ToString() ?? "destroyed"}");
return 0;

[DllImport("OpenXRProvider")]
static extern void EndSession();

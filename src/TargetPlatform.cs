/*
 * Platforms that the per-platform OpenXR settings are keyed by.
 */
namespace Evvavo.OpenXR
{
    public enum TargetPlatform
    {
        Windows,
        Linux,
        Android,
    }
}

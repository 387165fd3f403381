/*
 * Stereo rendering modes that Initialize passes to the native plugin.
 */
namespace Evvavo.OpenXR
{
    public enum EvvavoOpenXRRenderMode
    {
        SinglePass,
        MultiPass
    }
}

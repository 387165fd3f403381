/*
 * Abstract contract that every controller profile fills: identifying names, the OpenXR profile
 * path, hand user paths, input bindings and required extension names.
 */
namespace Evvavo.OpenXR
{
    public abstract class OpenXRInteractionProfile
    {
        public abstract string Name { get; }
        public abstract string LocalizedName { get; }
        public abstract string Path { get; }
        public abstract UserPath[] UserPaths { get; }
        public abstract ComponentPath[] ComponentPaths { get; }
        
        public abstract string[] Extensions { get; }
    }
}

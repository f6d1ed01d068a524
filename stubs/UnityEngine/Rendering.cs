// Stand-in for Unity's rendering types: the Sprite (with its Rect) and Material assets, Light, Renderer/SkinnedMeshRenderer, RenderSettings
// and QualitySettings. Nothing is drawn; they keep what the game sets.
using System;

namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;
    }

    // A blank placeholder file has no pixels, so its rect is empty.
    public class Sprite : Object
    {
        public Rect rect;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        [NonSerialized] Material[] instances;
        // As Unity's: the renderer's own copy of its material, made on first use.
        public Material[] materials => instances ??= new[] { new Material { name = "Default-Material (Instance)" } };
    }

    public class SkinnedMeshRenderer : Renderer { }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public static class QualitySettings
    {
        public static float shadowDistance = 150;
    }
}

// Plain stand-in for the Unity engine's rendering (renderers, Sprite, Material, textures, ParticleSystem, Gizmos,
// GUI, SortingGroup), written for this project. These hold their values; nothing is drawn.

namespace UnityEngine
{
    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = texture.name };
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }

        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Mesh : Object { }

    public class Material : Object
    {
        public Vector2 mainTextureOffset { get; set; }
    }

    public class Renderer : Component
    {
        Material assigned;
        Material ownInstance;

        public bool enabled { get; set; } = true;

        public int sortingOrder { get; set; }

        /// <summary>
        /// Reading gives this renderer its own copy of the assigned material the first time (named
        /// "... (Instance)"), so changes through it reach no other renderer.
        /// </summary>
        public Material material
        {
            get
            {
                if (assigned != null && !ReferenceEquals(assigned, ownInstance))
                {
                    // Only the name and mainTextureOffset are copied here, whereas Unity's
                    // material getter duplicates the whole material, shader and every property
                    // included.
                    ownInstance = new Material { name = assigned.name + " (Instance)", mainTextureOffset = assigned.mainTextureOffset };
                    assigned = ownInstance;
                }
                return assigned;
            }
            set { assigned = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class ParticleSystem : Component
    {
        // Particles are not simulated or drawn here.
        public void Play() { }

        public void Stop() { }

        public void Simulate(float t, bool withChildren, bool restart) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawWireSphere(Vector3 center, float radius) { }

        public static void DrawWireCube(Vector3 center, Vector3 size) { }

        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
    }

    /// <summary>
    /// Only UpperLeft is defined here, unlike Unity, whose TextAnchor has nine values from
    /// UpperLeft to LowerRight.
    /// </summary>
    public enum TextAnchor
    {
        UpperLeft = 0
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }

        public int fontSize { get; set; }

        public GUIStyleState normal { get; } = new GUIStyleState();
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { }
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public int sortingOrder { get; set; }
    }
}

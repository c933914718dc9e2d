/*
 * Scrolls a mesh's main texture sideways every frame to make a parallax layer, and applies its
 * sorting order once at start.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
    const string mainTextureProperty = "_MainTex";
    public MeshRenderer Renderer;
    public float XSpeed;
    public float YSpeed;
    const float yOffset = -0.1f;
    public int SortingOrder;

    Vector2 currentOffset;

    void Start()
    {
        Renderer.sortingOrder = SortingOrder;
        currentOffset = new Vector2(0, Renderer.material.mainTextureOffset.y);
    }

    void Update()
    {
        // The modulo keeps x between -1 and 1, e.g. 0.95 plus 0.1 wraps to 0.05, while y is pinned
        // to yOffset every frame.
        currentOffset = new Vector2((currentOffset.x + XSpeed * Time.deltaTime) % 1, yOffset);
        Renderer.material.mainTextureOffset = currentOffset;
    }

    public void Reset()
    {
        XSpeed = 0;
        currentOffset = new Vector2(0, Renderer.material.mainTextureOffset.y);
    }
}

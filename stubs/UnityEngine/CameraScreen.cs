// Plain stand-in for the Unity engine's Camera, Screen, Resolution and Display, written for this project.
// Cameras are orthographic, unrotated, and map screen pixels to world units through Screen.width/height.

namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }

        public int height { get; set; }
    }

    public static class Screen
    {
        /// <summary>Screen width in pixels (1920).</summary>
        public static int width { get; } = 1920;

        /// <summary>Screen height in pixels (1080).</summary>
        public static int height { get; } = 1080;

        public static bool fullScreen { get; } = true;

        /// <summary>The one resolution this screen offers: its current size.</summary>
        public static Resolution[] resolutions
        {
            get { return new Resolution[] { new Resolution { width = width, height = height } }; }
        }
    }

    public class Display
    {
        public static Display[] displays { get; } = new Display[] { new Display() };

        /// <summary>The monitor's own size in pixels: the one screen's.</summary>
        public int systemWidth { get { return Screen.width; } }
        public int systemHeight { get { return Screen.height; } }

        // Display 0 is always on; there is no other monitor to switch on.
        public void Activate(int width, int height, int refreshRate) { }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (camera.enabled && camera.CompareTag("MainCamera")) return camera;
                }
                return null;
            }
        }

        /// <summary>Half the view's height in world units.</summary>
        public float orthographicSize { get; set; } = 5f;

        public float fieldOfView { get; set; } = 60f;

        /// <summary>The part of the screen drawn into, in viewport units (0..1).</summary>
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public int pixelWidth { get { return (int)(Screen.width * rect.width); } }

        public int pixelHeight { get { return (int)(Screen.height * rect.height); } }

        public float aspect { get { return (float)pixelWidth / pixelHeight; } }

        /// <summary>Screen pixels to world units; z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float u = (position.x - rect.x * Screen.width) / pixelWidth;
            float v = (position.y - rect.y * Screen.height) / pixelHeight;
            Vector3 eye = transform.position;
            return new Vector3(
                eye.x + (u * 2f - 1f) * orthographicSize * aspect,
                eye.y + (v * 2f - 1f) * orthographicSize,
                eye.z + position.z);
        }

        /// <summary>World units to viewport units: (0,0) bottom left and (1,1) top right of the view.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(
                (position.x - eye.x) / (orthographicSize * aspect) / 2f + 0.5f,
                (position.y - eye.y) / orthographicSize / 2f + 0.5f,
                position.z - eye.z);
        }
    }
}

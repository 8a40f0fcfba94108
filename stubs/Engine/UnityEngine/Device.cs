// Stand-in for Unity's device and application services: Screen, Input, Time, Application, Debug,
// the orthographic Camera (its Render is the plain renderer stand-in: it draws nothing but the
// background colour) and Physics.Raycast against box colliders.
namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// In Unity these are read-only, but here the host sets them.
        /// </summary>
        public static int width, height;
        public static Resolution currentResolution;
    }

    /// <summary>The host sets mousePosition, touching and key before a frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool touching;
        public static KeyCode key;
        static bool down, up, held;

        internal static void NextFrame()
        {
            down = touching && !held;
            up = !touching && held;
            held = touching;
        }

        public static bool GetKeyDown(KeyCode code) => code == key;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        /// <summary>
        /// Only button 0, the touch, is tracked. Unity also reports mouse buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Application
    {
        /// <summary>
        /// Fixed to English here, whereas Unity reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static void Quit() => Player.quit = true;
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Color backgroundColor;
        public RenderTexture targetTexture;

        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);

        /// <summary>
        /// This assumes an orthographic, unrotated camera, whereas Unity also handles perspective
        /// and rotation.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 viewport = ScreenToViewportPoint(position), at = transform.position;
            float halfHeight = orthographicSize, halfWidth = orthographicSize * Screen.width / Screen.height;
            return new Vector3(at.x + (viewport.x * 2 - 1) * halfWidth, at.y + (viewport.y * 2 - 1) * halfHeight, at.z + position.z);
        }

        public Ray ScreenPointToRay(Vector3 position) => new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), new Vector3(0, 0, 1));

        public void Render()
        {
            if (targetTexture != null) Array.Fill(targetTexture.pixels, backgroundColor);
        }
    }

    public class Collider : Component { }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        /// <summary>The nearest box of an active object that the ray passes within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                Vector3 center = box.transform.position, half = Vector3.Scale(box.size, box.transform.lossyScale) * 0.5f;
                float near = 0, far = hitInfo.distance;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    float origin = ray.origin[axis], direction = ray.direction[axis];
                    float low = center[axis] - MathF.Abs(half[axis]), high = center[axis] + MathF.Abs(half[axis]);
                    if (direction == 0)
                    {
                        if (origin < low || origin > high) near = float.MaxValue;
                        continue;
                    }
                    float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
                    near = MathF.Max(near, MathF.Min(t1, t2));
                    far = MathF.Min(far, MathF.Max(t1, t2));
                }
                // A ray starting inside a box hits it here at distance 0, unlike Unity, whose
                // raycasts do not detect colliders that contain the ray's origin.
                if (near <= far && (hitInfo.collider == null || near < hitInfo.distance)) hitInfo = new RaycastHit { collider = box, distance = near };
            }
            return hitInfo.collider != null;
        }
    }
}

// Stand-in for Unity's camera, renderer, physics and sound parts (UnityEngine): nothing is drawn or heard here.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// This always works as an orthographic camera looking along z and ignores rotation.
        /// Unity's also handles perspective cameras.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 cameraPosition = transform.position;
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            return new Vector3(
                cameraPosition.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                cameraPosition.y + (position.y - Screen.height / 2f) * unitsPerPixel,
                cameraPosition.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 cameraPosition = transform.position;
            float pixelsPerUnit = Screen.height / (2f * orthographicSize);
            return new Vector3(
                (position.x - cameraPosition.x) * pixelsPerUnit + Screen.width / 2f,
                (position.y - cameraPosition.y) * pixelsPerUnit + Screen.height / 2f,
                position.z - cameraPosition.z);
        }
    }

    // A blank placeholder of 1 x 1 world unit, named by its resource path.
    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;

        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                float size = sprite is null ? 0f : 1f;
                return new Bounds { size = new Vector3(size * Mathf.Abs(scale.x), size * Mathf.Abs(scale.y), 0f) };
            }
        }
    }

    public class BoxCollider : Behaviour
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    // Records the clip played.
    public class Animation : Behaviour
    {
        internal string playedClip;

        /// <summary>
        /// This returns nothing and animates nothing, while Unity's returns whether the clip could
        /// be played.
        /// </summary>
        public void Play(string animation)
        {
            playedClip = animation;
        }
    }

    // The sound device's stand-in: each clip played is logged.
    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Debug.Log("sound " + clip.name);
        }
    }

    // The renderer's stand-in: a capture is a blank texture.
    public static class ScreenCapture
    {
        public static Texture2D CaptureScreenshotAsTexture()
        {
            return new Texture2D { name = "Screenshot" };
        }
    }
}

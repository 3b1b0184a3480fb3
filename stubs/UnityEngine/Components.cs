// Stand-in for the Unity engine's components and assets that the game uses: camera, sprites, sound, canvas,
// 2D collider and the 2D point raycast. Nothing is drawn or played; sounds print their clip's name.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => Engine.findAll<Camera>().FirstOrDefault();

        private float halfWidth => orthographicSize * Screen.width / Screen.height;

        /// <summary>Screen pixels (origin bottom left) to world units, for an orthographic camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 camera = transform.position;
            return new Vector3(camera.x + (position.x / Screen.width * 2 - 1) * halfWidth,
                camera.y + (position.y / Screen.height * 2 - 1) * orthographicSize, camera.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 camera = transform.position;
            return new Vector3(((position.x - camera.x) / halfWidth + 1) / 2 * Screen.width,
                ((position.y - camera.y) / orthographicSize + 1) / 2 * Screen.height, position.z - camera.z);
        }
    }

    /// <summary>A blank placeholder image with a size in world units.</summary>
    public class Sprite : Object
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;

        public Bounds bounds
        {
            get
            {
                Vector2 size = sprite == null ? Vector2.zero : sprite.size;
                return new Bounds { size = Vector3.Scale(size, transform.lossyScale) };
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() => Debug.Log("[Audio] play " + clip?.name);
    }

    public class Canvas : Behaviour
    {
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public BoxCollider2D collider;

        public Transform transform => collider?.transform;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>With a zero direction: the active collider whose world rectangle holds the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (BoxCollider2D box in Engine.findAll<BoxCollider2D>().Where(b => b.enabled))
            {
                Vector3 center = box.transform.position;
                Vector3 size = Vector3.Scale(box.size, box.transform.lossyScale);
                if (System.Math.Abs(origin.x - center.x) <= System.Math.Abs(size.x) / 2 &&
                    System.Math.Abs(origin.y - center.y) <= System.Math.Abs(size.y) / 2)
                    return new RaycastHit2D { collider = box };
            }
            return new RaycastHit2D();
        }
    }
}

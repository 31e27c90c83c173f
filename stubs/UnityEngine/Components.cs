// Stands in for the Unity engine: components that hold data and render or play nothing.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        public void Play() { }
        public void Stop() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class Camera : Component { }

    public class Canvas : Component { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        /// <summary>Sets the position at once; z is kept.</summary>
        public void MovePosition(Vector2 position) => transform.position = new Vector3(position.x, position.y, transform.position.z);
    }

    public class Collider2D : Component { }

    public class BoxCollider2D : Collider2D { }

    public class Collision2D
    {
        public GameObject gameObject;
    }
}

// Stand-in for the Unity engine's components (UnityEngine): camera, 2D colliders and bodies, renderers,
// particles, sound and animator. There is no physics simulation or rendering: each keeps the state
// that the scripts set, for the start to report.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		// An orthographic camera: the screen spans 2 * orthographicSize in height about its position.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float height = orthographicSize, width = height * Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x / Screen.width * 2 - 1) * width, c.y + (position.y / Screen.height * 2 - 1) * height, c.z + position.z);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class CircleCollider2D : Collider2D
	{
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		// A ray of no direction hits the smallest active box collider that holds the point.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			RaycastHit2D hit = new RaycastHit2D();
			float smallest = float.MaxValue;
			foreach (BoxCollider2D box in Engine.active.SelectMany(g => g.components.OfType<BoxCollider2D>()))
			{
				Transform t = box.transform;
				float width = box.size.x * t.localScale.x, height = box.size.y * t.localScale.y;
				if (box.enabled && System.Math.Abs(origin.x - t.position.x) <= width / 2 && System.Math.Abs(origin.y - t.position.y) <= height / 2 && width * height < smallest)
				{
					smallest = width * height;
					hit.collider = box;
				}
			}
			return hit;
		}
	}

	// Forces change the velocity at once (a mass of 1); nothing moves the body by itself.
	public class Rigidbody2D : Component
	{
		public float gravityScale = 1;
		public Vector2 velocity;
		public void Sleep() => velocity = Vector2.zero;
		public void AddForceAtPosition(Vector2 force, Vector2 position) => velocity += force;
	}

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Sprite : Object
	{
		public Bounds bounds = new Bounds(Vector3.zero, new Vector3(1, 1, 0));
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, isPlaying;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
	}
}

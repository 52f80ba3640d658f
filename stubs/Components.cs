// Stand-in for Unity, written from what src/ calls: renderers, sound, animation, 2D colliders,
// the camera and TextMeshPro text. Nothing is drawn or heard; each keeps the state the scripts
// set and read.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class TextAsset : Object
	{
		public byte[] bytes;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool isPlaying;

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	// the host fires an animation's events; Play keeps the clip's name
	public class Animation : Behaviour
	{
		public string playing;

		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}
	}

	public class Collider2D : Behaviour
	{
		// a box of size around its transform's position
		public Vector2 size = new Vector2(1f, 1f);

		public bool OverlapPoint(Vector2 point)
		{
			Vector3 _c = transform.position;
			return enabled && gameObject.activeInHierarchy && System.Math.Abs(point.x - _c.x) <= size.x / 2f && System.Math.Abs(point.y - _c.y) <= size.y / 2f;
		}
	}

	public class BoxCollider2D : Collider2D { }

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics2D
	{
		// every collider at origin; the direction is not followed
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
		{
			var _hits = new List<RaycastHit2D>();
			foreach (GameObject _go in Host.objects.ToArray())
			{
				Collider2D _c = _go.GetComponent<Collider2D>();
				if (_c != null && _c.OverlapPoint(origin)) _hits.Add(new RaycastHit2D { collider = _c, point = origin });
			}
			return _hits.ToArray();
		}
	}

	// screen units are world units here
	public class Camera
	{
		public static Camera main = new Camera();

		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}
}

namespace TMPro
{
	public class TextMeshPro : UnityEngine.MonoBehaviour
	{
		public string text = string.Empty;
		public UnityEngine.Color color = UnityEngine.Color.white;
		public float fontSize = 12f;
		public int meshUpdates;

		public void ForceMeshUpdate() { meshUpdates++; }
	}
}

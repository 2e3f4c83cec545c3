// Stand-in for the Unity engine's objects and components (UnityEngine): only the members that the scripts, the example and its tests use. Engine runs them.
using System.Collections;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string name) : base($"The object '{name}' has been destroyed but you are still trying to access it.") { }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => active = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Any tag is accepted, and one that matches no shown object gives null in this stub. Unity
		/// throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.destroyed ? throw new MissingReferenceException(gameObject.name) : gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		/// <summary>
		/// Here parent only feeds activeInHierarchy. Each position stays in world space and does
		/// not follow its parent, unlike Unity, where moving a parent moves its children.
		/// </summary>
		public Transform parent;

		public Vector3 forward => rotation * Vector3.forward;

		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

		/// <summary>
		/// Moves in local space: along the object's own axes as rotation turns them.
		/// </summary>
		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
		public bool IsInvoking(string methodName) => Engine.invokes.Any(i => i.target == this && i.method == methodName);
		public void StartCoroutine(IEnumerator routine) => Engine.Advance(this, routine);
		public void StartCoroutine(string methodName) => Engine.Call(this, methodName);
		public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Camera : Behaviour { }

	/// <summary>
	/// Clips are scene art: Play only remembers the one that plays.
	/// </summary>
	public class Animation : Behaviour
	{
		string playing;

		/// <summary>
		/// Returns true for any non-null name. Unity returns false when the Animation has no clip
		/// of that name.
		/// </summary>
		public bool Play(string animation) => (playing = animation) != null;
		public bool IsPlaying(string name) => playing == name;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public int played;

		/// <summary>
		/// Only counts calls in played; the clip is ignored and nothing sounds, whereas Unity plays
		/// the clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip) => played++;
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;

		/// <summary>
		/// Pushes the body's centre (its mesh's centre where it has one) away from position, weaker
		/// with distance and not at all past radius, as a force over one frame.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 centre = transform.position;
			Vector3[] verts = GetComponent<MeshFilter>()?.mesh?.vertices;
			if (verts != null && verts.Length > 0)
				centre += transform.rotation * (verts.Aggregate((a, b) => a + b) / verts.Length);
			Vector3 away = centre - explosionPosition;
			if (away.magnitude < explosionRadius)
				velocity += away.normalized * (explosionForce * (1 - away.magnitude / explosionRadius) * Engine.Frame);
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public Material[] materials => new[] { material };
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public int subMeshCount => 1;

		/// <summary>
		/// Any submesh index returns all triangles. Unity returns the same for index 0 of a
		/// one-submesh mesh but rejects other indices.
		/// </summary>
		public int[] GetTriangles(int submesh) => triangles;
	}
}

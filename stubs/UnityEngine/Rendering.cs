// Stand-in for the Unity engine (UnityEngine 4.x API): cameras, renderers, materials, textures, lights,
// text meshes and particles. Nothing is drawn: they keep their state.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader carrying that name, whereas Unity's Shader.Find returns null
		/// for a shader it does not know.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source)
		{
			name = source.name; shader = source.shader; color = source.color; mainTexture = source.mainTexture;
			floats = new Dictionary<string, float>(source.floats);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}
		public void SetFloat(string property, float value) { floats[property] = value; }
		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
		public Vector2 GetTextureOffset(string property) { Vector2 v; return offsets.TryGetValue(property, out v) ? v : Vector2.zero; }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		[System.NonSerialized] Material own;
		// Reading it gives this renderer its own copy of the material it holds, as in Unity; a material
		// assigned from elsewhere is copied again on the next read.
		public Material material
		{
			get
			{
				if (shared == null) shared = new Material((Shader)null) { name = "Default-Diffuse" };
				if (shared != own) shared = own = new Material(shared) { name = shared.name + " (Instance)" };
				return shared;
			}
			set { shared = value; }
		}
		// A unit quad around the object, scaled as it is.
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Color[] colors = new Color[0];
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public float range = 10f;
		public Color color = Color.white;
	}

	public class LensFlare : Behaviour
	{
		public float brightness = 1f;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public float emissionRate = 10f;
		public bool loop = true;
		public bool playOnAwake = true;
		public float startSize = 1f;
		public Color startColor = Color.white;
		/// <summary>
		/// isPlaying starts false and turns true only through Play, even with playOnAwake set,
		/// whereas Unity starts such a system playing when it awakes.
		/// </summary>
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Emit does nothing here, and the same holds for ParticleEmitter's Emit. Unity spawns the
		/// particles at once.
		/// </summary>
		public void Emit(int count) { }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public bool enabled = true;
		public float minEmission, maxEmission, minSize, maxSize;
		public void Emit() { }
		public void Emit(int count) { }
	}

	public class Camera : Behaviour
	{
		internal static readonly List<Camera> cameras = new List<Camera>();
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }

		void Awake() { cameras.Add(this); }
		void OnDestroy() { cameras.Remove(this); }
		internal static void ResetCameras() { cameras.Clear(); }

		public static Camera main
		{
			get
			{
				foreach (Camera c in cameras)
					if (c && c.isLive && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		float Aspect { get { return (float)Screen.width / Screen.height; } }
		Vector3 HalfExtents(float distance)
		{
			float h = orthographic ? orthographicSize : distance * Mathf.Sin(fieldOfView * Mathf.PI / 360f) / Mathf.Cos(fieldOfView * Mathf.PI / 360f);
			return new Vector3(h * Aspect, h, 0);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 h = HalfExtents(v.z);
			Vector3 local = new Vector3((v.x * 2f - 1f) * h.x, (v.y * 2f - 1f) * h.y, v.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z)); }
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			Vector3 h = HalfExtents(local.z);
			return new Vector3((local.x / h.x + 1f) * 0.5f * Screen.width, (local.y / h.y + 1f) * 0.5f * Screen.height, local.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 forward = transform.rotation * Vector3.forward;
			if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), forward);
			return new Ray(transform.position, ScreenToWorldPoint(new Vector3(p.x, p.y, 1f)) - transform.position);
		}
	}
}

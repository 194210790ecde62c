// Stand-in for the Unity 4 engine: animation, audio, particles, renderers, meshes, textures and the
// Android Java bridge. Art is blank and nothing is drawn or heard: these keep state only.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Every clip here lasts one second whatever its asset holds, unlike Unity, where a clip's
	/// length comes from the clip itself.
	/// </summary>
	public class AnimationClip : Object { public float length = 1f; }

	public class AnimationState
	{
		public string name;
		public float length;
		public float speed = 1f;
		public bool enabled;
	}

	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();
		public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName, length = clip.length }); }
		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public bool IsPlaying(string name) { var s = this[name]; return s != null && s.enabled; }
		public bool Play(string animation)
		{
			var s = this[animation];
			if (s == null) { System.Console.Error.WriteLine("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			Stop();
			s.enabled = true;
			return true;
		}
		/// <summary>
		/// Switches at once with no blend, unlike Unity's CrossFade, which fades the other states
		/// out over a period.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void Stop() { foreach (var s in states) s.enabled = false; }
		internal override void OnCloned() { states = states.Select(s => new AnimationState { name = s.name, length = s.length, speed = s.speed }).ToList(); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		/// <summary>
		/// The volume scale is ignored and nothing sounds; only the last clip is kept, where Unity
		/// plays the clip at that scale.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
	}

	public class AudioListener : Behaviour { public static float volume = 1f; }

	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool playOnAwake = true;
		public bool enableEmission = true;
		float started = -1;
		internal override void OnActivated() { if (playOnAwake) Play(); }
		public void Play() { started = Time.time; }
		public void Play(bool withChildren) { foreach (var ps in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) ps.Play(); }
		public bool isPlaying { get { return started >= 0 && Time.time - started < duration; } }
		public bool IsAlive(bool withChildren) { return (withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }).Any(ps => ps.isPlaying); }
	}

	public class ParticleEmitter : Component
	{
		public int emitted;
		public void Emit() { emitted++; }
	}

	public class Texture : Object { }
	public class RenderTexture : Texture { public RenderTexture(int width, int height, int depth) { } }

	public class Material : Object
	{
		public Texture mainTexture;
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] mats = new Material[1];
		public Material[] materials { get { return mats; } set { mats = value; } }
		public Material sharedMaterial { get { return mats.Length > 0 ? mats[0] : null; } set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
		/// <summary>
		/// Hands back the shared material itself, unlike Unity, whose renderer.material makes a
		/// copy for this renderer on first use.
		/// </summary>
		public Material material { get { return sharedMaterial ?? (sharedMaterial = new Material()); } set { sharedMaterial = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class Skybox : Behaviour { public Material material; }

	public static class Graphics
	{
		/// <summary>Stand-in state: what the last Blit copied (nothing is drawn).</summary>
		public static Texture lastSource;
		public static void Blit(Texture source, RenderTexture dest) { lastSource = source; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public void CombineMeshes(CombineInstance[] combine)
		{
			var v = new List<Vector3>();
			var t = new List<int>();
			foreach (var c in combine)
			{
				if (c.mesh == null) continue;
				t.AddRange(c.mesh.triangles.Select(i => i + v.Count));
				v.AddRange(c.mesh.vertices.Select(p => c.transform.MultiplyPoint3x4(p)));
			}
			vertices = v.ToArray();
			triangles = t.ToArray();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
	}

	/// <summary>The Java bridge: there is no Java here, so each call only prints.</summary>
	public class AndroidJavaObject : System.IDisposable
	{
		protected string className;
		public AndroidJavaObject(string className) { this.className = className; }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public void CallStatic(string methodName, params object[] args)
		{
			System.Console.WriteLine("AndroidJavaClass " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
		public T GetStatic<T>(string fieldName)
		{
			System.Console.WriteLine("AndroidJavaClass " + className + "." + fieldName);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : default(T);
		}
	}
}

// Stand-in for the game engine's built-in components: camera, animation, audio, light, renderers,
// materials and textures, particles, colliders (boxes along the axes), rigidbodies, joints and
// Physics.Raycast. Nothing is drawn or simulated: they keep the state that scripts set and read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			// Only the object's activity is checked here, not whether the Camera component is
			// enabled, whereas Unity returns the first enabled camera tagged MainCamera.
			get { return Engine.Live().Where(go => go.tag == "MainCamera" && go.activeInHierarchy).Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	public class AnimationClip : Object
	{
		public float length = 1;
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1, time, length;
		internal bool playing;
	}

	/// <summary>Plays one clip at a time: time runs by speed each frame until it leaves the clip.</summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public void AddClip(AnimationClip clip, string name) { states[name] = new AnimationState { name = name, length = clip.length }; }

		public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }

		public bool isPlaying { get { return states.Values.Any(s => s.playing); } }

		public bool Play()
		{
			if (clip == null || this[clip.name] == null) return false;
			foreach (AnimationState other in states.Values) other.playing = false;
			AnimationState s = this[clip.name];
			if (s.speed >= 0 && s.time >= s.length) s.time = 0;
			s.playing = true;
			return true;
		}

		internal void Step()
		{
			foreach (AnimationState s in states.Values.Where(s => s.playing))
			{
				s.time += Time.deltaTime * s.speed;
				if (s.time < 0 || s.time > s.length) { s.playing = false; s.time = 0; }
			}
		}

		internal override void OnCloned() { states = states.ToDictionary(p => p.Key, p => new AnimationState { name = p.Value.name, length = p.Value.length, speed = p.Value.speed }); }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true after this call and never turns false when the clip would end,
		/// unlike Unity, where it drops once playback finishes.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Light : Behaviour { }

	public class Texture : Object { }

	public enum TextureFormat { RGB24 }

	public class Texture2D : Texture
	{
		public int width, height;
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; name = "Texture2D " + width + "x" + height; }
		public Texture2D(string name) { this.name = name; }

		/// <summary>Nothing is rendered, so the screen reads as blank pixels.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { name = "screenshot " + (int)source.width + "x" + (int)source.height; }
		public void Apply() { }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Material(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>
		/// Min and Max ignore the transform's rotation, so every box stays aligned with the world
		/// axes, unlike Unity, where a box collider turns with its transform.
		/// </summary>
		internal Vector3 Min { get { return transform.position + center - size / 2; } }
		internal Vector3 Max { get { return transform.position + center + size / 2; } }

		internal bool Overlaps(BoxCollider o)
		{
			Vector3 a0 = Min, a1 = Max, b0 = o.Min, b1 = o.Max;
			return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Joint : Component { }
	public class CharacterJoint : Joint { }
	public class ConfigurableJoint : Joint { }
	public class HingeJoint : Joint { }

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>The nearest enabled box on the mask's layers along the ray.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (BoxCollider c in Engine.Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				// near starts at 0, so a ray whose origin lies inside a box hits it at the origin,
				// unlike Unity, where a raycast does not detect colliders it starts inside.
				float near = 0, far = distance;
				Vector3 min = c.Min, max = c.Max;
				float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (Math.Abs(d[i]) < 1e-9) { miss = o[i] < lo[i] || o[i] > hi[i]; continue; }
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					miss = near > far;
				}
				if (!miss && near < best)
				{
					best = near;
					hit = new RaycastHit { point = origin + direction * near };
				}
			}
			return best < float.MaxValue;
		}
	}

	public static class LayerMask
	{
		public static int NameToLayer(string layerName) { return Array.IndexOf(Engine.layers, layerName); }
	}
}

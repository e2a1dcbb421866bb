// Stand-in for what Unity draws and plays (renderers, particles, camera, sprites, animator, audio):
// state only. Nothing is drawn or heard; sprites and clips are blank placeholders named by their
// Resources path.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Sprite : Object { }

	public sealed class AudioClip : Object
	{
		public float length { get { return 0; } }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = new Color(1, 1, 1, 1);
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class ParticleRenderer : Renderer { }

	public sealed class LineRenderer : Renderer
	{
		internal Vector3[] positions = new Vector3[0];
		public void SetPositions(Vector3[] positions) { this.positions = (Vector3[])positions.Clone(); }
	}

	public class ParticleEmitter : Component
	{
		public float minSize { get; set; }
		public float maxSize { get; set; }
		public float minEnergy { get; set; }
		public float maxEnergy { get; set; }
	}

	public sealed class EllipsoidParticleEmitter : ParticleEmitter { }

	public sealed class ParticleSystem : Component
	{
		internal float rate = 10;
		public EmissionModule emission { get { return new EmissionModule { system = this }; } }

		// A copy that sets its system's rate, as in Unity.
		public struct EmissionModule
		{
			internal ParticleSystem system;
			public MinMaxCurve rateOverTime
			{
				get { return new MinMaxCurve(system.rate); }
				set { system.rate = value.constant; }
			}
		}

		public struct MinMaxCurve
		{
			internal float constant;
			public MinMaxCurve(float constant) { this.constant = constant; }
		}
	}

	public sealed class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly Dictionary<string, (float time, string method)> events = new Dictionary<string, (float, string)>();
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) ? (float)v : 0; }
		public void SetFloat(string name, float value) { parameters[name] = value; }

		public void SetBool(string name, bool value)
		{
			bool was = GetBool(name);
			parameters[name] = value;
			if (value && !was && events.TryGetValue(name, out var e)) gameObject.GetComponent<MonoBehaviour>().StartCoroutine(Fire(name, e.time, e.method));
		}

		// For the start code: the clip that the bool parameter starts has an animation event that
		// calls the method on the object's scripts after that time, if the parameter is still on.
		public void AddEvent(string parameter, float time, string method) { events[parameter] = (time, method); }

		IEnumerator Fire(string name, float time, string method)
		{
			yield return new WaitForSeconds(time);
			if (GetBool(name))
				foreach (Component c in gameObject.components.ToArray())
					if (c is MonoBehaviour m) Engine.Send(m, method);
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public sealed class AudioListener : Behaviour
	{
		public static bool pause { get; set; }
	}

	// An orthographic camera looking along its forward axis; the screen is 1280 x 720 pixels and
	// shows orthographicSize world units from its centre to its top edge.
	public sealed class Camera : Behaviour
	{
		public const float Width = 1280, Height = 720;
		public float orthographicSize { get; set; } = 5;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.ActiveObjects())
					if (go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		float Unit { get { return orthographicSize / (Height / 2); } }

		public Ray ScreenPointToRay(Vector3 pos)
		{
			Quaternion r = transform.rotation;
			Vector3 o = transform.position + r * new Vector3((pos.x - Width / 2) * Unit, (pos.y - Height / 2) * Unit, 0);
			return new Ray(o, r * new Vector3(0, 0, 1));
		}

		// The screen point of a world position, or null where the camera does not see it.
		public Vector2? WorldToScreenPoint(Vector3 world)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			Vector2 s = new Vector2(p.x / Unit + Width / 2, p.y / Unit + Height / 2);
			if (p.z < 0 || s.x < 0 || s.y < 0 || s.x > Width || s.y > Height) return null;
			return s;
		}
	}
}

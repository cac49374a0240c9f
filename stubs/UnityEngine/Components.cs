// Stand-in for the Unity engine's components that only hold state or take calls: Animator (with
// animation events the scene may give it), AudioSource, ParticleSystem, SpriteRenderer,
// LineRenderer, Material, RectTransform, and the asset types AudioClip, Sprite, Texture2D and GUISkin.
// Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, KeyValuePair<float, string>> events = new Dictionary<string, KeyValuePair<float, string>>();
		int clip;

		/// <summary>For the scene: setting the parameter plays a clip that sends the method when it ends,
		/// unless another clip starts first.</summary>
		public void AddEvent(string parameter, float delay, string method)
		{
			events[parameter] = new KeyValuePair<float, string>(delay, method);
		}

		public void SetBool(string name, bool value)
		{
			if (value) Play(name);
		}

		public void SetTrigger(string name) { Play(name); }

		void Play(string parameter)
		{
			if (!events.TryGetValue(parameter, out KeyValuePair<float, string> e)) return;
			int playing = ++clip;
			Host.Schedule(e.Key, this, () => { if (clip == playing) SendMessage(e.Value); });
		}
	}

	public class AudioSource : Behaviour
	{
		public bool loop;
		public float volume = 1f;
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }

	public class Texture2D : Object { }

	public class GUISkin : Object { }

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }
		public void SetColor(string name, Color color) { colors[name] = color; }
	}

	public class LineRenderer : Behaviour
	{
		public Material material = new Material();
		Vector3[] positions = new Vector3[0];
		public void SetVertexCount(int count) { positions = new Vector3[count]; }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class RectTransform : Component
	{
		public Vector2 sizeDelta;
	}
}

// Stand-ins for Unity's rendering and audio objects. Nothing is drawn or heard here: they hold the state the game
// sets (clip, volume, playing) and the camera size the UI code reads.
namespace UnityEngine {
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Shader : Object {
		public static Shader Find(string name) => new Shader { name = name };
	}
	public class Material : Object {
		public Texture mainTexture;
		public Material(Shader shader) { }
	}
	public class AudioClip : Object { }
	/// <summary>Silent: keeps the clip, volume and whether it plays.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}
	public class Camera : Behaviour {
		public float orthographicSize = 1;
	}
	public class TrailRenderer : Component {
		public float startWidth, endWidth;
	}
	public class ParticleEmitter : Component {
		public float minEmission, maxEmission;
	}
}

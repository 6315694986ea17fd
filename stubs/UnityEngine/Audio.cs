// Stand-in for the Unity engine (UnityEngine): AudioSource/AudioClip/AudioListener (silent: a clip plays for its length in game time) and legacy Animation (records the name played).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		[SerializeField] float _length = 1f;
		public float length => _length;
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		bool _playing;
		double _start;

		public bool isPlaying => _playing && isActiveAndEnabled && clip != null && (loop || Time._time < _start + clip.length);
		public void Play() { if (clip == null) return; _playing = true; _start = Time._time; }
		public void Stop() => _playing = false;
		internal override void Enabled() { if (playOnAwake) Play(); }
		internal override void Disabled() => Stop();
	}

	public class Animation : Behaviour
	{
		/// <summary>Not a Unity API: the name last played, until Stop().</summary>
		public string playing { get; private set; }
		public bool isPlaying => playing != null;
		public bool IsPlaying(string name) => playing == name;
		public bool Play(string animation) { playing = animation; return true; }
		public void Stop() => playing = null;
	}
}

// Stand-in for the Unity engine's audio (AudioClip, AudioSource, Audio.AudioMixerGroup): there is
// no sound device, so a source plays for the clip's length, which for the blank clips here is
// nothing, and is then done.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length
		{
			get { return 0f; }
		}
	}

	public class AudioSource : Behaviour
	{
		private float stopsAt = -1f;

		public AudioClip clip { get; set; }

		public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

		public bool loop { get; set; }

		public float pitch { get; set; }

		public float volume { get; set; }

		/// <summary>
		/// Playing from Play until Stop or the clip's end, at the earliest the next frame.
		/// </summary>
		public bool isPlaying
		{
			get { return stopsAt >= 0f && (loop || Time.realtimeSinceStartup < stopsAt); }
		}

		public void Play()
		{
			Debug.Log("play sound:" + (clip == null ? "none" : clip.name));
			stopsAt = Time.realtimeSinceStartup + (clip == null ? 0f : clip.length) + 0.001f;
		}

		public void Stop()
		{
			stopsAt = -1f;
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object
	{
	}
}

/*
 * Pools AudioSource components on this GameObject so they can be reused. play takes a source from
 * _pool, or adds and names a new one, starts it and puts it on _used. Update moves each source
 * that has stopped back to _pool with its clip cleared. _maps keeps every source ever created
 * under its generated name, for stop and stopAllSound to use, and the static isEnableSound flag,
 * shared by all instances, gates play.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class AudioSourceManager : MonoBehaviour
{
	[SerializeField]
	public AudioMixerGroup defaultAudioMixerGroup;

	private LinkedList<AudioSource> _pool = new LinkedList<AudioSource>();

	private LinkedList<AudioSource> _used = new LinkedList<AudioSource>();

	private Dictionary<string, AudioSource> _maps = new Dictionary<string, AudioSource>();

	/// <summary>
	/// Static, so managers get distinct prefixes: AudioSourceManager0, then AudioSourceManager1.
	/// </summary>
	private static int audioSourceManagerId = 0;

	public static bool isEnableSound = false;

	public int audioId
	{
		get;
		private set;
	}

	public string othername
	{
		get;
		private set;
	}

	private string generateAudioSourceName()
	{
		// Post-increment, so a manager named AudioSourceManager0 names its sources
		// AudioSourceManager0_0, then AudioSourceManager0_1.
		return othername + "_" + audioId++;
	}

	private static string generateAudioSourceManagerName()
	{
		return "AudioSourceManager" + audioSourceManagerId++;
	}

	private void Awake()
	{
		othername = generateAudioSourceManagerName();
		// A missing key counts as 1, so sound starts on.
		isEnableSound = (PlayerPrefs.GetInt("SOUND_TOGGLE", 1) == 1);
	}

	public static void ToggleSound()
	{
		isEnableSound = !isEnableSound;
		PlayerPrefs.SetInt("SOUND_TOGGLE", isEnableSound ? 1 : 0);
		// The click is played only when turning sound on, since play returns null while the flag
		// is off.
		if (isEnableSound)
		{
			MonoBehaviourSingleton<UISoundHandler>.GetSingleton().playSound("OnButtonClick", null);
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (_used.Count > 0)
		{
			LinkedListNode<AudioSource> linkedListNode = _used.First;
			LinkedListNode<AudioSource> next;
			while (linkedListNode != null)
			{
				// Next is read before reclaiming, because removing the node from _used clears its
				// Next and would end the walk early.
				next = linkedListNode.Next;
				if (!linkedListNode.Value.isPlaying)
				{
					reclaimAudioSource(linkedListNode);
				}
				linkedListNode = next;
			}
		}
	}

	private AudioSource getAudioSouce()
	{
		AudioSource audioSource = null;
		if (_pool.Count > 0)
		{
			audioSource = _pool.Last.Value;
			_pool.RemoveLast();
		}
		if (audioSource == null)
		{
			audioSource = gameObject.AddComponent<AudioSource>();
			string key = generateAudioSourceName();
			_maps.Add(key, audioSource);
		}
		return audioSource;
	}

	private void reclaimAudioSource(LinkedListNode<AudioSource> node)
	{
		if (node != null)
		{
			node.Value.clip = null;
			_used.Remove(node);
			_pool.AddLast(node.Value);
		}
	}

	public AudioSource play(AudioClip clip, bool loop = false, float pitch = 1f, float volume = 1f, AudioMixerGroup forceGroup = null)
	{
		// With sound off the caller gets null, as for a null clip, and no source is taken from the
		// pool.
		if (!isEnableSound)
		{
			return null;
		}
		if (clip != null)
		{
			AudioSource audioSouce = getAudioSouce();
			if (audioSouce != null)
			{
				audioSouce.clip = clip;
				audioSouce.outputAudioMixerGroup = forceGroup != null ? forceGroup : defaultAudioMixerGroup;
				audioSouce.loop = loop;
				audioSouce.pitch = pitch;
				audioSouce.volume = volume;
				audioSouce.Play();
				_used.AddLast(audioSouce);
				return audioSouce;
			}
		}
		return null;
	}

	public void stopAllSound()
	{
		foreach (KeyValuePair<string, AudioSource> mapped in _maps)
		{
			AudioSource value = mapped.Value;
			if (value != null && value.isPlaying)
			{
				// Only sources still in _used are stopped, so none is added to _pool twice.
				LinkedListNode<AudioSource> linkedListNode = _used.Find(value);
				if (linkedListNode != null)
				{
					value.Stop();
					reclaimAudioSource(linkedListNode);
				}
			}
		}
	}

	public bool stop(string name)
	{
		AudioSource audioSource = null;
		_maps.TryGetValue(name, out audioSource);
		if (audioSource != null && audioSource.isPlaying)
		{
			LinkedListNode<AudioSource> linkedListNode = _used.Find(audioSource);
			if (linkedListNode != null)
			{
				audioSource.Stop();
				reclaimAudioSource(linkedListNode);
				return true;
			}
		}
		return false;
	}
}

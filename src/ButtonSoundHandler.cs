/*
 * Wires click sounds onto buttons and plays them through the UISoundHandler singleton and its
 * AudioSourceManager. At Start, ButtonSoundHandler adds a listener to each listed button. Each
 * click loads the clip by key and plays it.
 */
using renrivel;
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class ButtonSoundHandler : MonoBehaviour
{
	public MapButtonNameToSoundKey[] OnClickHandleList;

	public const string COMMON_BUTTON_CLICK_SOUND_KEY = "UIAudios/click";

	public void Start()
	{
		LaterSignSound();
	}

	/// <summary>
	/// Each call adds another listener, so calling it again after Start plays the sound twice per
	/// click.
	/// </summary>
	public void LaterSignSound()
	{
		foreach (MapButtonNameToSoundKey mapButtonNameToSoundKey in OnClickHandleList)
		{
			if (mapButtonNameToSoundKey.button != null)
			{
				// Only an empty soundKey falls back to the common click sound.
				string resClipKey = mapButtonNameToSoundKey.soundKey != string.Empty ? mapButtonNameToSoundKey.soundKey : COMMON_BUTTON_CLICK_SOUND_KEY;
				mapButtonNameToSoundKey.button.onClick.AddListener(delegate
				{
					MonoBehaviourSingleton<UISoundHandler>.GetSingleton().playSound(resClipKey, null);
				});
			}
		}
	}
}

[RequireComponent(typeof(AudioSourceManager))]
public class UISoundHandler : MonoBehaviourSingleton<UISoundHandler>
{
	private AudioSourceManager asManager;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void Awake()
	{
		asManager = GetComponent<AudioSourceManager>();
	}

	public void StopAllSound()
	{
		if (asManager != null)
		{
			asManager.stopAllSound();
		}
	}

	public AudioSource playSound(string key, AudioMixerGroup forceGroup = null, bool loop = false)
	{
		// A separate GameSound preference, default 1, can silence UI sounds even when
		// isEnableSound is on.
		if (PlayerPrefs.GetInt("GameSound", 1) != 1)
		{
			return null;
		}
		AudioClip audioClip = NBAssetBundleManager.GetSingleton().LoadAsset<AudioClip>(key);
		if (audioClip != null)
		{
			return asManager.play(audioClip, loop, 1f, 1f, forceGroup);
		}
		return null;
	}
}
[Serializable]
public class MapButtonNameToSoundKey
{
	public Button button;

	public string soundKey;
}

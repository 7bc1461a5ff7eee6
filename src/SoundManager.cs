using System.Collections.Generic;
using UnityEngine;

namespace Dordevel {

/// <summary>
/// Plays Resources/Sounds/&lt;name&gt; on its own AudioSource; looped sounds are music. The music and
/// sound levels are kept in PlayerPrefs and applied to what plays.
/// </summary>
public class SoundManager {

	static GameObject player = null;
	static List<AudioSource> sources = new List<AudioSource>();

	/// <summary>
	/// Plays the sound; at level 0 only a forced sound plays.
	/// </summary>
	public static void Play(string name, bool loop = false, bool forcePlay = false) {
		float level = loop ? GetMusicLevel() : GetSoundLevel();
		if (level == 0 && !forcePlay) {
			return;
		}
		if (player == null) {
			player = new GameObject("SoundManager");
			Object.DontDestroyOnLoad(player);
			sources.Clear();
		}
		AudioClip clip = Resources.Load<AudioClip>("Sounds/" + name);
		AudioSource source = sources.Find(s => s.clip == clip);
		if (source == null) {
			source = player.AddComponent<AudioSource>();
			source.clip = clip;
			sources.Add(source);
		}
		source.loop = loop;
		source.volume = level;
		source.Play();
	}

	public static float GetMusicLevel() {
		return PlayerPrefs.GetFloat("music", 1f);
	}

	public static float GetSoundLevel() {
		return PlayerPrefs.GetFloat("sound", 1f);
	}

	public static void SetMusicLevel(float value) {
		PlayerPrefs.SetFloat("music", value);
		Apply();
	}

	public static void SetSoundLevel(float value) {
		PlayerPrefs.SetFloat("sound", value);
		Apply();
	}

	static void Apply() {
		foreach (AudioSource source in sources) {
			source.volume = source.loop ? GetMusicLevel() : GetSoundLevel();
		}
	}
}
}

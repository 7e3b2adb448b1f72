/*
 * Plays the game's sounds on an object that it creates when there is none (again after a scene
 * reload): clips play once on a shared AudioSource, and the one looping clip, the planet's rotation
 * sound, on a source of its own. stopPlayingMusic is a flag that PlanetScript sets.
 */
using UnityEngine;

public class SoundScript
{
	public static bool stopPlayingMusic;

	static AudioSource oneShotSource;
	static AudioSource loopSource;

	public static void Play(AudioClip clip, float volume = 1f)
	{
		CreateSources();
		oneShotSource.PlayOneShot(clip, volume);
	}

	/// <summary>
	/// Called every frame while the planet turns, so a clip that is already looping goes on.
	/// </summary>
	public static void PlayLoop(AudioClip clip)
	{
		CreateSources();
		if (loopSource.clip == clip && loopSource.isPlaying)
			return;

		loopSource.clip = clip;
		loopSource.loop = true;
		loopSource.Play();
	}

	public static void StopLoop(AudioClip clip)
	{
		if (loopSource != null && loopSource.clip == clip)
			loopSource.Stop();
	}

	static void CreateSources()
	{
		if (oneShotSource != null)
			return;

		GameObject sounds = new GameObject("SoundScript");
		oneShotSource = sounds.AddComponent<AudioSource>();
		loopSource = sounds.AddComponent<AudioSource>();
	}
}

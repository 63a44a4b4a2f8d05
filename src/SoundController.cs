/*
 * Plays sounds through three AudioSources added in Awake: one for overlapping one-shot effects, a
 * looping one for the train and a looping one for music. Clips are loaded from Resources by name
 * on first use and cached. The static methods all go through Instance, so Awake must have run
 * first; the last SoundController to wake owns Instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds, clips from Resources/Sounds by name. One instance in the scene holds
/// the sources: sound effects, the train's loop (its volume follows the train) and the music.
/// </summary>
public class SoundController : MonoBehaviour
{
	public static SoundController Instance;

	AudioSource sfxSource;
	AudioSource trainSource;
	AudioSource musicSource;
	Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

	void Awake ()
	{
		Instance = this;
		sfxSource = gameObject.AddComponent<AudioSource> ();
		trainSource = gameObject.AddComponent<AudioSource> ();
		trainSource.loop = true;
		musicSource = gameObject.AddComponent<AudioSource> ();
		musicSource.loop = true;
	}

	AudioClip GetClip (string clipName)
	{
		// Resources.Load returns null for a missing clip. That null is cached, so the load is not
		// tried again.
		if (!clips.ContainsKey (clipName)) {
			clips [clipName] = Resources.Load<AudioClip> ("Sounds/" + clipName);
		}
		return clips [clipName];
	}

	static void PlaySound (string clipName)
	{
		// PlayOneShot lets several effects overlap on the one effects source.
		Instance.sfxSource.PlayOneShot (Instance.GetClip (clipName));
	}

	void PlayMusic (string clipName)
	{
		musicSource.clip = GetClip (clipName);
		musicSource.Play ();
	}

	public void PlayBGMusic ()
	{
		PlayMusic ("BGMusic");
	}

	#region Train

	public static void PlayTrainSound ()
	{
		Instance.trainSource.clip = Instance.GetClip ("TrainLoop");
		// Each start resets the volume to full; AdjustTrainVolume then changes it while the loop
		// plays.
		Instance.trainSource.volume = 1f;
		Instance.trainSource.Play ();
	}

	public static void StopTrainSound ()
	{
		Instance.trainSource.Stop ();
	}

	public static void AdjustTrainVolume (float volume)
	{
		Instance.trainSource.volume = volume;
	}

	public static void PlayTrainHornSound ()
	{
		PlaySound ("TrainHorn");
	}

	public static void PlayTrainBrakesSound ()
	{
		PlaySound ("TrainBrakes");
	}

	#endregion

	public static void PlayDogBarkSound (Vector3 position)
	{
		// PlayClipAtPoint uses its own temporary source at the given position, not one of the
		// three sources here.
		AudioSource.PlayClipAtPoint (Instance.GetClip ("DogBark"), position);
	}

	#region Egg

	public static void PlayEggHatchingSound ()
	{
		PlaySound ("EggHatching");
	}

	public static void PlayEggToFroSound ()
	{
		PlaySound ("EggToFro");
	}

	public static void PlayEggBoingSound ()
	{
		PlaySound ("EggBoing");
	}

	#endregion

	#region Virality

	public static void PlayStoryBGSound ()
	{
		// Replaces the clip on the music source, so whatever music was playing stops.
		Instance.PlayMusic ("StoryBG");
	}

	public static void PlayStorySwipeSound ()
	{
		PlaySound ("StorySwipe");
	}

	public static void PlayPuzzlePieceReleaseSound ()
	{
		PlaySound ("PuzzlePieceRelease");
	}

	public static void PlayPuzzlePiecePlaceSound ()
	{
		PlaySound ("PuzzlePiecePlace");
	}

	public static void PlayPuzzleCompletedSound ()
	{
		PlaySound ("PuzzleCompleted");
	}

	#endregion
}

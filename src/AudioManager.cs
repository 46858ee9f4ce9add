/*
 * Keeps the sound settings on the audio sources themselves, since the volume and mute properties
 * read and write the music and effects sources directly and hold no copy. Awake restores the four
 * saved settings, defaulting to full volume and unmuted, then starts the music, so those two
 * sources must already be set. The two in-game sources are only stopped here.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	// Sources given by the scene, as in the inspector.
	public AudioSource musicSource;
	public AudioSource sfxSource;
	public AudioSource inGameMusicSource;
	public AudioSource inGameMusic2Source;

	void Awake()
	{
		// The settings that SaveManager.SaveSettings wrote are read back here.
		MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 1f);
		SfxVolume = PlayerPrefs.GetFloat("SfxVolume", 1f);
		MusicMute = PlayerPrefs.GetInt("MusicMute", 0) == 1;
		SfxMute = PlayerPrefs.GetInt("SfxMute", 0) == 1;
		musicSource.Play();
	}

	public float MusicVolume
	{
		get { return musicSource.volume; }
		set { musicSource.volume = value; }
	}

	public float SfxVolume
	{
		get { return sfxSource.volume; }
		set { sfxSource.volume = value; }
	}

	public bool MusicMute
	{
		get { return musicSource.mute; }
		set { musicSource.mute = value; }
	}

	public bool SfxMute
	{
		get { return sfxSource.mute; }
		set { sfxSource.mute = value; }
	}

	public void InGameMusicStop()
	{
		inGameMusicSource.Stop();
	}

	public void InGameMusic2Stop()
	{
		inGameMusic2Source.Stop();
	}
}

/*
 * Plays one looping background clip through the AudioSource on the same object. The volume comes
 * from the stored "Volume_BGM" value, which is read in Awake and is 1 when unset. SetVolume saves
 * a new value and RefreshVolume rereads it; both apply it at once.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MusicManager : MonoBehaviour
{
	private AudioSource _as;
	
	private float currentVolume = 1f;
	
	public static MusicManager instance = null;
	
	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
		
		_as = GetComponent<AudioSource>();

		currentVolume = ObscuredPrefs.GetFloat("Volume_BGM", 1f);
	}

	public void PlayBGM(AudioClip bgmClip)
	{
		_as.clip = bgmClip;
		_as.loop = true;
		_as.volume = currentVolume;
		_as.Play();
	}
	
	public void RefreshVolume()
	{
		currentVolume = ObscuredPrefs.GetFloat("Volume_BGM", 1f);
		_as.volume = currentVolume;
	}

	public void SetVolume(float vValue)
	{
		currentVolume = vValue;
		ObscuredPrefs.SetFloat("Volume_BGM", currentVolume);
		_as.volume = currentVolume;
	}

	public void Stop()
	{
		_as.Stop();
	}
}

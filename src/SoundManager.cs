/*
 * Plays all sound through one AudioSource: one-shot effects and voices picked by enum index, plus
 * a looped clip, at a volume kept in the Volume_SFX preference.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public static SoundManager instance = null;
	public AudioClip[] bgm;
	public AudioClip[] sfx;
	public AudioClip[] voice;
	private AudioSource _as;
	private AudioSource _asEFX;

	private float currentVolume = 1f;

	/// <summary>
	/// The first instance becomes the shared one, and later ones leave it unchanged.
	/// </summary>
	void Awake(){
		if(instance == null){
			instance = this; 
		}

		_as = GetComponent<AudioSource> ();

		currentVolume = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetFloat ("Volume_SFX", 1f);
	}
	
	
	public void PlaySFX(CommonValue.SFX sfxIndex){
		// The enum value is used as the array index, so sfx must follow the order of
		// CommonValue.SFX.
		_as.PlayOneShot (sfx [(int)sfxIndex]);
	}
	public void PlayVoice(CommonValue.VoiceEffect voiceIndex){
		_as.PlayOneShot (voice [(int)voiceIndex]);
	}
	public void PlayClip(AudioClip vClip){
		_as.PlayOneShot (vClip);
	}
	public void PlayLoopClip(AudioClip vClip){
		_as.clip = vClip;
		_as.loop = true;
		// SetVolume and RefreshVolume change the volume on this same source, so it also scales the
		// one-shots.
		_as.volume = currentVolume;
		_as.Play ();
	}

	public void StopSound(){
		_as.Stop ();
	}


	public void RefreshVolume(){

		currentVolume = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetFloat ("Volume_SFX", 1f);

		_as.volume = currentVolume;
	}

	public void SetVolume(float vValue){
		currentVolume = vValue;
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat ("Volume_SFX", currentVolume);

		_as.volume = currentVolume;
	}

}

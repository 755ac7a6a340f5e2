/*
 * Plays the assigned clip through SoundManager each time this object is enabled.
 */
using UnityEngine;

public class EffectSoundPlay : MonoBehaviour
{
    public AudioClip sfx;

    private void OnEnable()
    {
        if(sfx != null)
        {
            SoundManager.instance.PlayClip(sfx);
        }
    }
}

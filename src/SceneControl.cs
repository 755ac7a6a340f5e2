/*
 * Forwards play-once, looping and stop sound requests to SoundManager's shared instance.
 */
using UnityEngine;

public class SceneControl : MonoBehaviour
{
    public void SoundPlayOnce(AudioClip vClip)
    {
        SoundManager.instance.PlayClip(vClip);
    }

    public void SoundPlayLoop(AudioClip vClip)
    {
        SoundManager.instance.PlayLoopClip(vClip);
    }

    public void SoundStop()
    {
        SoundManager.instance.StopSound();
    }
}

/*
 * The first instance to run Start becomes the shared instance; Shake stops any iTween on this
 * object before starting a position shake.
 */
using UnityEngine;

public class EffectTween : MonoBehaviour
{
    public static EffectTween instance;

    private void Start()
    {
        if(instance == null)
        {
            instance = this;
        }
    }

    public void Shake(Vector3 shakeSense, float shakeTime)
    {
        iTween.Stop(gameObject);
        iTween.ShakePosition(gameObject, shakeSense, shakeTime);
    }

}

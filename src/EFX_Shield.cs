/*
 * Every 1.5 seconds while enabled, sets the z rotation to a random angle between -180 and 180
 * degrees; the loop restarts on each enable.
 */
using UnityEngine;
using System.Collections;

public class EFX_Shield : MonoBehaviour
{
    private void OnEnable()
    {
        StartCoroutine(RandomRotateZProcess());
    }

    IEnumerator RandomRotateZProcess()
    {
        yield return null;

        while (true)
        {
            yield return new WaitForSeconds(1.5f);

            Vector3 rot = transform.eulerAngles;
            rot.z = Random.Range(-180.0f, 180.0f);
            transform.eulerAngles = rot;
        }
    }
}

// Stand-in for the lightning effect plug-in used by the thunder skill: it holds its targets and a strike is only
// logged.
using UnityEngine;

public class LightningSource : MonoBehaviour
{
    public Transform[] targets = new Transform[1];

    public void StrikeOnce()
    {
        for (int i = 0; i < targets.Length; i++)
        {
            if (targets[i] != null)
            {
                Debug.Log("[Lightning] strike from " + transform.position + " to " + targets[i].name + " at " + targets[i].position);
            }
        }
    }
}

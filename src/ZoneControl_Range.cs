/*
 * The dragon's homing range: the zone ahead of it in which DragonShot aims its bullets. It only
 * keeps its objects, and picks those in front of the shooting position.
 */
using UnityEngine;

public class ZoneControl_Range : ZoneControl
{
    protected override void OnTriggerEnter(Collider other)
    {
        AddObject(other.gameObject);
    }

    protected override bool IsTarget(GameObject obj, Vector3 position)
    {
        return obj.transform.position.z > position.z;
    }
}

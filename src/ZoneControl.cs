/*
 * A trigger zone around Me: it keeps the ZoneObjects that are inside it, and Me attacks an object
 * as soon as one comes in.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZoneControl : MonoBehaviour
{
    protected List<GameObject> objectsInZone = new List<GameObject>();

    protected virtual void OnTriggerEnter(Collider other)
    {
        if (!AddObject(other.gameObject))
            return;

        MeControl.instance.CheckMeleeAttack();
    }

    void OnTriggerExit(Collider other)
    {
        objectsInZone.Remove(other.gameObject);
    }

    protected bool AddObject(GameObject obj)
    {
        if (obj.GetComponent<ZoneObject>() == null || objectsInZone.Contains(obj))
            return false;

        objectsInZone.Add(obj);
        return true;
    }

    /// <summary>
    /// The nearest active object inside the zone whose ZoneObject is enabled, or null.
    /// </summary>
    public GameObject FindNearObject(Vector3 position)
    {
        GameObject nearObject = null;
        float nearestDistance = float.MaxValue;

        objectsInZone.RemoveAll(obj => obj == null);
        foreach (GameObject obj in objectsInZone)
        {
            if (!obj.activeInHierarchy || !obj.GetComponent<ZoneObject>().enabled || !IsTarget(obj, position))
                continue;

            float distance = (obj.transform.position - position).sqrMagnitude;
            if (distance < nearestDistance)
            {
                nearestDistance = distance;
                nearObject = obj;
            }
        }

        return nearObject;
    }

    protected virtual bool IsTarget(GameObject obj, Vector3 position)
    {
        return true;
    }
}

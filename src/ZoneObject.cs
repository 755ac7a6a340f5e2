/*
 * Marks an object that the zones (ZoneControl, ZoneControl_Range) can pick as a target while this
 * component is enabled.
 */
using UnityEngine;

public class ZoneObject : MonoBehaviour
{
}

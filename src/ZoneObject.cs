using UnityEngine;

/// <summary>
/// Marks an object that the zones (ZoneControl, ZoneControl_Range) can pick as a target while this
/// component is enabled.
/// </summary>
public class ZoneObject : MonoBehaviour
{
}

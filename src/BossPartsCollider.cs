/*
 * Passes hits on this collider to the BossBase on motherObject, as damage to the part set here.
 */
using UnityEngine;

public class BossPartsCollider : MonoBehaviour
{
	public CommonValue.BossPart part;
    public GameObject motherObject;

	public void Damage(float vDamageAmount)
	{
		motherObject.GetComponent<BossBase>().PartDamage(part, vDamageAmount);
	}
}

/*
 * A bullet damages the Dragon-tagged object on trigger entry, passing the damage, the attribute
 * and a hit direction from the bullet to the target. The bullet itself is not removed here.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
    public CommonValue.Attribute attr;
    public float damageAmount;

    protected virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Dragon"))
        {
            DragonControl.instance.Damage(damageAmount, attr, other.transform.position - transform.position);
        }
    }

    protected virtual void OnTriggerStay(Collider other)
    {

    }

    protected virtual void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Dragon"))
        {

        }
    }
}

public class EnemyBullet_AttackDirection : EnemyBullet
{
    public Transform attackDirection;

    protected override void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Dragon"))
        {
            // The hit direction starts at attackDirection instead of at the bullet's own position.
            DragonControl.instance.Damage(damageAmount, attr, other.transform.position - attackDirection.position);
        }
    }
}

/*
 * The dragon's bullet, pooled by DragonShot. A main bullet flies along the direction it is given;
 * a sub bullet homes on the nearest enemy. A hit damages the enemy or the boss part, and a hit or
 * the end of its range sends the bullet back to its pool.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public bool isSubBullet = false;
    public float speed = 80f;
    public float turnSpeed = 6f;
    public float range = 150f;

    private Transform _transform;
    private Vector3 direction = Vector3.forward;
    private Vector3 startPosition;

    void Awake()
    {
        _transform = GetComponent<Transform>();
    }

    void OnEnable()
    {
        startPosition = _transform.position;
        if (isSubBullet)
        {
            direction = Vector3.forward;
        }
    }

    public void SetDirection(Vector3 vDirection)
    {
        direction = vDirection.normalized;
    }

    void Update()
    {
        if (isSubBullet)
        {
            Transform target = FindNearEnemy();
            if (target != null)
            {
                direction = Vector3.MoveTowards(direction, (target.position - _transform.position).normalized, turnSpeed * Time.deltaTime).normalized;
            }
        }

        _transform.position += direction * (speed * Time.deltaTime);

        if ((_transform.position - startPosition).sqrMagnitude > range * range)
        {
            gameObject.SetActive(false);
        }
    }

    Transform FindNearEnemy()
    {
        Transform nearTarget = null;
        float nearestDistance = float.MaxValue;
        foreach (EnemyBase enemy in GameObject.FindWithTag("EnemyContainer").GetComponentsInChildren<EnemyBase>())
        {
            Transform center = enemy.GetCenterTransform() != null ? enemy.GetCenterTransform() : enemy.transform;
            float distance = (center.position - _transform.position).sqrMagnitude;
            if (center.position.z > _transform.position.z && distance < nearestDistance)
            {
                nearestDistance = distance;
                nearTarget = center;
            }
        }
        return nearTarget;
    }

    void OnTriggerEnter(Collider other)
    {
        float damage = isSubBullet ? DragonControl.instance.subBulletDamage : DragonControl.instance.bulletDamage;

        BossPartsCollider part = other.GetComponent<BossPartsCollider>();
        if (part != null)
        {
            part.Damage(damage);
            gameObject.SetActive(false);
            return;
        }

        EnemyBase enemy = other.GetComponentInParent<EnemyBase>();
        if (enemy != null && !(enemy is BossBase))
        {
            enemy.Damage(damage);
            gameObject.SetActive(false);
        }
    }
}

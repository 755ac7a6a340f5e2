/*
 * Waits until this object's z falls below bossCallZPos. In BossFight mode it then sends Ready to
 * the object tagged Boss and destroys its whole GameObject; in BossRush mode it removes only this
 * component.
 */
using UnityEngine;

public class BossCaller : MonoBehaviour
{
    private Transform _transform;
    public float bossCallZPos;
    public enum BossCallKind
    {
        BossFight = 0,
        BossRush = 1
    }
    public BossCallKind bossCallType;
    private GameObject obj_Boss;

    // Use this for initialization
    void Start()
    {
		_transform = GetComponent<Transform>();
		obj_Boss = GameObject.FindWithTag("Boss");
    }

    // Update is called once per frame
    void Update()
    {
        if (_transform.position.z < bossCallZPos)
        {
			switch (bossCallType)
            {
                case BossCallKind.BossFight:
				obj_Boss.SendMessage("Ready");
                    Destroy(gameObject);
                    break;
                case BossCallKind.BossRush:
                    Destroy(this);
                    break;
            }
        }
    }
}

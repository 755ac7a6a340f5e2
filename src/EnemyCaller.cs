/*
 * Waits until this object's z drops below callZPos and then, once only, starts a coroutine that
 * takes enemyAmount enemies from the pool one at a time, delayTime seconds apart. Each enemy is
 * placed on a chosen lane, shifted by distanceY, distanceZ and a random spread. When all are
 * placed, the caller destroys itself. If isMoving is false, the caller also leaves its parent when
 * the spawn starts, so it stops following that parent.
 */
using UnityEngine;
using System.Collections;

public class EnemyCaller : MonoBehaviour
{
    private Transform _transform;


    /// <summary>
    /// Random picks one of the three fixed lanes again for each spawned enemy.
    /// </summary>
    public enum AppearLine
    {
        Left, Center, Right, Random
    }

    public AppearLine appearLine = AppearLine.Random;

    public float distanceY;
    public float distanceZ = 10f;
    public float callZPos;

    public int enemyIndex;
    public int enemyAmount;

    public Vector3 randomPosition = Vector3.zero;

    public float delayTime = 0.5f;

    public bool isMoving = true;


    private Vector3 playerPosition = Vector3.zero;

    /// <summary>
    /// Set together with the coroutine start, so Update triggers the spawn only once.
    /// </summary>
    private bool isCalled = false;

    // Use this for initialization
    void Start()
    {

        _transform = GetComponent<Transform>();

    }

    // Update is called once per frame
    void Update()
    {

        if (_transform.position.z < callZPos && !isCalled)
        {
       
            // enemyIndex is one-based here: a value of 3 asks the pool for index 2.
            StartCoroutine(EnemyCall(enemyAmount, enemyIndex - 1, delayTime));
            isCalled = true;

            if (!isMoving) {
                _transform.SetParent(null);

            }

           


        }

    }

    void OnDestroy() {

        StopAllCoroutines();
    
    }

	private IEnumerator EnemyCall(int number, int index, float time)
	{
        yield return null;

        if(playerPosition == Vector3.zero) {

            playerPosition = GameObject.FindGameObjectWithTag("Dragon").transform.position;
        
        }

        for (int i = 0; i < number; i++) {
            GameObject obj_Enemy = EnemyManager.instance.GetEnemyFromPool(index, GamePlayManager.instance.currentPhase, _transform.position);

            Vector3 thePosition = Vector3.zero;

            switch (appearLine) {

                case AppearLine.Left:

                    thePosition = CommonValue.CommonPosition.LEFTLINE;

                    break;

                case AppearLine.Center:

                    thePosition = CommonValue.CommonPosition.CENTERLINE;

                    break;

                case AppearLine.Right:

                    thePosition = CommonValue.CommonPosition.RIGHTLINE;

                    break;

                case AppearLine.Random:

                    // Integer Random.Range excludes its upper bound, so this returns 0, 1 or 2
                    // with equal chance.
                    switch (Random.Range(0, 3)) {
                        
                        case 0:

                            thePosition = CommonValue.CommonPosition.LEFTLINE;

                            break;

                        case 1:

                            thePosition = CommonValue.CommonPosition.CENTERLINE;

                            break;

                        case 2:

                            thePosition = CommonValue.CommonPosition.RIGHTLINE;

                            break;

                    }

                    break;

            }
            

            thePosition.y += distanceY;
            thePosition.z += distanceZ;

            // Each axis gets a uniform offset within plus or minus the matching randomPosition
            // component; a zero component adds nothing.
            thePosition.x += Random.Range(-randomPosition.x, randomPosition.x);
            thePosition.y += Random.Range(-randomPosition.y, randomPosition.y);
            thePosition.z += Random.Range(-randomPosition.z, randomPosition.z);

            // Only x is clamped, which keeps the enemy between the left and right lanes. For
            // example, a left-lane point pushed 2 units further left is pulled back to the left
            // lane's x.
            thePosition.x = Mathf.Clamp(thePosition.x, CommonValue.CommonPosition.LEFTLINE.x, CommonValue.CommonPosition.RIGHTLINE.x);

            obj_Enemy.GetComponent<EnemyBase>().SetAppearPosition(thePosition);

            if (obj_Enemy.activeSelf)
            {
                obj_Enemy.SendMessage("Ready");
            }

            

            yield return new WaitForSeconds(time);
        }

        // The caller is removed only after the delay that follows the last enemy has passed.
        Destroy(this.gameObject);

        yield break;
	}
}

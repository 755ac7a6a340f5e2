/*
 * Adds a one-second iTween move to a given world position.
 */
using UnityEngine;

public class EnemyBullet_Constant_Boss01Breath : EnemyBullet_Constant {

    public void moveToPosition(Vector3 vPosition)
    {

        iTween.MoveTo(gameObject, vPosition, 1f);

    }
}

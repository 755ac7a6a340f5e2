/*
 * Follow camera for the object tagged Dragon. Each LateUpdate it eases toward a point scaled from
 * the target's x and y and placed distanceFromTarget behind it; while the dragon is dead it
 * follows the last position recorded in the Normal state. Panning and boost set a target field of
 * view and distance, and the ZoomProcess coroutine moves toward them each frame. When neither
 * boost nor panning is active, LateUpdate moves the field of view back toward defaultPerspective,
 * which SetEnemyBehind switches between 60 and 75.
 */
using UnityEngine;
using System.Collections;

public class CameraMove : MonoBehaviour
{
    /// <summary>
    /// Scales the target's x and y; for example, 0.5 makes the camera follow half of the dragon's
    /// sideways offset.
    /// </summary>
    public Vector2 rateByTargetPosition;

    public float distanceFromTarget = 6f;
    public float zoomSpeed = 10f;

    public float behindZoomSpeed = 10f;
    public float defaultDistance = 6f;
    public float defaultPerspective = 60f;
    private float targetPerspectiveValue = 60f;
    private float targetDistanceFromTarget = 6f;

    public float panAngle;
    private bool isPanning;

    private Vector3 myLocalPosition = Vector3.zero;
    private Transform targetTransform;

    private Vector3 prevPlayerPosition = Vector3.zero;

    private bool enemeyBehindCamera;
    private bool isBoosting;

    private Vector2 targetRateByTarget;

    void Awake()
    {
        // Recorded once; the shake coroutine puts the camera back here when it ends.
        myLocalPosition = transform.position;
        targetTransform = GameObject.FindGameObjectWithTag("Dragon").transform;
    }

    void OnEnable()
    {
        transform.position = new Vector3(0f, 2f, distanceFromTarget);
        transform.eulerAngles = new Vector3(12.98f, 0f, 0f);
    }

    void LateUpdate()
    {
        if (GamePlayManager.instance.state == CommonValue.GameState.Scene)
        {
            return;
        }
        Vector3 movePosition = targetTransform.position;

        if (DragonControl.instance.State == DragonControl.DragonState.Die)
        {
            movePosition = prevPlayerPosition;
        }

        // Example: a target at x 4 with rate.x 0.5 gives x 2; y is scaled first and then raised by
        // 2.
        movePosition.x *= rateByTargetPosition.x;
        movePosition.y *= rateByTargetPosition.y;

        movePosition.z = targetTransform.position.z - distanceFromTarget;
        movePosition.y += 2f;

        iTween.MoveUpdate(this.gameObject, movePosition, 0.1f);

        if (isPanning)
        {
            // Pitch follows the target's height: with panAngle 20 it is 20 at y 0 and 40 at y 4.
            iTween.RotateTo(this.gameObject, new Vector3((panAngle * (targetTransform.position.y + 4f) / 4f), 0f, 0f), 1f);
        }

        if(DragonControl.instance.State == DragonControl.DragonState.Normal)
        {
            prevPlayerPosition = targetTransform.position;
        }

        if(!isBoosting && !isPanning)
        {
            Camera.main.fieldOfView = Mathf.MoveTowards(Camera.main.fieldOfView, defaultPerspective, behindZoomSpeed * Time.deltaTime);
        }

    }

    #region Camera_Behavior
    public void SetEnemyBehind(bool bActive)
    {
        enemeyBehindCamera = bActive;
        if(bActive)
        {
            defaultPerspective = 75f;
        }
        else
        {
            defaultPerspective = 60f;
        }
    }
    public void PanningUpDown(float angle)
    {
        iTween.RotateTo(this.gameObject, new Vector3(angle, 0f, 0f), 1f);
        panAngle = angle;

        isPanning = true;
        // The coroutine is started by its string name, so stopping it by the same name ends the
        // running one before it restarts with the new targets.
        StopCoroutine("ZoomProcess");
        targetPerspectiveValue = 90;
        StartCoroutine("ZoomProcess");
    }
    public void PanningOff()
    {
        iTween.RotateTo(this.gameObject, new Vector3(13f, 0f, 0f), 1f);
        isPanning = false;
        StopCoroutine("ZoomProcess");
        targetPerspectiveValue = defaultPerspective;
        StartCoroutine("ZoomProcess");
    }

    IEnumerator ZoomProcess()
    {
        yield return null;

        // Loops until both values match exactly; MoveTowards lands on its target, so the loop does
        // end. Distance moves at 15% of zoomSpeed.
        while (Camera.main.fieldOfView != targetPerspectiveValue || distanceFromTarget != targetDistanceFromTarget)
        {
            Camera.main.fieldOfView = Mathf.MoveTowards(Camera.main.fieldOfView, targetPerspectiveValue, zoomSpeed * Time.deltaTime);
            distanceFromTarget = Mathf.MoveTowards(distanceFromTarget, targetDistanceFromTarget, zoomSpeed * Time.deltaTime * 0.15f);
            yield return new WaitForEndOfFrame();
        }
    }
    #endregion
    #region Boost_Behavior
    public void BoostOn()
    {
        isBoosting = true;
        StopCoroutine("ZoomProcess");
        targetDistanceFromTarget = 3f;
        targetPerspectiveValue = 75f;
        StartCoroutine("ZoomProcess");
        // The shake lasts 100 seconds unless BoostOff's StopAllCoroutines ends it first.
        PlayCameraShake(100f, 0.5f);
    }
    public void BoostOff()
    {
        // This also stops a running shake before the zoom restarts.
        StopAllCoroutines();
        StopCoroutine("ZoomProcess");
        targetDistanceFromTarget = defaultDistance;
        targetPerspectiveValue = defaultPerspective;
        StartCoroutine("ZoomProcess");
        isBoosting = false;
    }
    #endregion
    #region CameraShake
    public void PlayCameraShake(float shakeTime, float shakeSense)
    {
        StartCoroutine(CameraShakeProcess(shakeTime, shakeSense));
    }
    IEnumerator CameraShakeProcess(float shakeTime, float shakeSense)
    {
        yield return null;

        float elapsedTime = 0f;

        while (elapsedTime < shakeTime)
        {
            elapsedTime += Time.deltaTime;

            Vector3 pos = Vector3.zero;

            pos.x = Random.Range(-shakeSense, shakeSense);
            pos.y = Random.Range(-shakeSense, shakeSense);
            pos.z = Random.Range(-shakeSense, shakeSense);

            this.transform.position += pos;

            yield return new WaitForEndOfFrame();
        }
        // Goes back to the position recorded in Awake, not to the current follow position.
        transform.position = myLocalPosition;
    }
    #endregion
}

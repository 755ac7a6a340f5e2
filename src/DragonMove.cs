/*
 * Moves the dragon freely in the x/y plane from a mouse drag on non-mobile platforms. On mobile it
 * only sorts single-finger swipes into lastSwipe and lastSwipeTime and produces no movement. Each
 * frame, UpdateMovement turns the per-frame pointer delta into a movement scaled by sensitivity
 * and Time.deltaTime, eases animRot toward the raw delta, and passes animRot to the Animator and
 * MeControl. The dragon is translated only in the Normal state; its position is then clamped to
 * ±moveLimit with z forced to 0, and the renderer's alpha grows with distance from the origin.
 */
using UnityEngine;

public class DragonMove : MonoBehaviour
{
    /// <summary>
    /// Result of the last mobile swipe, reset to None on each new touch; lastSwipeTime records when
    /// it was found.
    /// </summary>
    public SwipeDirection lastSwipe;
    float startTime;
    public float lastSwipeTime;

    Vector2 startPos;
    bool couldBeSwipe;
    /// <summary>
    /// On mobile, horizontal drift of more than this many pixels during a touch disqualifies it as
    /// a swipe.
    /// </summary>
    public float comfortZone = 70; //maximum swipe width
    public float minSwipeDist = 14.0f;
    public float maxSwipeTime = 0.5f;

    public enum SwipeDirection
    {
        None,
        Up,
        Down,
        Left,
        Right
    }
    public float sensitivity;
    private Transform _transform;
    public Vector2 moveLimit;
    public Vector2 maxSpeed;
    public  Renderer _renderer;
    private Animator anim;
    /// <summary>
    /// True between mouse press and release; while it is set, each frame's pointer change becomes
    /// deltaMove.
    /// </summary>
    private bool bMovingOneHanded;
    public float animRotSpeed = 5f;
    /// <summary>
    /// Smoothed copy of the raw pointer delta, used for the tilt animation parameters.
    /// </summary>
    private Vector2 animRot = Vector2.zero;

    private Vector2 prevMousePos = Vector2.zero;

    private void Start()
    {
        _transform = GetComponent<Transform>();
        anim = GetComponent<Animator>();
    }


    // Update is called once per frame
    void Update()
    {
        UpdateMovement();
    }

    void UpdateMovement()
    {
        Vector3 deltaMove = Vector3.zero;
        if (Application.isMobilePlatform)
        {
            // Only the first touch is read; other fingers are ignored.
            if (Input.touchCount > 0)
            {
                //create touch object
                Touch touch = Input.touches[0];
                //account for ongoing touch events
                switch (touch.phase)
                {
                    //Started
                    case TouchPhase.Began:
                        lastSwipe = SwipeDirection.None;
                        lastSwipeTime = 0;
                        couldBeSwipe = true;
                        startPos = touch.position;
                        startTime = Time.time;
                        break;
                    //Performed
                    case TouchPhase.Moved:
                        //are you too far away from origin with your swipe?
                        if (Mathf.Abs(touch.position.x - startPos.x) > comfortZone)
                        {
                            Debug.Log("Not a swipe. Swipe strayed " + (int)Mathf.Abs(touch.position.x - startPos.x) + "px which is " + (int)((Mathf.Abs(touch.position.x - startPos.x) - comfortZone)) + "px outside the comfort zone.");
                            couldBeSwipe = false;
                        }
                        break;
                    //Ended
                    case TouchPhase.Ended:
                        //Was it a valid swipe?
                        if (couldBeSwipe)
                        {
                            //time = present time - start time
                            float time = Time.time - startTime;
                            //distance = cuclulate vector distance from
                            Vector3 vector = new Vector3(0, touch.position.y, 0) - new Vector3(0, startPos.y, 0);
                            // Distance counts only vertical travel, so a gesture needs more than
                            // minSwipeDist of y movement before any direction is assigned.
                            float distance = vector.magnitude;

                            //this is a valid touch to make it a valid swipe
                            //valid touch = hold time was short
                            // && minimum distance was met to disqualify the touch
                            if (time < maxSwipeTime && distance > minSwipeDist)
                            {
                                //check the direction and cast enum to that direction (0 degrees is to the left, 90 up)
                                float swipeAngle = Mathf.Atan2(touch.position.y - startPos.y, startPos.x - touch.position.x) * Mathf.Rad2Deg;
                                // The angle uses startPos.x minus the current x, so 0° points left
                                // and 90° points up. Example: (100,100) to (100,300) gives
                                // atan2(200,0) = 90°, Up; (100,100) to (0,120) gives about 11°,
                                // Left. Angles in the 30–60° gaps leave lastSwipe at None.
                                if (swipeAngle > 60 && swipeAngle < 120)
                                {
                                    lastSwipe = SwipeDirection.Up;
                                }
                                else if (swipeAngle < -60 && swipeAngle > -120)
                                {
                                    lastSwipe = SwipeDirection.Down;
                                }
                                else if (swipeAngle > -30 && swipeAngle < 30)
                                {
                                    lastSwipe = SwipeDirection.Left;
                                }
                                else if (swipeAngle > 150 || swipeAngle < -150)
                                {
                                    lastSwipe = SwipeDirection.Right;
                                }
                                //send it back to queriees
                                switch (lastSwipe)
                                {
                                    case SwipeDirection.Up:
                                        break;
                                    case SwipeDirection.Down:
                                        break;
                                    case SwipeDirection.Left:
                                        break;
                                    case SwipeDirection.Right:
                                        break;
                                }
                                //needed to set when to clear the last swipe for single detecting inputs
                                lastSwipeTime = Time.time;
                                Debug.Log("Found a swipe!  Direction: " + lastSwipe);
                            }
                        }
                        break;
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                bMovingOneHanded = true;
                prevMousePos = Input.mousePosition;
            }

            if (Input.GetMouseButtonUp(0))
            {
                bMovingOneHanded = false;
            }

            if (bMovingOneHanded)
            {
                // Raw pixel change since the previous frame; prevMousePos is then advanced so the
                // delta does not accumulate.
                deltaMove.x = Input.mousePosition.x - prevMousePos.x;
                deltaMove.y = Input.mousePosition.y - prevMousePos.y;

                prevMousePos = Input.mousePosition;
            }
        }

        // Cache horizonal movement, sensitivity and framerate independence.
        Vector3 movement = Vector3.zero;
        // Example: a 10 px drag in one frame with sensitivity 0.5 at 60 fps moves about 10 × 0.5 ×
        // 0.0167 ≈ 0.083 units.
        movement.x = deltaMove.x * sensitivity * Time.deltaTime;
        movement.y = deltaMove.y * sensitivity * Time.deltaTime;

        // With no input, animRot returns toward zero by a fixed animRotSpeed × 0.02 per frame (0.1
        // at the default 5), so the return depends on frame rate. With input, it moves toward the
        // raw delta by animRotSpeed × Time.deltaTime.
        if (deltaMove == Vector3.zero)
        {
            animRot = Vector2.MoveTowards(animRot, deltaMove, animRotSpeed * 0.02f);
        }
        else
        {
            animRot = Vector2.MoveTowards(animRot, deltaMove, animRotSpeed * Time.deltaTime);
        }


        anim.SetFloat("AnimRotX", animRot.x);
        anim.SetFloat("AnimRotY", animRot.y);

        MeControl.instance.SetAnimRot(animRot);

        //Apply v movement constraint and velocity constraint.

        if (DragonControl.instance.State == DragonControl.DragonState.Normal)
        {
            // Outside Normal the dragon ignores input but is still clamped and faded below.
            _transform.Translate(movement);
        }

        

        // Built from zero, so z is always reset to 0, and x and y stay within ±moveLimit.
        Vector3 position = Vector3.zero;
        position.x = Mathf.Clamp(_transform.position.x, -moveLimit.x, moveLimit.x);
        position.y = Mathf.Clamp(_transform.position.y, -moveLimit.y, moveLimit.y);
        _transform.position = position;


        Color myColor = _renderer.material.color;
        // Alpha is 0.3 + 0.02 × the squared distance from the origin: 0.3 at the centre and 0.8 at
        // (3,4).
        myColor.a = transform.position.sqrMagnitude * 0.02f + 0.3f;
        _renderer.material.color = myColor;
    }

    /// <summary>
    /// Takes effect on the next frame's movement.
    /// </summary>
    public void ChangeSensitivity(float vValue)
    {
        sensitivity = vValue;
    }
}

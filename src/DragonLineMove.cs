/*
 * Moves the dragon between three fixed lanes and triggers jump or slide animations from mouse
 * input on non-mobile platforms, reading taps and vertical swipes in Update. LineMove updates
 * currentLine and destX, then restarts the MoveSide coroutine, which eases the x position toward
 * destX with iTween every frame. JumpMove sets isJumping, which blocks further jump input until
 * JumpReady clears it and snaps y back to 0. Every action first checks the DragonControl
 * singleton's state: Die and Event ignore input, while Fronzen turns the input into a
 * TryToBreakFrozen call. On mobile builds Update only measures a tap to decide whether to clear
 * the ink filter.
 */
using UnityEngine;
using System.Collections;

public class DragonLineMove : MonoBehaviour
{
    private Transform _transform;
    private Animator _anim;

    //라인 관련 변수
    private LinePosition currentLine = LinePosition.Center;
    /// <summary>
    /// Target x of the current lane, set by LineMove from CommonValue.CommonPosition and read every
    /// frame by MoveSide.
    /// </summary>
    private float destX;

    //x축 이동 스피드
    public float sideMoveSpeed = 16;
    //점프 스피드
    public float jumpPower = 2f;
    //이동 가능여부
    private bool isJumping;


    /// <summary>
    /// Press time and position recorded on mouse down; every release measurement is taken against
    /// these.
    /// </summary>
    float startTime;
    Vector2 startPos;
    /// <summary>
    /// A release is only evaluated as a tap or swipe while this is still true.
    /// </summary>
    bool couldBeSwipe;
    public float comfortZone; //maximum swipe width
    public float minSwipeDist = 14.0f;
    public float maxSwipeTime = 0.5f;
    public SwipeDirection lastSwipe;
    public float lastSwipeTime;

    //스와이프의 유형
    public enum SwipeDirection
    {
        None,
        Up,
        Down,
        Left,
        Right
    }

    //우선은 좌/중/우 3개의 라인만 구현
    private enum LinePosition
    {
        Left,
        Center,
        Right
    }

    private void Awake()
    {
        _transform = GetComponent<Transform>();
        _anim = GetComponent <Animator>();
    }

    void Update()
    {
        // A dead dragon ignores all input, including the middle-button skill shortcut further
        // down.
        if (DragonControl.instance.State == DragonControl.DragonState.Die)
            return;

        //UNITY EDITOR
        if (!Application.isMobilePlatform)
        {            
            bool bClicked = false; ;
            // A left press starts a gesture; the right button, the scroll wheel and the middle
            // button below act directly as lane change, jump/slide and skill shortcuts.
            if (Input.GetMouseButtonDown(0))
            {
                lastSwipe = SwipeDirection.None;
                lastSwipeTime = 0;
                couldBeSwipe = true;
                startPos = Input.mousePosition;
                startTime = Time.time;

                bClicked = true;
            }

            //LineMoveTest
            if (Input.GetMouseButtonDown(1))
                LineMove(false);

            if (Input.GetAxis("Mouse ScrollWheel") > 0)
            {
                JumpMove(true);
            }

            if (Input.GetAxis("Mouse ScrollWheel") < 0)
            {
                JumpMove(false);
            }
            

            //클릭 후 어느 방향으로든 일정 거리가 넘어가면 스왑 불가능 상태로 처리
            if (bClicked && Vector2.Distance(Input.mousePosition, startPos) > comfortZone)
            {
                couldBeSwipe = false;
            }

            // The release is classified by straight-line distance from the press point: over 120
            // px it may be a vertical swipe, under 50 px it is a tap, and anything in between does
            // nothing beyond the ink-filter check.
            if (Input.GetMouseButtonUp(0))
            {
                bClicked = false;

                if (couldBeSwipe)
                {
                    float swipeTime = Time.time - startTime;
                    
                    float distance = Vector2.Distance(Input.mousePosition, startPos);

                    // Pixels per second; if press and release fall in the same frame, swipeTime is
                    // 0 and this becomes infinity, or NaN when distance is also 0.
                    float swipeSpeed = distance / swipeTime;


                    // Any drag longer than 100 px turns the ink filter off, whether or not it also
                    // counts as a swipe.
                    if (distance > 100)
                    {
                        UIManager_GamePlay.instance.SetInkFilter(false);
                    }


                    //일정 거리 이상의 스왑일 경우
                    if(distance > 120)
                    {
                        // A swipe must be quick as well as long: 300 px in 0.2 s gives 1500 px/s
                        // and passes, while 300 px in 0.5 s gives 600 px/s and is ignored.
                        if (swipeTime < 0.7 && swipeSpeed > 1000)
                        {
                            // Upward travel jumps and downward travel slides, but only while
                            // horizontal drift stays under 200 px, so a mostly sideways swipe
                            // changes nothing.
                            if (Input.mousePosition.y - startPos.y > 0 )
                            {
                                if (Mathf.Abs(Input.mousePosition.x - startPos.x) < 200)
                                {
                                    JumpMove(true);
                                }
                            }

                            if (Input.mousePosition.y - startPos.y < 0)
                            {
                                if (Mathf.Abs(Input.mousePosition.x - startPos.x) < 200)
                                {
                                    JumpMove(false);
                                }
                            }
                        }
                    }
                    //클릭일 경우(! 정말 미묘하다! )
                    else if (distance < 50)
                    {
                        // A tap on the right half of the screen moves one lane right; a tap
                        // anywhere else moves one lane left.
                        if (Input.mousePosition.x > Screen.width * 0.5f)
                        {
                            LineMove(false);
                        }

                        //좌반부 터치시 왼쪽 이동                                                
                        else
                        {
                            LineMove(true);
                        }
                    }

                    // The debug readout shows the time, distance and speed of every evaluated
                    // release when a DebugManager exists.
                    if(DebugManager.instance != null)
                    DebugManager.instance.SetText("T : " + swipeTime + " D : " + distance + " V : " + swipeSpeed, 0);
                }
            }

            if (Input.GetMouseButtonDown(2))
            {
                DragonControl.instance.OnClick_SkillButton();
            }

        }

        //SMARTPHONE
        else
        {
            // The mobile path records the same gesture start, but on release it only applies the
            // ink-filter threshold; lane and jump moves are not driven from here.
            if (Input.GetMouseButtonDown(0))
            {

                    lastSwipe = SwipeDirection.None;
                    lastSwipeTime = 0;
                    couldBeSwipe = true;
                    startPos = Input.mousePosition;
                    startTime = Time.time;
            }
            

            if (Input.GetMouseButtonUp(0))
            {

                if (couldBeSwipe)
                {


                    float swipeTime = Time.time - startTime;

                    float distance = Vector2.Distance(Input.mousePosition, startPos);
                    float swipeSpeed = distance / swipeTime;

                    if (distance > 100)
                    {
                        UIManager_GamePlay.instance.SetInkFilter(false);
                    }

                }
            }
        }
    }

    /// <summary>
    /// Shifts one lane toward the given side. A request past an edge lane returns early, so neither
    /// the animation trigger nor the MoveSide restart runs. Example: from Right with isLeft true,
    /// destX becomes CENTERLINE.x and currentLine becomes Center.
    /// </summary>
    public void LineMove(bool isLeft)
    {
        if (DragonControl.instance.State == DragonControl.DragonState.Die)
        {
            return;
        }

        if (DragonControl.instance.State == DragonControl.DragonState.Event)
        {
            return;
        }

        // A frozen dragon spends the input on breaking free instead of moving.
        if (DragonControl.instance.State == DragonControl.DragonState.Fronzen)
        {
            DragonControl.instance.TryToBreakFrozen();
            return;
        }
        
        if (isLeft)
        {
            switch (currentLine)
            {
                case LinePosition.Left:
                    return;
                case LinePosition.Center:
                    destX = CommonValue.CommonPosition.LEFTLINE.x;
                    currentLine = LinePosition.Left;
                    break;
                case LinePosition.Right:
                    destX = CommonValue.CommonPosition.CENTERLINE.x;
                    currentLine = LinePosition.Center;
                    break;
                default:
                    break;
            }

            // The lane still changes during a jump or slide; only the side-step animation trigger
            // is skipped.
            if( isJumping == false )
            _anim.SetTrigger("LineMoveLeft");
        }
        else
        {
            switch (currentLine)
            {
                case LinePosition.Left:
                    destX = CommonValue.CommonPosition.CENTERLINE.x;
                    currentLine = LinePosition.Center;
                    break;
                case LinePosition.Center:
                    destX = CommonValue.CommonPosition.RIGHTLINE.x;
                    currentLine = LinePosition.Right;
                    break;
                case LinePosition.Right:
                    return;
                default:
                    break;
            }

            if (isJumping == false)
            _anim.SetTrigger("LineMoveRight");
        }

        // Stopping by name before starting leaves a single MoveSide running, always heading for
        // the newest destX.
        StopCoroutine("MoveSide");
        StartCoroutine("MoveSide");
    }

    public void JumpMove(bool isUp)
    {
        if (DragonControl.instance.State == DragonControl.DragonState.Die)
        {
            return;
        }

        if (DragonControl.instance.State == DragonControl.DragonState.Event)
        {
            return;
        }

        if (DragonControl.instance.State == DragonControl.DragonState.Fronzen)
        {
            DragonControl.instance.TryToBreakFrozen();
            return;
        }

        //점프 중일 때는 입력 받지 않음
        if(isJumping == true)
        {
            return;
        }

        // Both branches only set the flag and an Animator trigger; no vertical motion is driven
        // here.
        if (isUp)
        {
            isJumping = true;
            _anim.SetTrigger("Jump");
        }
        else
        {
            isJumping = true;
            _anim.SetTrigger("Slide");
        }
    }

    /// <summary>
    /// Ends a jump or slide: sets y back to exactly 0 unless the dragon is dead, and in every case
    /// re-enables JumpMove.
    /// </summary>
    public void JumpReady()
    {
        if(DragonControl.instance.State != DragonControl.DragonState.Die)
        {
            Vector3 pos = _transform.position;
            pos.y = 0f;
            _transform.position = pos;
        }
        isJumping = false;
    }


    public void CrashMove()
    {

    }

    /// <summary>
    /// Each frame re-issues an iTween.MoveUpdate toward destX with a 1-second easeInExpo timing;
    /// the loop exits only when x equals destX exactly, or when a newer LineMove stops it.
    /// </summary>
    IEnumerator MoveSide()
    {
        while (_transform.position.x != destX)
        {
            iTween.MoveUpdate(gameObject, iTween.Hash(
                "position",
                new Vector3(destX, _transform.position.y, _transform.position.z),
                "time",
                1f,
                "easetype",
                iTween.EaseType.easeInExpo));
            yield return new WaitForEndOfFrame();
        }
        yield return null;
    }


    /// <summary>
    /// Rises until y reaches 6.01, then eases back until y is exactly 0, and only then clears
    /// isJumping; each phase issues a 0.5 s easeOutSine MoveUpdate per frame.
    /// </summary>
    IEnumerator MoveJumpProcess()
    {
        //상승
        while (_transform.position.y < 6.01f)
        {
            iTween.MoveUpdate(gameObject, iTween.Hash(
                "position",
                new Vector3(_transform.position.x, 6.01f, _transform.position.z),
                "time",
                0.5f,
                "easetype",
                iTween.EaseType.easeOutSine));
            yield return new WaitForEndOfFrame();
        }

        while (_transform.position.y != 0f)
        {
            iTween.MoveUpdate(gameObject, iTween.Hash("position",
            new Vector3(_transform.position.x, 0f, _transform.position.z),
            "time",
            0.5f, "easetype",
            iTween.EaseType.easeOutSine));
            yield return new WaitForEndOfFrame();
        }

        isJumping = false;
        yield return null;
    }

    /// <summary>
    /// Resets only the lane bookkeeping; destX and the transform are left as they are, so the next
    /// LineMove steps from Center.
    /// </summary>
    public void ResetLine()
    {
        currentLine = LinePosition.Center;
    }
}

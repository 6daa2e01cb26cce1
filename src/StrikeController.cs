/*
 * Turns a one-finger swipe that starts on the ball into a strike, and also offers a randomized AI
 * strike. Update records moved touch positions and tracks the swipe's length and capped speed. A
 * long enough finished swipe is raycast onto controllerLayer to get a flat aim direction.
 * StrikeCoroutine then scales strikeForce by speed, goal distance and swipe length, adds spin from
 * the swipe's bend, and calls Ball.Strike. The static canStrike flag closes after each player
 * strike.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StrikeController : MonoBehaviour
{
    public static event Action StrikeStartedEvent;
    /// <summary>
    /// Given as a fraction of screen height and turned into pixels in Start; it is the minimum
    /// swipe length and the spacing used to pick the aim and spin points.
    /// </summary>
    public float strikeLength;
    public float normalForceDistance = 11f;
    [Range(0, 1f)] public float spinLength;
    public float strikeDelay = 1f;
    [Range(0, 1f)] public float minForceMultiplier;
    /// <summary>
    /// Given in screen heights per second and converted in Start; together with maxSwipeSpeed it
    /// maps swipe speed onto 0..1.
    /// </summary>
    public float minSwipeSpeed;
    public float maxSwipeSpeed;
    public Ball ball;
    public LayerMask controllerLayer;
    public Transform goal;
    public float verticalForce;
    public Vector2 strikeForce;
    public float maxSpinForce;
    public Animator anim;
    public string[] strikeAnims;

    public Transform lookAt;

    [SerializeField]
    private AIStrikeParameters _aiStrikeParameters;
    [SerializeField]
    private SwipeVisualizer _swipeVisualizer;

    private float screenHeight;
    private List<Vector2> swipePositions = new List<Vector2>();
    private bool swipeStarted;
    private Vector3 strikeDirection;
    private float swipeStartTime;
    /// <summary>
    /// Static, so one flag gates every instance; after a player strike it reopens only through
    /// StrikeIsAllowed.
    /// </summary>
    private static bool canStrike;
    private float swipeSpeed;
    private Vector3 lastMousePos;
    private Vector3 lastTouchPos;
    private float swipeLength;

    [SerializeField]
    private bool _canStrikeDebug = true;

    public static bool StrikeIsAllowed
    {
        get { return canStrike; }
        set { canStrike = value; }
    }

    private void Awake()
    {
        canStrike = _canStrikeDebug;
    }

    private void Start()
    {
        InitializeParameters();
    }

	private void InitializeParameters()
	{
		// Runs once; a second call would scale these fields by the screen height again.
		screenHeight = Screen.height;
		minSwipeSpeed *= screenHeight;
		maxSwipeSpeed *= screenHeight;
		strikeLength *= screenHeight;
		spinLength *= screenHeight;
	}



    void Update()
    {
        // Frames with zero touches or with several touches are skipped, and the swipe state is
        // left as it was.
        if (canStrike && Input.touchCount == 1)
        {
            var touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
            	swipeStarted = false;
            	if (!SwipeIsAllowed(touch.position)) return;

                StartSwipe();
                lastTouchPos = touch.position;
                swipeStarted = true;
            }
            else if (swipeStarted)
            {
                // last steps
                if (swipeLength >= strikeLength && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled || swipeLength > 2 * screenHeight))
                {
                    // A swipe counts once it is at least strikeLength long and the finger lifts,
                    // or once it passes two screen heights. If a raycast misses, swipeStarted
                    // stays true and nothing is struck.
                    if (GetStrikeDirection(out strikeDirection))
                    {
                        Strike();
                        _swipeVisualizer.ClearPoints();
                        canStrike = false;
                        swipeStarted = false;
                    }

                    return;
                }


                //normal steps

                Vector3 touchPos = touch.position;
                // A swipe that ends shorter than strikeLength falls through to here and is never
                // struck.
                CalculateSwipeSpeed(Vector2.Distance(touchPos, lastTouchPos));
                VisualizeSwipeSpeed();

                // The Began position is not recorded, so swipePositions[0] is the first moved
                // point.
                if (touch.phase == TouchPhase.Moved)
                {
                    swipePositions.Add(touchPos);
                    lastTouchPos = touchPos;
                }
            }
        }
    }

    private void PlayAnimation(string param)
    {
    }

    /// <summary>
    /// The ball's screen point must lie strictly within ±_swipeZoneFactorX and ±_swipeZoneFactorY
    /// pixels of the touch. With 50 and 10, a ball at (400,300) passes for a touch at (430,305) and
    /// fails for one at (400,312).
    /// </summary>
    private bool SwipeIsAllowed(Vector3 touchStartPosition)
    {
        if (!Camera.main) return false;
        
        var position = Camera.main.WorldToScreenPoint(ball.transform.position);
        
        bool verticalCondition = position.y < touchStartPosition.y + _swipeZoneFactorY &&
            position.y > touchStartPosition.y - _swipeZoneFactorY;
        bool horizontalCondition = position.x < touchStartPosition.x + _swipeZoneFactorX &&
            position.x > touchStartPosition.x - _swipeZoneFactorX;

        return verticalCondition && horizontalCondition;
    }

    /// <summary>
    /// Replays stored values such as lastStrike without raising StrikeStartedEvent or changing
    /// canStrike.
    /// </summary>
    public IEnumerator FakeStrike(StrikeParams strikeParams)
    {
        yield return new WaitForSeconds(strikeDelay);
        ball.Strike(strikeParams.strikeDirection, strikeParams.force, strikeParams.spinForce, strikeParams.spinAngle);
    }


    private void StartSwipe()
    {
        swipePositions.Clear();
        swipeStartTime = Time.time;
        swipeLength = 0;
    }

    /// <summary>
    /// Speed is the total length over the time since Began. Past the cap the length shrinks to
    /// match: with a cap of 2000 px/s at 0.1 s, a length of 300 becomes 200, so very fast swipes
    /// reach strikeLength later.
    /// </summary>
    private void CalculateSwipeSpeed(float delta)
    {
        swipeLength += delta;
        var swipeTime = Time.time - swipeStartTime;
        swipeSpeed = swipeLength / swipeTime;
        if (swipeSpeed > maxSwipeSpeed)
        {
            swipeSpeed = maxSwipeSpeed;
            swipeLength = swipeSpeed * swipeTime;
        }
    }

    private void VisualizeSwipeSpeed()
    {
        // Color.Lerp clamps its factor, so speeds at or below minSwipeSpeed show the slow colors.
        var startColor = Color.Lerp(_swipeVisualizer.SlowSwipe, _swipeVisualizer.FastSwipe, (swipeSpeed - minSwipeSpeed) / (maxSwipeSpeed - minSwipeSpeed));
        var endColor = Color.Lerp(_swipeVisualizer.SlowSwipeEnd, _swipeVisualizer.FastSwipeEnd, (swipeSpeed - minSwipeSpeed) / (maxSwipeSpeed - minSwipeSpeed));
        _swipeVisualizer.SetColors(startColor, endColor);
    }

    /// <summary>
    /// Aims from the first point to the first point farther than strikeLength from it, or else to
    /// the last point, so later curving does not change the aim.
    /// </summary>
    private bool GetStrikeDirection(out Vector3 direction)
    {
        Vector2 start = swipePositions[0];
        Vector2 end = new Vector2();
        bool found = false;
        for (int i = 0; i < swipePositions.Count; i++)
        {
            if (Vector2.Distance(start, swipePositions[i]) > strikeLength)
            {
                found = true;
                end = swipePositions[i];
                break;
            }
        }
        if (!found)
        {
            end = swipePositions[swipePositions.Count - 1];
        }
        if (CalculateDirection(start, end, out direction))
        {
            return true;
        }
        return false;

    }

    /// <summary>
    /// The result is the flat, unnormalized vector between the two hits, and the method returns
    /// false if either ray misses. Equal hits give a zero vector, which StrikeCoroutine treats as
    /// no strike.
    /// </summary>
    private bool CalculateDirection(Vector2 fromScreenPos, Vector2 toScreenPos, out Vector3 direction)
    {
        float maxDistance = 100f;
        direction = new Vector3();
        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(fromScreenPos), out hit, maxDistance, controllerLayer))
        {
            direction = hit.point;
        }
        else
        {
            return false;
        }

        if (Physics.Raycast(Camera.main.ScreenPointToRay(toScreenPos), out hit, maxDistance, controllerLayer))
        {
            direction = hit.point - direction;
            direction.y = 0;
            return true;
        }

        return false;

    }

    /// <summary>
    /// Compares the swipe's opening segment with its closing segment, which runs from the latest
    /// point farther than strikeLength from the last point (or else the second-to-last point) to
    /// the last point. The z angle between the two sets the spin's side and strength.
    /// </summary>
    private void GetSpinForce(out float force, out Quaternion angle)
    {
        Vector2 start = swipePositions[0];
        Vector2 end = new Vector2();
        bool found = false;
        for (int i = 0; i < swipePositions.Count; i++)
        {
            if (Vector2.Distance(start, swipePositions[i]) > strikeLength)
            {
                found = true;
                end = swipePositions[i];
                break;
            }
        }
        if (!found)
        {
            end = swipePositions[swipePositions.Count - 1];
        }
        Vector2 firstVector = end - start;

        start = new Vector2();
        end = swipePositions[swipePositions.Count - 1];
        found = false;
        for (int i = swipePositions.Count - 1; i >= 0; i--)
        {
            if (Vector2.Distance(end, swipePositions[i]) > strikeLength)
            {
                found = true;
                start = swipePositions[i];
                break;
            }
        }
        if (!found)
        {
            start = swipePositions[swipePositions.Count - 2];
        }
        Vector2 secondVector = end - start;

        var z = Quaternion.FromToRotation(firstVector, secondVector).eulerAngles.z;
        angle = z > 180 ? Quaternion.Euler(0, 90, 0) : Quaternion.Euler(0, -90, 0);
        // Turns of 90° to 270° give full spin, and smaller turns scale toward zero: with
        // maxSpinForce 10, a z of 45 or 315 gives 5.
        if (z > 90 && z < 270)
        {
            force = maxSpinForce;
        }
        else if (z < 90)
        {
            force = maxSpinForce * z / 90;
        }
        else
        {
            force = maxSpinForce * (360 - z) / 90;
        }
        
    }

    /// <summary>
    /// Pixels from the ball's screen y up to the top edge; the swipe length is divided by this.
    /// </summary>
    private float GetFromBallToTargetScreenDistance()
    {
        var ballPos = Camera.main.WorldToScreenPoint(ball.transform.position);
        return screenHeight - ballPos.y;
    }

    private void Strike()
    {
        StartCoroutine(StrikeCoroutine());
    }

    private IEnumerator StrikeCoroutine()
    {
        yield return new WaitForSeconds(strikeDelay);
        // With no subscriber to StrikeStartedEvent the coroutine ends and the ball is not struck.
        if (StrikeStartedEvent == null)
        {
            yield break;
        }
        StrikeStartedEvent.Invoke();

        if (strikeDirection.Equals(Vector3.zero))
        {
            yield break;
        }

        // Both factors are clamped to minForceMultiplier..1. With min 500, max 2000 and speed 1250
        // the speed factor is 0.5; a speed of 300 gives −0.13, which is raised to the minimum.
        float speedMultiplier = (swipeSpeed - minSwipeSpeed) / (maxSwipeSpeed - minSwipeSpeed);
        float fromBallToTargetScreenDistance = GetFromBallToTargetScreenDistance();
        float lengthMultiplier = Vector2.Distance(swipePositions[0], swipePositions[swipePositions.Count - 1]) / fromBallToTargetScreenDistance;

        speedMultiplier = Mathf.Clamp(speedMultiplier, minForceMultiplier, 1f);
        lengthMultiplier = Mathf.Clamp(lengthMultiplier, minForceMultiplier, 1f);

        // strikeForce gains a z of 0. Its x ends up as the horizontal push, and its y, plus
        // verticalForce scaled by swipe length, becomes the upward push.
        Vector3 force = strikeForce * speedMultiplier;
        force *= DistanceMultiplier();

        force.y += verticalForce * lengthMultiplier;
        float spinForce = 0;
        Quaternion spinAngle = new Quaternion();
        GetSpinForce(out spinForce, out spinAngle);

        lastStrike = new StrikeParams(strikeDirection, force, spinForce, spinAngle);
        ball.Strike(strikeDirection, force, spinForce, spinAngle);
    }

    //AI Methods
    public void AIStrike()
    {
        // The event fires at once, and the ball is struck 3 seconds plus strikeDelay later.
        if (StrikeStartedEvent == null) return;
        StrikeStartedEvent.Invoke();
        StartCoroutine(AIStrikeCoroutine());
    }

    IEnumerator AIStrikeCoroutine()
    {
        yield return new WaitForSeconds(3);
        PlayAnimation("Speed");
        yield return new WaitForSeconds(strikeDelay);
        ball.transform.LookAt(goal);
        Vector3 aiStrikeDirection = GetRandomStrikeDirection();
        Vector3 aiStrikeForce = strikeForce;
        float aiSpinForce = GetRandomSpinForce();
        Quaternion aiSpinForceAngle = GetSpinAngle(aiStrikeDirection);
        ball.Strike(aiStrikeDirection, aiStrikeForce, aiSpinForce, aiSpinForceAngle);
    }

    private Vector3 GetRandomStrikeDirection()
    {
        // Random y from 0.1 to AllowableTopPoint and random x around forward.x. Ball.Strike
        // normalizes this vector and scales it by strikeForce.x, so the y part adds lift.
        var top = UnityEngine.Random.Range(0.1f, _aiStrikeParameters.AllowableTopPoint);
        var side = UnityEngine.Random.Range(Ball.BallTransform.forward.x - _aiStrikeParameters.AllowableLeftPoint,
            Ball.BallTransform.forward.x + _aiStrikeParameters.AllowableRightPoint);
        return new Vector3(side, top, Ball.BallTransform.forward.z);
    }

    private float GetRandomSpinForce()
    {
        return UnityEngine.Random.Range(0f, maxSpinForce);
    }


    private Quaternion GetSpinAngle(Vector3 strikeDirection)
    {
        return UnityEngine.Random.Range(-1f, 1f) > 0 ? Quaternion.Euler(0, 90, 0) : Quaternion.Euler(0, -90, 0);
    }


    //Helper Methods
    private float DistanceMultiplier()
    {
        var ballPos = ball.transform.position;
        var targetPos = goal.position;
        // With base 11, a ball 11 units from the goal gets a multiplier of 1, and one 22 units
        // away gets about 1.29.
        return Mathf.Log(Vector3.Distance(ballPos, targetPos), normalForceDistance);
    }

    [Serializable]
    private class AIStrikeParameters
    {
        public float AllowableBottomPoint;
        public float AllowableTopPoint;
        public float AllowableLeftPoint;
        public float AllowableRightPoint;
    }

    [Serializable]
    public class StrikeParams
    {
        public Vector3 strikeDirection;
        public Vector3 force;
        public float spinForce;
        public Quaternion spinAngle;
        public StrikeParams()
        {
            
        }
        public StrikeParams(Vector3 strikeDirection, Vector3 force, float spinForce, Quaternion spinAngle)
        {
            this.strikeDirection = strikeDirection;
            this.force = force;
            this.spinForce = spinForce;
            this.spinAngle = spinAngle;
        }
    }

    public static StrikeParams lastStrike;

	[SerializeField]
    private float _swipeZoneFactorY = 10;

	[SerializeField]
	private float _swipeZoneFactorX = 50;

	public void SetPosition(Transform target)
	{
		transform.position = target.position;
		transform.LookAt(lookAt);
	}
}

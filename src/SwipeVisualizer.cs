/*
 * Draws the current swipe as a LineRenderer trail. A touch that begins with the ball's screen
 * point inside a small box around it raises OnSwipeStarted, clears the static lastSwipe positions
 * and starts recording. Each later Moved touch adds a vertex placed in world space in front of the
 * camera and also stores it in lastSwipe. Lifting the finger empties the line but keeps lastSwipe.
 * StrikeController colors the line through SetColors and empties it after a strike with
 * ClearPoints.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(LineRenderer))]
public class SwipeVisualizer : MonoBehaviour
{
    public static event Action OnSwipeStarted;
    public class LastSwipe
    {
        public Color startColor, endColor;
        public List<Vector3> positions = new List<Vector3>();
    }
    [SerializeField]
    private Camera _mainCamera;
    private float _cameraDistanceFactor;
    private LineRenderer _lineRenderer;
    private int _vertexCount;
    /// <summary>
    /// Shared by all instances; its positions are cleared only when a new allowed swipe begins.
    /// </summary>
    public static LastSwipe lastSwipe = new LastSwipe();
    public float CameraDistance = 30;
    [SerializeField]
    private Color _fastSwipe = Color.yellow;
    public Color FastSwipe
    {
        get { return _fastSwipe; }
    }
    [SerializeField]
    private Color _fastSwipeEnd = Color.yellow;
    public Color FastSwipeEnd
    {
        get { return _fastSwipeEnd; }
    }
    [SerializeField]
    private Color _slowSwipe = Color.green;
    public Color SlowSwipe
    {
        get { return _slowSwipe; }
    }
    [SerializeField]
    private Color _slowSwipeEnd = Color.green;
    public Color SlowSwipeEnd
    {
        get { return _slowSwipeEnd; }
    }
    
	[SerializeField]
    private float _swipeZoneFactorY = 10;

	[SerializeField]
	private float _swipeZoneFactorX = 50;

	private bool _stopped = true;
    void Start()
    {
        _lineRenderer = GetComponent<LineRenderer>();
        _lineRenderer.SetVertexCount(_vertexCount);
    }


    void Update()
    {
        if (Input.touchCount == 1)
        {
            var touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                if (!TouchIsAllowed(touch.position)) return;
                Begin();
            }
            else if (touch.phase == TouchPhase.Moved && !_stopped && Time.timeScale > 0)
            {
                // Points are added only between an allowed Began and the end of the touch, and not
                // while timeScale is 0.
                AddNewPosition(touch.position);

            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                // The trail disappears as soon as the finger lifts, even when no strike follows.
                _lineRenderer.SetVertexCount(_vertexCount = 0);
                End();
            }
        }
    }

	private bool TouchIsAllowed(Vector3 touchStartPosition)
	{
		if (!Camera.main) return false;
		
		// Relies on Ball.BallTransform, which a Ball sets in its Awake.
		var position = Camera.main.WorldToScreenPoint(Ball.BallTransform.position);
		
		bool verticalCondition = position.y < touchStartPosition.y + _swipeZoneFactorY &&
		position.y > touchStartPosition.y - _swipeZoneFactorY;
		bool horizontalCondition = position.x < touchStartPosition.x + _swipeZoneFactorX &&
		position.x > touchStartPosition.x - _swipeZoneFactorX;

		return verticalCondition && horizontalCondition;
	}

    private void AddNewPosition(Vector3 screenPoint)
    {
        UpdateCameraDistanceFactor();
        _lineRenderer.SetVertexCount(++_vertexCount);
        // The depth is the camera distance factor, so every vertex lies the same distance in front
        // of Camera.main.
        Vector3 worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, _cameraDistanceFactor));
        _lineRenderer.SetPosition(_vertexCount - 1, worldPoint);
        lastSwipe.positions.Add(worldPoint);

    }

    private void UpdateCameraDistanceFactor()
    {
        // Computed from _mainCamera's field of view with a floor of 0.55: CameraDistance 30 at 60°
        // gives 0.5, which is raised to 0.55, and at 40° it gives 0.75.
        _cameraDistanceFactor = CameraDistance / _mainCamera.fieldOfView;
        if (_cameraDistanceFactor < 0.55f)
        {
            _cameraDistanceFactor = 0.55f;
        }
    }

    public void SetColors(Color startColor, Color endColor)
    {
        _lineRenderer.SetColors(startColor, endColor);
        lastSwipe.startColor = startColor;
        lastSwipe.endColor = endColor;
    }

    public void ClearPoints()
    { 
        _lineRenderer.SetVertexCount(_vertexCount = 0);
    }
    private void Begin()
    {
        if (OnSwipeStarted != null) OnSwipeStarted();
        lastSwipe.positions.Clear();
        _stopped = false;
    }

    private void End()
    {
        _stopped = true;
    }

}

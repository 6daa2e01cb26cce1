/*
 * Moves the ball when it is struck and keeps bending its flight sideways until it touches
 * anything. Every collision is also passed on through the static CollisionEnteredEvent.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Ball : MonoBehaviour
{
    private Rigidbody rb;
    private bool isStriked;
    private Vector3 spinDirection;
    private float spinForce;
    private Vector3 startLocalPos;
    private Quaternion spinForceAngle;

    public static event Action<Collision> CollisionEnteredEvent;

    /// <summary>
    /// Set by whichever Ball awoke last; StrikeController and SwipeVisualizer read the ball through
    /// these.
    /// </summary>
    private static Transform _ballTransform;
    private static Rigidbody _ballRigidbody;

    public static Transform BallTransform
    {
        get { return _ballTransform; }
    }
    public static Rigidbody BallRigidbody
    {
        get { return _ballRigidbody; }
    }

    private void Awake()
    {
        startLocalPos = transform.localPosition;
        rb = GetComponent<Rigidbody>();
        _ballRigidbody = rb;
        _ballTransform = transform;
    }
    private void FixedUpdate()
    {
        if (isStriked)
        {
            // Spin pushes across the horizontal heading: the velocity is flattened, normalized,
            // scaled, then turned by spinForceAngle (±90° about y from StrikeController). With no
            // horizontal velocity the vector stays zero and no force is added.
            Vector3 spinForceDirection = rb.velocity;
            spinForceDirection.y = 0;
            spinForceDirection.Normalize();
            spinForceDirection *= spinForce;
            spinForceDirection = spinForceAngle * spinForceDirection;
            rb.AddForce(spinForceDirection);
        }
    }
    private void OnCollisionEnter(Collision other)
    {
        isStriked = false;
        string tag = other.gameObject.tag;
        if (tag.Equals("Player") || tag.Equals("Obstacle") || tag.Equals("Net") || tag.Equals("Wall"))
        {
            if (tag.Equals("Net"))
            {
                // A Net hit cuts the velocity to a third, so (9,3,0) becomes (3,1,0).
                _ballRigidbody.velocity /= 3;
            }
        }
        if (CollisionEnteredEvent != null) CollisionEnteredEvent.Invoke(other);
    }
    public void Strike(Vector3 strikeDirection, Vector3 strikeForce, float spinForce, Quaternion spinForceAngle)
    {
        // Only the direction of strikeDirection counts; strikeForce.x pushes along it and
        // strikeForce.y pushes straight up.
        strikeDirection.Normalize();
        rb.AddForce(strikeDirection * strikeForce.x, ForceMode.Acceleration);
        rb.AddForce(Vector3.up * strikeForce.y, ForceMode.Acceleration);
        this.spinForce = spinForce;
        this.spinForceAngle = spinForceAngle;
        isStriked = true;
    }
    public void Reset()
    {
        transform.localPosition = startLocalPos;
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;
    }
}

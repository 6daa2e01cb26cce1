// Replacement of the free-kick kit's GoalKeeper: moves along its line to meet the flying ball and saves what it touches.
using UnityEngine;

public class GoalKeeper : MonoBehaviour
{
    public static GoalKeeper Share;

    /// <summary>
    /// 1 once the goalkeeper touched the ball in this turn; a pole hit clears it.
    /// </summary>
    public int _isTouchedTheBall;

    [SerializeField]
    private Renderer _renderer;

    private Vector3 _startPosition;

    void Awake()
    {
        Share = this;
        _startPosition = transform.position;
        Shoot.EventDidPrepareNewTurn += ResetPosition;
    }

    void OnDestroy()
    {
        Shoot.EventDidPrepareNewTurn -= ResetPosition;
    }

    /// <summary>
    /// Moves only while the ball flies toward the goal, sideways to the ball at its level's speed.
    /// </summary>
    void FixedUpdate()
    {
        if (Ball.BallRigidbody.velocity.z < 1)
        {
            return;
        }
        var position = transform.position;
        position.x = Mathf.MoveTowards(position.x, Ball.BallTransform.position.x, GoalKeeperLevel.share.getSpeed() * Time.fixedDeltaTime);
        transform.position = position;
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Ball"))
        {
            _isTouchedTheBall = 1;
        }
    }

    private void ResetPosition()
    {
        transform.position = _startPosition;
        _isTouchedTheBall = 0;
    }

    public void SetUniform(Country country)
    {
        _renderer.materials[0].mainTexture = (Texture2D)Resources.Load("Uniform/GoalKeeper/GoalKeeper_" + country);
    }
}

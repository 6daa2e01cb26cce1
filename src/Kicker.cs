/*
 * Inspector-configured kicker MonoBehaviour. It moves behind the ball on each new turn, shows or
 * hides itself on MatchLogic.OnNextTurn, and plays its kick trigger after a delay on AI turns. It
 * subscribes in Awake and unsubscribes in OnDestroy, because the static events would otherwise
 * keep calling a destroyed object.
 */
using UnityEngine;

public class Kicker : MonoBehaviour
{
    [SerializeField]
    private Transform _transform;

    [SerializeField]
    private Animator _animator;

    [SerializeField]
    private new Renderer _renderer;

    [SerializeField]
    private string _kickAnimationTrigger;

    [SerializeField]
    private float _xBallPositionFactor = -3f;

    [SerializeField]
    private float _zBallPositionFactor = -5f;

    [SerializeField]
    private float _kickAnimationDelay = 1.75f;

    public static Kicker Instance;

    void Awake()
    {
        // Each instance that wakes overwrites Instance, so the last one to wake is the one
        // exposed.
        Instance = this;

        SignForEvents();
    }

    void OnDestroy()
    {
        UnSignForEvents();
    }

    private void SignForEvents()
    {
        Shoot.EventDidPrepareNewTurn += ResetPosition;
        MatchLogic.OnNextTurn += SetKickerActiveState;
        MatchLogic.OnAITurn += DoKick;
    }

    private void UnSignForEvents()
    {
        Shoot.EventDidPrepareNewTurn -= ResetPosition;
        MatchLogic.OnNextTurn -= SetKickerActiveState;
        MatchLogic.OnAITurn -= DoKick;
    }

    private void ResetPosition()
    {
        var ballPosition = Ball.BallTransform.position;
        _transform.position = new Vector3(ballPosition.x + _xBallPositionFactor, _transform.position.y, ballPosition.z + _zBallPositionFactor);
        _transform.LookAt(Ball.BallTransform);
    }

    private void SetKickerActiveState(bool activeState)
    {
        gameObject.SetActive(activeState);
    }

    private void DoKick()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        RunAfter.runAfter(gameObject, PlayAnimation, _kickAnimationDelay);
    }

    private void PlayAnimation()
    {
        _animator.SetTrigger(_kickAnimationTrigger);
    }

    public void SetUniform(Country country)
    {
        // The renderer needs at least three materials. The texture path is built by concatenating
        // the name of the Country value onto Uniform/Player/Player_.
        _renderer.materials[2].mainTexture = (Texture2D)Resources.Load("Uniform/Player/Player_" + country);
    }
}

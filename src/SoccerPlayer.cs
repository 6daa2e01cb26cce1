/*
 * Builds a behaviour state from the role set in the Inspector and forwards collisions to it.
 * Kicking and moving players build their state once in Awake. Wall players skip Awake and rebuild
 * the state on every OnEnable, disabling the old one first and dropping the body to ground height.
 * OnDestroy lets the state remove its static subscriptions.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class SoccerPlayer : MonoBehaviour
{
    [SerializeField]
    private SoccerPlayerRole _soccerPlayerRole;

    [SerializeField]
    new private Renderer _renderer;

    [SerializeField]
    private Transform _soccerPlayerTransform;

    [SerializeField]
    private bool _hasCollider;

    private ISoccerPlayerState _currentState;

    void Awake()
    {
        // Unity calls OnEnable after Awake on active objects, so a wall player's first state comes
        // from OnEnable.
        if (_soccerPlayerRole == SoccerPlayerRole.Walling)
        {
            return;
        }

        InitializeCurrentState();
    }

    void OnEnable()
    {
        if (_soccerPlayerRole != SoccerPlayerRole.Walling)
        {
            return;
        }
        if (_currentState != null)
        {
            _currentState.DisableState();
        }
        InitializeCurrentState();
        ResetTransform();
    }

    void OnDestroy()
    {
        // Unsubscribes the state from static events; a wall player never enabled has no state.
        if (_currentState != null)
        {
            _currentState.DisableState();
        }
    }

    private void ResetTransform()
    {
        // Keeps x and z and sets y to 0; for example, (3, 0.7, 12) becomes (3, 0, 12).
        _soccerPlayerTransform.position = new Vector3(_soccerPlayerTransform.position.x, 0, _soccerPlayerTransform.position.z);
    }

    private void InitializeCurrentState()
    {
        switch (_soccerPlayerRole)
        {
            case SoccerPlayerRole.Kicking:
                _currentState = new KickState();
                break;
            case SoccerPlayerRole.Moving:
                _currentState = new MoveState();
                break;

            case SoccerPlayerRole.Walling:
                _currentState = new WallState();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        _currentState.InitializeState(gameObject);
    }

    void OnCollisionEnter(Collision other)
    {
        // Only players flagged in the Inspector pass collisions to their state. Of the shown
        // states, only WallState reacts to them.
        if (_hasCollider)
        {
            _currentState.OnCollision();
        }
    }

    public void SetUniform(Country country)
    {
        _renderer.materials[2].mainTexture = (Texture2D)Resources.Load("Uniform/Player/Player_" + country);
    }
}

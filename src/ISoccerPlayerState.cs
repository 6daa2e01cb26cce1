/*
 * A player state bound to a GameObject that updates animation and position and reacts to
 * collisions.
 */
using UnityEngine;

public interface ISoccerPlayerState
{
    void InitializeState(GameObject gameObject);
    void DisableState();
    void UpdateAnimation();
    void UpdatePosition();
    void OnCollision();
}

/*
 * Plays one run animation per runner: Start uses RunAfter to fire the first trigger in
 * _runAnimationTriggers after _runAnimationDelay seconds, and skips inactive objects. SetUniform
 * swaps the third material's texture for the country's uniform.
 */
using UnityEngine;

public class Runner : MonoBehaviour
{
    [SerializeField]
    private Transform _transform;

    [SerializeField]
    private Animator _animator;

    [SerializeField]
    new private Renderer _renderer;

    [SerializeField]
    private string[] _runAnimationTriggers;


    [SerializeField]
    private float _runAnimationDelay;

    void Start()
    {
        Run();
    }

    private void SignForEvents()
    {
        // SignForEvents is never called, so ResetPosition is not subscribed.
        MatchLogic.OnNextTurn += ResetPosition;
    }

    private void ResetPosition(bool turn)
    {
    }


    private void Run()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        RunAfter.runAfter(gameObject, PlayAnimation, _runAnimationDelay);
    }

    private void PlayAnimation()
    {
        // At least one trigger must be configured; only the first is used.
        _animator.SetTrigger(_runAnimationTriggers[0]);
    }

    public void SetUniform(Country country)
    {
        _renderer.materials[2].mainTexture = (Texture2D)Resources.Load("Uniform/Player/Player_" + country);
    }
}

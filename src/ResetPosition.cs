/*
 * Records the object's local position and rotation at Start and restores them on Reset.
 */
using UnityEngine;

public class ResetPosition : MonoBehaviour
{
    private Transform tran;
    private Vector3 startPos;
    private Quaternion startRot;
    private void Start()
    {
        Init();
    }

    private void Init()
    {
        tran = GetComponent<Transform>();
        startPos = tran.localPosition;
        startRot = tran.localRotation;
    }

    public void Reset()
    {
        // Reset can run before Start; initializing here records the current pose as the start
        // pose.
        if (tran == null)
        {
            Init();
        }
        tran.localPosition = startPos;
        tran.localRotation = startRot;

    }
}

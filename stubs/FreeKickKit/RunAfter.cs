// Replacement of the free-kick kit's RunAfter: runs an action once, after some game time, on an object.
using System;
using UnityEngine;

public class RunAfter : MonoBehaviour
{
    private Action _action;

    public static void runAfter(GameObject gameObject, Action action, float seconds)
    {
        var runAfter = gameObject.AddComponent<RunAfter>();
        runAfter._action = action;
        runAfter.Invoke("Run", seconds);
    }

    private void Run()
    {
        _action();
        Destroy(this);
    }
}

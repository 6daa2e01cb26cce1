using System;
using UnityEngine;

/// <summary>
/// Places an object in a scene the way the editor would: its component added to an inactive object,
/// the references set, the rest wired by the engine stand-in, then the object activated.
/// </summary>
public static class Scene
{
    public static T Add<T>(string name, Transform parent = null, Action<T> setup = null) where T : Component
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        if (parent != null)
        {
            gameObject.transform.SetParent(parent, false);
        }
        var component = gameObject.AddComponent<T>();
        if (setup != null)
        {
            setup(component);
        }
        Host.Wire(component);
        gameObject.SetActive(true);
        return component;
    }
}

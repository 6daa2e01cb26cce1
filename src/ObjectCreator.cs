/*
 * Static helpers that clone a component and its GameObject through Instantiate, with an optional
 * parent.
 */
using UnityEngine;

public class ObjectCreator<T> : MonoBehaviour where T : Component
{
    public static T    CreateObjectWithComponent(T component)
    {
        return Instantiate(component);
    }
    public static T CreateObjectWithComponent(T component, Transform parent)
    {
        // Passing false keeps the clone's local transform values relative to the new parent.
        return Instantiate(component, parent, false);
    }

}

/*
 * Unity component that holds a public count and a list of GameObjects; its Update does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
[AddComponentMenu("MyMultiSelection")]
public class MyMultiSelection : MonoBehaviour
{
    public int count = 0;
    public List<GameObject> _gos = new List<GameObject>();

    void Update()
    {

    }

}

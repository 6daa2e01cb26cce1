using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts game loading through LevelLoader as soon as this component starts.
/// </summary>
internal class TempGameSceneLoader : MonoBehaviour
{
    void Start()
    {
        LevelLoader.Instance.LoadGame();
    }

    /// <summary>
    /// Waits for unused assets to be unloaded before loading the game again.
    /// </summary>
    IEnumerator ReloadLevel()
    {
        yield return Resources.UnloadUnusedAssets();
        LevelLoader.Instance.LoadGame();
    }
}

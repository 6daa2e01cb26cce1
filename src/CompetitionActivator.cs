using System;
using UnityEngine;

/// <summary>
/// Tells that the menu scene loaded again after a mode was chosen, so the mode continues from its
/// save. At the first start no competition is chosen and nothing is raised.
/// </summary>
public class CompetitionActivator : MonoBehaviour
{
    public static event Action OnMenuSceneLoaded;

    private void Start()
    {
        // Start runs after every Awake of the scene, so the kept GameManager is the one asked.
        if (GameManager.Instance.CurrentCompetition != null && OnMenuSceneLoaded != null)
        {
            OnMenuSceneLoaded();
        }
    }
}

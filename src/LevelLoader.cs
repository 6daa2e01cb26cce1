using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Kept across scene loads; a copy from a reloaded menu destroys itself, so both scenes reach the
/// first one through Instance.
/// </summary>
public class LevelLoader : MonoBehaviour
{
    private const string GameSceneName = "Game";
    private const string MenuSceneName = "Menu";

    public static LevelLoader Instance;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void LoadGame()
    {
        SceneManager.LoadScene(GameSceneName);
    }

    public void LoadMenu()
    {
        SceneManager.LoadScene(MenuSceneName);
    }
}

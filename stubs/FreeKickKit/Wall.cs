// Replacement of the free-kick kit's Wall: the wall of soccer players, its children.
using UnityEngine;

public class Wall : MonoBehaviour
{
    public static Wall Share;

    void Awake()
    {
        Share = this;
    }

    public void SetWallUniform(Country country)
    {
        foreach (var player in GetComponentsInChildren<SoccerPlayer>(true))
        {
            player.SetUniform(country);
        }
    }
}

using UnityEngine;

/// <summary>
/// Menu scene (scene 0). Holds the player's choice of level (1-20) and bus (0-5) for the gameplay
/// scene, and starts the following level when GamePlayManager.Next has sent the player here.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public static int levelNumber, carSelected;
    /// <summary>Set by GamePlayManager.Next (nextCity up to level 10, next above); Home clears both.</summary>
    public static bool nextCity, next;

    void Start()
    {
        if (nextCity || next)
        {
            levelNumber += 1;
            Application.LoadLevel(1);
        }
    }
}

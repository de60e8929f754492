using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    /// <summary>
    /// On while the game-over screen offers to watch an ad to continue the run.
    /// </summary>
    public bool IsWatchAdToContinue;

    void Awake()
    {
        Instance = this;
    }
}

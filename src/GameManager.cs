using System.Collections;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public bool isGameOver;
    public int coins;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Continues the run that ended.
    /// </summary>
    public void SetContinueGame()
    {
        isGameOver = false;
        if (UnityEngine.Debug.isDebugBuild)
            Debug.Log("Run continued");
    }

    /// <summary>
    /// Adds the coins to the player's after delay seconds of game time.
    /// </summary>
    public void CreateCoinsForReward(int coins, float delay)
    {
        StartCoroutine(AddCoins(coins, delay));
    }

    IEnumerator AddCoins(int reward, float delay)
    {
        yield return new WaitForSeconds(delay);
        coins += reward;
        if (UnityEngine.Debug.isDebugBuild)
            Debug.Log("Coins +" + reward);
    }
}

using UnityEngine;

/// <summary>
/// On the level scene's "Game" object: ends the level, lost or won.
/// </summary>
[System.Serializable]
public class LevelManager : MonoBehaviour
{
    // This level's number, which is also the index of the next level in GameManager.level.
    public int levelNumber;
    public GameObject crashPanel;
    public GameObject winPanel;

    /// <summary>
    /// The car hit the decor: the level is lost.
    /// </summary>
    public virtual void crashed()
    {
        crashPanel.SetActive(true);
        endGame();
    }

    /// <summary>
    /// The car is parked and paid out: the level is won and the next one unlocked.
    /// </summary>
    public virtual void posfin()
    {
        if (levelNumber < GameManager.level.Length)
            GameManager.level[levelNumber] = 1;
        winPanel.SetActive(true);
        endGame();
    }

    /// <summary>
    /// Stops the clock; Restartlevel and BackHome set it back to 1.
    /// </summary>
    public virtual void endGame()
    {
        Time.timeScale = 0;
    }
}

using UnityEngine;

/// <summary>
/// Ends the level: each call marks the game over and shows its own panel.
/// </summary>
public class GameOverScript : MonoBehaviour
{
    public GameObject levelCompletePanel;
    public GameObject levelFailedPanel;

    public void LevelComplete()
    {
        GameConstants.isGameOver = true;
        levelCompletePanel.SetActive(true);
    }

    public void LevelFailed()
    {
        GameConstants.isGameOver = true;
        levelFailedPanel.SetActive(true);
    }
}

/*
 * On EndGame, pauses the game, shows the game-over screen and saves the score under HighScore in
 * PlayerPrefs if it beats the stored value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
public class GameoverManager : MonoBehaviour
{
    public GameObject gameoverScreen;
    UpdateScore updateScore;

    private void Start()
    {
        // Undoes the pause EndGame sets, because the scene can be loaded again after a game over.
        Time.timeScale = 1f;
        updateScore = FindObjectOfType<UpdateScore>();
    }

    public void EndGame()
    {
        Time.timeScale = 0f;
        gameoverScreen.SetActive(true);
        int highScore = PlayerPrefs.GetInt("HighScore");
        int totalScore = updateScore.GetScore();
        if (totalScore > highScore)
        {
            PlayerPrefs.SetInt("HighScore", totalScore);
        }
    }
    public void RestartGame()
    {
        SceneManager.LoadScene("Menu");
    }
}

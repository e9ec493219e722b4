/*
 * Keeps the score and its text. Only the first AddScore in a frame counts, so a merging pair,
 * whose two fruits both report, scores once.
 */
using UnityEngine;
using TMPro;

public class UpdateScore : MonoBehaviour
{
    public TMP_Text scoreText;
    public TMP_Text pbText;
    private int score;
    /// <summary>
    /// Entry k equals (k+1)(k+2)/2, so merging two pears (6) adds 28.
    /// </summary>
    private int[] points = {1, 3, 6, 10, 15, 21, 28, 36, 45, 55, 66 };
    bool updatedThisFrame;

    private void Start()
    {
        // Shows the stored best score, which is 0 when nothing has been saved yet.
        pbText.text = PlayerPrefs.GetInt("HighScore").ToString();
    }
    public void AddScore(int type)
    {
        
        if(!updatedThisFrame && type >= 0 && type < points.Length){
            score+= points[type];
            scoreText.text = score.ToString();
            updatedThisFrame = true;
        }

    }

    private void Update()
    {
        if(updatedThisFrame){
            updatedThisFrame = false;
        }
    }

    public int GetScore()
    {
        return score;
    }
}

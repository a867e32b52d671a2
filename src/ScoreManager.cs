/*
 * Writes the score into this object's Text, zero-padded to ten digits, so 42 shows as 0000000042.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    private Text scoreText;

    private void Awake()
    {
        scoreText = GetComponent<Text>();
    }

    public void SetScore(int score)
    {
        scoreText.text = "Score: " + score.ToString("D10");
    }
}

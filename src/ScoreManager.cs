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
        char placeholder = '0';
        // Pads to ten digits, so 42 becomes 0000000042; longer numbers are not cut.
        scoreText.text = "Score: " + score.ToString(new string(placeholder, 10));
    }
}

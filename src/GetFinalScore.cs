using UnityEngine;
using UnityEngine.UI;

public class GetFinalScore : MonoBehaviour
{
    private Text textComponent;

    private void Awake()
    {
        textComponent = GetComponent<Text>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Pads to ten digits, so 1234 shows as 0000001234.
        textComponent.text = "Final Score: " + SceneChanger.FinalScore.ToString("D10");
    }
}

/*
 * Loads the title, play or controls scene by name; FinalScore is static, so it outlives scene
 * loads for the end screen to read.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class SceneChanger : MonoBehaviour
{
    public static int FinalScore;

    public void SetSceneTitle()
    {
        SceneManager.LoadScene("Start");
    }

    public void SetScenePlay()
    {
        SceneManager.LoadScene("SampleScene");
    }

    public void SetSceneControls()
    {
        SceneManager.LoadScene("Controls");
    }
}
